/*
 * Declares reads of SettingItemEnumRule entities, either all, by id, by setting item, by setting
 * item together with setting enum item, by setting item enum or by definition set version, plus
 * update and delete of one rule.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ISettingItemEnumRuleService
    {
        List<SettingItemEnumRule> FindSettingItemEnumRules();
        SettingItemEnumRule FindSettingItemEnumRuleById(int id);
        List<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemId(int settingItemId);
        /// <summary>
        /// Returns a list rather than a single rule for one pair of setting item and setting enum
        /// item ids.
        /// </summary>
        List<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemIdAndSettingEnumItemId(int settingItemId, int settingEnumItemId);
        List<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemEnumId(int settingItemEnumId);
        List<SettingItemEnumRule> FindSettingItemEnumRulesByDefinitionSetVersionId(int definitionSetVersionId);

        string UpdateSettingItemEnumRule(SettingItemEnumRule settingItemEnumRule);

        string DeleteSettingItemEnumRule( SettingItemEnumRule settingItemEnumRule);
    }
}
