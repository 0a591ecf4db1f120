/*
 * Declares SettingItemText queries on the generic IRepository, by id specification or by plain
 * SettingItem id, both returning sequences.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemTextRepository:IRepository<SettingItemText>
    {
        IEnumerable<SettingItemText> FindSettingItemTextById(SettingItemTextByIdSpecification specification);
        IEnumerable<SettingItemText> FindSettingItemTextBySettingItemId(int settingItemId);
    }
}
