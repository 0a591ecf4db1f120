/*
 * Returns all items of one setting enumeration by comparing the Id reached through each item's
 * SettingEnum reference with the stored value.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingEnumItemBySettingEnumIdSpecification : Specification<SettingEnumItem>
    {
        private Int32 _SettingEnumId;

        public SettingEnumItemBySettingEnumIdSpecification(Int32 settingEnumId)
        {
            _SettingEnumId = settingEnumId;
        }

        #region PUBLIC METHODS

        public override Expression<Func<SettingEnumItem, bool>> SatisfiedBy()
        {
            // With 6, items under enumeration 6 pass and items under 7 are excluded.
            return settingEnumItem => settingEnumItem.SettingEnum.Id == _SettingEnumId;
        }

        #endregion
    }
}
