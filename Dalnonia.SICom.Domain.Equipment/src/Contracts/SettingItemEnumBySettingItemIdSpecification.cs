/*
 * Selects the setting item enumerations attached to one setting item by matching the Id behind
 * each entity's SettingItem reference with the stored value.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumBySettingItemIdSpecification : Specification<SettingItemEnum>
    {
        private Int32 _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemEnumBySettingItemIdSpecification(Int32 settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnum, bool>> SatisfiedBy()
        {
            // Built with 5, each enumeration whose SettingItem has Id 5 passes.
            return settingItemEnum => settingItemEnum.SettingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
