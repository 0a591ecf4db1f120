/*
 * Declares the operations on MeasureGroup entities: the full list, a list filtered by production
 * equipment version id, lookups by id or command name, and update and delete methods returning a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IMeasureGroupService
    {
        List<MeasureGroup> FindMeasureGroup();
        MeasureGroup FindMeasureGroupById(int id);
        List<MeasureGroup> FindMeasuresGroupFilter(int productionEquipmentVersion_Id);
        string UpdateMeasureGroup(MeasureGroup measureGroup);
        string DeleteMeasureGroup(MeasureGroup measureGroup);
        List<MeasureGroup> FindMeasureGroupsByCommandName(string commandName);
        
    }
}
