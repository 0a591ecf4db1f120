/*
 * Declares SettingEnum queries on the generic IRepository: by id specification, all records, or
 * all records with their items. A further call returns a ProductionEquipmentVersion for an id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingEnumRepository:IRepository<SettingEnum>
    {
        IEnumerable<SettingEnum> FindSettingEnumById(SettingEnumByIdSpecification specification);
        IEnumerable<SettingEnum> FindSettingEnums();
        IEnumerable<SettingEnum> FindSettingEnumsWithEnumItems();
        ProductionEquipmentVersion AddProductionEquipmentVersionToRepository(int productionEquipmentVersionId);
    }
}
