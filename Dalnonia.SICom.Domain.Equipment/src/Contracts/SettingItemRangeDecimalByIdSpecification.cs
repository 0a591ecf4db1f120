/*
 * Filters SettingItemRangeDecimal entities down to one Id, exposing the check as an expression
 * tree through the Specification base.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemRangeDecimalByIdSpecification : Specification<SettingItemRangeDecimal>
    {
        private Int32 _SettingItemRangeDecimalId;

        #region CONSTRUCTOR

        public SettingItemRangeDecimalByIdSpecification(Int32 settingItemRangeDecimalId)
        {
            _SettingItemRangeDecimalId = settingItemRangeDecimalId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemRangeDecimal, bool>> SatisfiedBy()
        {
            // Only the entity's key is tested, never its owning SettingItem; 8 matches Id 8 alone.
            return settingItemRangeDecimal => settingItemRangeDecimal.Id == _SettingItemRangeDecimalId;
        }

        #endregion
    }
}
