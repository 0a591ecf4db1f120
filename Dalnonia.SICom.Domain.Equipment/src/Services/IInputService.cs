/*
 * Declares the operations on Input entities: a lookup by id, lists keyed by a definition set
 * version id under two method names, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IInputService
    {
        List<Input> FindInputsByDefintionVersionSetId(int id);
        Input FindInputById(int id);
        List<Input> FindInputsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateInput(Input configuration);
        string DeleteInput(Input configuration);
    }
}
