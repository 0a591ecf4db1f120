/*
 * Declares SettingItemRangeInt queries on the generic IRepository, by id specification or by plain
 * SettingItem id, both returning sequences.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemRangeIntRepository : IRepository<SettingItemRangeInt>
    {
        IEnumerable<SettingItemRangeInt> FindSettingItemRangeIntById(SettingItemRangeIntByIdSpecification specification);
        IEnumerable<SettingItemRangeInt> FindSettingItemRangeIntBySettingItemId(int settingItemId);
    }
}
