/*
 * Equality filter on the Id of SettingItemRangeInt entities, built once from the constructor
 * argument and returned as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemRangeIntByIdSpecification : Specification<SettingItemRangeInt>
    {
        private Int32 _SettingItemRangeIntId;

        #region CONSTRUCTOR

        public SettingItemRangeIntByIdSpecification(Int32 settingItemRangeIntId)
        {
            _SettingItemRangeIntId = settingItemRangeIntId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemRangeInt, bool>> SatisfiedBy()
        {
            // A value of 19 matches only the entity with Id 19.
            return settingItemRangeInt => settingItemRangeInt.Id == _SettingItemRangeIntId;
        }

        #endregion
    }
}
