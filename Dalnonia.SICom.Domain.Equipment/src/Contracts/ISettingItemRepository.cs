/*
 * Declares SettingItem queries on the generic IRepository. It looks up by DefinitionSetVersion id,
 * guid or id through specification objects, or by a plain Setting id, all as sequences.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemRepository : IRepository<SettingItem>
    {
        IEnumerable<SettingItem> FindSettingItemsInDefinitionSetVersion(SettingItemByDefinitionSetVersionIdSpecification specification);
        IEnumerable<SettingItem> FindSettingItemByGuid(SettingItemByGuidSpecification specification);
        IEnumerable<SettingItem> FindSettingItemById(SettingItemByIdSpecification specification);
        IEnumerable<SettingItem> FindSettingItemsBySettingId(int settingId);
    }
}
