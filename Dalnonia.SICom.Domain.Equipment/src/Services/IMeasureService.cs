/*
 * Declares the operations on Measure entities: a lookup by id, lists keyed by a definition set
 * version id under two method names or by command name, and update and delete returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IMeasureService
    {
        List<Measure> FindMeasuresByDefintionVersionSetId(int id);
        Measure FindMeasureById(int id);
        List<Measure> FindMeasuresByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateMeasure(Measure measure);
        string DeleteMeasure(Measure measure);
        List<Measure> FindMeasuresByCommandName(string commandName);
    }
}
