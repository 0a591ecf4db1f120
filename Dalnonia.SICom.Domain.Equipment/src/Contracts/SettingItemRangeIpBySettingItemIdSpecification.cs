/*
 * Collects SettingItemRangeIp entities attached to one setting item by comparing each entity's
 * SettingItem Id with the stored number inside an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemRangeIpBySettingItemIdSpecification : Specification<SettingItemRangeIp>
    {
        private Int32 _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemRangeIpBySettingItemIdSpecification(Int32 settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemRangeIp, bool>> SatisfiedBy()
        {
            // A null SettingItem throws at this access when the expression is compiled and applied
            // to objects.
            return settingItemRangeIp => settingItemRangeIp.SettingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
