/*
 * Filters protocol setting enumeration items down to the one whose Id equals the constructor
 * argument, giving the test to callers as an expression rather than a delegate.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class ProtocolSettingEnumItemByIdSpecification : Specification<ProtocolSettingEnumItem>
    {
        /// <summary>
        /// Target Id captured by the SatisfiedBy lambda; for example, 15 keeps an item with Id 15
        /// and drops one with Id 16.
        /// </summary>
        private Int32 _ProtocolSettingEnumItemId;

        #region CONSTRUCTOR

        public ProtocolSettingEnumItemByIdSpecification(Int32 protocolSettingEnumItemId)
        {
            _ProtocolSettingEnumItemId = protocolSettingEnumItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSettingEnumItem, bool>> SatisfiedBy()
        {
            // The match is on the item's own Id.
            return protocolSettingEnumItem => protocolSettingEnumItem.Id == _ProtocolSettingEnumItemId;
        }

        #endregion
    }
}
