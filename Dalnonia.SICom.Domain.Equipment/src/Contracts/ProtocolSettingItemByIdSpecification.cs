/*
 * Equality test on a protocol setting item's Id, carried as an expression tree so the
 * Specification base type can hand it to a query or compile it.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects one protocol setting item by its own Id.
    /// </summary>
    public class ProtocolSettingItemByIdSpecification : Specification<ProtocolSettingItem>
    {
        private Int32 _ProtocolSettingItemId;

        #region CONSTRUCTOR

        public ProtocolSettingItemByIdSpecification(Int32 protocolSettingItemId)
        {
            _ProtocolSettingItemId = protocolSettingItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSettingItem, bool>> SatisfiedBy()
        {
            // Only the item's own key is consulted and its ProtocolSetting parent plays no part,
            // so an item with Id 8 matches a spec built with 8 whatever setting owns it.
            return protocolSettingItem => protocolSettingItem.Id == _ProtocolSettingItemId;
        }

        #endregion
    }
}
