/*
 * Keeps setting enumeration items whose own Id equals the constructor argument, exposing the check
 * through the SatisfiedBy override as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingEnumItemByIdSpecification : Specification<SettingEnumItem>
    {
        private Int32 _SettingEnumItemId;

        public SettingEnumItemByIdSpecification(Int32 settingEnumItemId)
        {
            _SettingEnumItemId = settingEnumItemId;
        }

        #region PUBLIC METHODS

        public override Expression<Func<SettingEnumItem, bool>> SatisfiedBy()
        {
            // Compares the item's own key only, not its SettingEnum parent.
            return settingEnumItem => settingEnumItem.Id == _SettingEnumItemId;
        }

        #endregion
    }
}
