/*
 * Selects SettingItemRangeIp entities by their own Id, storing the target in a private field that
 * the SatisfiedBy expression reads.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemRangeIpByIdSpecification : Specification<SettingItemRangeIp>
    {
        private Int32 _SettingItemRangeIpId;

        #region CONSTRUCTOR

        public SettingItemRangeIpByIdSpecification(Int32 settingItemRangeIpId)
        {
            _SettingItemRangeIpId = settingItemRangeIpId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemRangeIp, bool>> SatisfiedBy()
        {
            // Given 5, only the entity with Id 5 satisfies the expression; its SettingItem is not
            // consulted.
            return settingItemRangeIp => settingItemRangeIp.Id == _SettingItemRangeIpId;
        }

        #endregion
    }
}
