/*
 * Produces a predicate that picks protocol setting enumerations by Id: the constructor stores the
 * target and SatisfiedBy closes over it inside an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects one protocol setting enumeration by its own Id.
    /// </summary>
    public class ProtocolSettingEnumByIdSpecification : Specification<ProtocolSettingEnum>
    {
        private Int32 _ProtocolSettingEnumId;

        #region CONSTRUCTOR

        public ProtocolSettingEnumByIdSpecification(Int32 protocolSettingEnumId)
        {
            _ProtocolSettingEnumId = protocolSettingEnumId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSettingEnum, bool>> SatisfiedBy()
        {
            // The expression refers to the field rather than a literal, so a translating provider
            // sees a captured value; 9 matches only Id 9.
            return protocolSettingEnum => protocolSettingEnum.Id == _ProtocolSettingEnumId;
        }

        #endregion
    }
}
