/*
 * Builds a predicate that picks out a ModbusMapCommandReadStream by its Id, for callers that take
 * a Specification of that entity.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapCommandReadStream with the given Id.
    /// </summary>
    public class ModbusMapCommandReadStreamByIdSpecification : Specification<ModbusMapCommandReadStream>
    {
        /// <summary>
        /// Set only by the constructor, so each expression built from this instance tests the same
        /// stream Id.
        /// </summary>
        private int _ModbusMapCommandReadStreamId;

        #region CONSTRUCTOR

        public ModbusMapCommandReadStreamByIdSpecification(int id)
        {
            _ModbusMapCommandReadStreamId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapCommandReadStream, bool>> SatisfiedBy()
        {
            // Only equality on Id is tested. No other property of the read stream takes part in
            // the match.
            return modbusMapCommandReadStream => modbusMapCommandReadStream.Id == _ModbusMapCommandReadStreamId;
        }

        #endregion
    }
}
