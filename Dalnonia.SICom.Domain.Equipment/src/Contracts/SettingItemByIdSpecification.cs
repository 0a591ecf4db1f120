/*
 * Matches a setting item by its own Id, packaging the equality as an expression tree so the same
 * filter serves query translation and in-memory compilation.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemByIdSpecification : Specification<SettingItem>
    {
        private Int32 _SettingItemId;

        #region CONSTRUCTOR

        public SettingItemByIdSpecification(Int32 settingItemId)
        {
            _SettingItemId = settingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItem, bool>> SatisfiedBy()
        {
            // Parent links such as Setting are ignored here.
            return settingItem => settingItem.Id == _SettingItemId;
        }

        #endregion
    }
}
