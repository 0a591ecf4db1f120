/*
 * Declares SettingItemEnumRule queries on the generic IRepository. It filters by id,
 * SettingItemEnum id, SettingItem id, a SettingItem and SettingEnumItem pair, or
 * DefinitionSetVersion id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemEnumRuleRepository:IRepository<SettingItemEnumRule>
    {
        IEnumerable<SettingItemEnumRule> FindSettingItemEnumRuleById(SettingItemEnumRuleByIdSpecification specification);
        IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemEnumId(int settingItemEnumId);
        IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemId(int settingItemId);
        /// <summary>
        /// Takes two ids that are both plain ints, so swapping the arguments still compiles.
        /// </summary>
        IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemIdAndSettingEnumItemId(int settingItemId, int settingEnumItemId);
        IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesByDefinitionSetVersionId(SettingItemEnumRuleByDefinitionSetVersionIdSpecification specification);
    }
}
