/*
 * Gathers the SettingItemEnumRule entities belonging to one setting item by comparing the Id
 * reached through each rule's SettingItem reference with the stored number.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumRuleBySettingItemIdSpecification : Specification<SettingItemEnumRule>
    {
        private int _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemEnumRuleBySettingItemIdSpecification(int settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnumRule, bool>> SatisfiedBy()
        {
            // In compiled form, a rule with a null SettingItem throws at this access.
            return settingItemEnumRule => settingItemEnumRule.SettingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
