/*
 * Returns the SettingItemText entities owned by one setting item by comparing the Id behind each
 * entity's SettingItem reference with the stored value.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemTextBySettingItemIdSpecification : Specification<SettingItemText>
    {
        private Int32 _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemTextBySettingItemIdSpecification(Int32 settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemText, bool>> SatisfiedBy()
        {
            // With 9, all texts whose SettingItem has Id 9 pass, so zero, one or several rows can
            // come through.
            return settingItemText => settingItemText.SettingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
