/*
 * Declares the operations on HMIButtonGroup entities: a lookup by id, a list for one production
 * equipment version id, and update and delete methods that take the group and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IHMIButtonGroupService
    {
        HMIButtonGroup FindButtonGroupById(int id);
        List<HMIButtonGroup> FindButtonGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
        string UpdateButtonGroup(HMIButtonGroup buttonGroup);
        string DeleteButtonGroup(HMIButtonGroup buttonGroup);
    }
}
