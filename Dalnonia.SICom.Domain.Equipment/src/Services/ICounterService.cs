/*
 * Declares the operations on Counter entities: lookup by id, lists by definition set version id,
 * and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ICounterService
    {
        List<Counter> FindCountersByDefintionVersionSetId(int id);
        Counter FindCounterById(int id);
        List<Counter> FindCountersByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Read and write command names are searched by separate methods, each taking one command
        /// name string.
        /// </summary>
        List<Counter> FindCountersByReadCommandName(string commandName);
        List<Counter> FindCountersByWriteCommandName(string commandName);
        string UpdateCounter(Counter counter);
        string DeleteCounter(Counter counter);
        
    }
}
