/*
 * Declares the operations on MeasureConfigurationGroup entities: a lookup by id, a list for one
 * production equipment version id, and update and delete methods that take the group and return a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IMeasureConfigurationGroupService
    {
        MeasureConfigurationGroup FindMeasureConfigurationGroupById(int id);
        List<MeasureConfigurationGroup> FindMeasureConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
        string UpdateMeasureConfigurationGroup(MeasureConfigurationGroup MeasureGroup);
        string DeleteMeasureConfigurationGroup(MeasureConfigurationGroup MeasureGroup);
    }
}
