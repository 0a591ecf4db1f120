/*
 * Gathers all protocol setting items owned by one protocol setting by matching the Id behind each
 * item's ProtocolSetting reference against the stored number.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class ProtocolSettingItemByProtocolSettingIdSpecification : Specification<ProtocolSettingItem>
    {
        private Int32 _ProtocolSettingId;

        #region CONSTRUCTOR

        public ProtocolSettingItemByProtocolSettingIdSpecification(Int32 protocolSettingId)
        {
            _ProtocolSettingId = protocolSettingId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSettingItem, bool>> SatisfiedBy()
        {
            // When compiled and run over objects, an item with a null ProtocolSetting raises
            // NullReferenceException at this access.
            return protocolSettingItem => protocolSettingItem.ProtocolSetting.Id == _ProtocolSettingId;
        }

        #endregion
    }
}
