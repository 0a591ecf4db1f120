/*
 * Filters SettingItemEnumRule entities to one definition set version by reading the Id of each
 * entity's DefinitionSetVersion reference inside an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumRuleByDefinitionSetVersionIdSpecification : Specification<SettingItemEnumRule>
    {
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public SettingItemEnumRuleByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnumRule, bool>> SatisfiedBy()
        {
            // Unlike the Rule1 variant, this goes through .Id, so DefinitionSetVersion here is an
            // object carrying an Id; 3 keeps rules linked to version 3.
            return settingItemEnumRule => settingItemEnumRule.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }

        #endregion
    }
}
