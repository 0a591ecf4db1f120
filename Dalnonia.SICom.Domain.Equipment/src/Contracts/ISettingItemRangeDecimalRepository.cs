/*
 * Declares SettingItemRangeDecimal queries on the generic IRepository, by id specification or by
 * plain SettingItem id, both returning sequences.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemRangeDecimalRepository:IRepository<SettingItemRangeDecimal>
    {
        IEnumerable<SettingItemRangeDecimal> FindSettingItemRangeDecimalById(SettingItemRangeDecimalByIdSpecification specification);
        IEnumerable<SettingItemRangeDecimal> FindSettingItemRangeDecimalBySettingItemId(int settingItemId);
    }
}
