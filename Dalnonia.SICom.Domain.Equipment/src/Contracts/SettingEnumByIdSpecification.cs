/*
 * Filters setting enumerations to the one whose Id equals the value stored at construction,
 * returned as a translatable expression.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingEnumByIdSpecification : Specification<SettingEnum>
    {
        private Int32 _SettingEnumId;

        public SettingEnumByIdSpecification(Int32 settingEnumId)
        {
            _SettingEnumId = settingEnumId;
        }

        #region PUBLIC METHODS

        public override Expression<Func<SettingEnum, bool>> SatisfiedBy()
        {
            // A spec made with 2 is satisfied only by an enumeration with Id 2.
            return settingEnum => settingEnum.Id == _SettingEnumId;
        }

        #endregion
    }
}
