/*
 * Declares SettingItemEnum queries on the generic IRepository. It filters by id or
 * DefinitionSetVersion id through specification objects, or by a plain SettingItem id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemEnumRepository:IRepository<SettingItemEnum>
    {
        IEnumerable<SettingItemEnum> FindSettingItemEnumById(SettingItemEnumByIdSpecification specification);

        /// <summary>
        /// This is the only lookup here that takes a bare int.
        /// </summary>
        IEnumerable<SettingItemEnum> FindSettingItemEnumBySettingItemId(int settingItemId);

        IEnumerable<SettingItemEnum> FindSettingItemEnumByDefinitionSetVersionId(SettingItemEnumByDefinitionSetVersionIdSpecification specification);
    }
}
