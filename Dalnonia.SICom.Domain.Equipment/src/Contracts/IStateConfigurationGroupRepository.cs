/*
 * Declares StateConfigurationGroup queries on the generic IRepository, by id specification or by
 * ProductionEquipmentVersion id. Each returns a sequence that may hold any number of groups.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IStateConfigurationGroupRepository:IRepository<StateConfigurationGroup>
    {
        IEnumerable<StateConfigurationGroup> FindStateConfigurationGroupById(StateConfigurationGroupByIdSpecification spec);
        IEnumerable<StateConfigurationGroup> FindStateConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
    }
}
