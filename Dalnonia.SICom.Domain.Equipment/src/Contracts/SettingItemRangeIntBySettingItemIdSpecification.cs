/*
 * Keeps SettingItemRangeInt entities that belong to one setting item by matching the Id behind
 * each entity's SettingItem reference with the value given at construction.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemRangeIntBySettingItemIdSpecification : Specification<SettingItemRangeInt>
    {
        private Int32 _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemRangeIntBySettingItemIdSpecification(Int32 settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemRangeInt, bool>> SatisfiedBy()
        {
            // With 12, every SettingItemRangeInt whose SettingItem Id is 12 passes.
            return settingItemRangeInt => settingItemRangeInt.SettingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
