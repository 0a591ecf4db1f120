/*
 * Equality filter over SettingItemEnumRule entities keyed on their own Id, returned as an
 * expression tree so a query provider can translate it.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumRuleByIdSpecification : Specification<SettingItemEnumRule>
    {
        private int _SettingItemEnumRuleId;

        #region CONSTRUCTOR

        public SettingItemEnumRuleByIdSpecification(int settingItemEnumRuleId)
        {
            _SettingItemEnumRuleId = settingItemEnumRuleId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnumRule, bool>> SatisfiedBy()
        {
            // A spec built with 30 is satisfied only by a rule whose Id is 30.
            return settingItemEnumRule => settingItemEnumRule.Id == _SettingItemEnumRuleId;
        }

        #endregion
    }
}
