/*
 * Selects every protocol setting enumeration item that belongs to one parent enumeration. Unlike
 * the item-by-Id filters, a single instance can therefore let many rows through.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification : Specification<ProtocolSettingEnumItem>
    {
        private Int32 _ProtocolSettingEnumId;

        #region CONSTRUCTOR

        public ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification(Int32 protocolSettingEnumId)
        {
            _ProtocolSettingEnumId = protocolSettingEnumId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSettingEnumItem, bool>> SatisfiedBy()
        {
            // Follows the ProtocolSettingEnum reference to its Id; with 4, all items whose parent
            // enumeration is 4 pass, however many there are.
            return protocolSettingEnumItem => protocolSettingEnumItem.ProtocolSettingEnum.Id == _ProtocolSettingEnumId;
        }

        #endregion
    }
}
