/*
 * Equality filter over protocol settings keyed on Id, returned as an expression tree so the
 * comparison can become a query condition rather than run as code.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects one protocol setting by its own Id.
    /// </summary>
    public class ProtocolSettingByIdSpecification : Specification<ProtocolSetting>
    {
        private Int32 _ProtocolSettingId;

        #region CONSTRUCTOR

        public ProtocolSettingByIdSpecification(Int32 protocolSettingId)
        {
            _ProtocolSettingId = protocolSettingId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSetting, bool>> SatisfiedBy()
        {
            // Built with 42, only settings whose Id is 42 satisfy the expression; the stored value
            // gets no range or sign check.
            return protocolSetting => protocolSetting.Id == _ProtocolSettingId;
        }

        #endregion
    }
}
