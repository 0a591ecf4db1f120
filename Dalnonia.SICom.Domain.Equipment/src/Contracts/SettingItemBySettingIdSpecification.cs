/*
 * Collects the setting items owned by one setting by comparing the Id reached through each item's
 * Setting reference with the stored number.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemBySettingIdSpecification : Specification<SettingItem>
    {
        private Int32 _SettingId;

        #region CONSTRUCTOR

        public SettingItemBySettingIdSpecification(Int32 settingId)
        {
            _SettingId = settingId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItem, bool>> SatisfiedBy()
        {
            // With 10, every item whose Setting has Id 10 passes.
            return settingItem => settingItem.Setting.Id == _SettingId;
        }

        #endregion
    }
}
