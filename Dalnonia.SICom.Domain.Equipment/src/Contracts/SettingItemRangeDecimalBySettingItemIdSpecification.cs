/*
 * Returns the SettingItemRangeDecimal entities attached to one setting item by comparing each
 * entity's SettingItem.Id with the stored number, as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemRangeDecimalBySettingItemIdSpecification : Specification<SettingItemRangeDecimal>
    {
        private Int32 _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemRangeDecimalBySettingItemIdSpecification(Int32 settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemRangeDecimal, bool>> SatisfiedBy()
        {
            // Built with 12, entities whose SettingItem has Id 12 pass; a null SettingItem throws
            // if the expression is compiled and run on objects.
            return settingItemRangeDecimal => settingItemRangeDecimal.SettingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
