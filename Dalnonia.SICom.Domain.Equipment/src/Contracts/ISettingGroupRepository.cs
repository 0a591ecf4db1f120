/*
 * Declares SettingGroup queries on the generic IRepository, by id specification or by
 * ProductionEquipmentVersion id, each returning a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingGroupRepository : IRepository<SettingGroup>
    {
        IEnumerable<SettingGroup> FindSettingGroupById(SettingGroupByIdSpecification spec);
        IEnumerable<SettingGroup> FindSettingGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
    }
}
