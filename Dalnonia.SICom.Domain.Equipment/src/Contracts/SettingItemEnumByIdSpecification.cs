/*
 * Equality filter on a setting item enumeration's own Id: the constructor stores the target and
 * SatisfiedBy embeds it in an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumByIdSpecification : Specification<SettingItemEnum>
    {
        private Int32 _SettingItemEnumId;

        #region CONSTRUCTOR

        public SettingItemEnumByIdSpecification(Int32 settingItemEnumId)
        {
            _SettingItemEnumId = settingItemEnumId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnum, bool>> SatisfiedBy()
        {
            // Given 14, only an enumeration with Id 14 matches, whichever setting item it belongs
            // to.
            return settingItemEnum => settingItemEnum.Id == _SettingItemEnumId;
        }

        #endregion
    }
}
