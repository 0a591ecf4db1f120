/*
 * Builds a predicate that picks out a ModbusMapCommand by its Id, for callers that take a
 * Specification<ModbusMapCommand>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapCommand with the given Id.
    /// </summary>
    public class ModbusMapCommandByIdSpecification : Specification<ModbusMapCommand>
    {
        private int _ModbusMapCommandId;

        #region CONSTRUCTOR

        public ModbusMapCommandByIdSpecification(int id)
        {
            _ModbusMapCommandId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapCommand, bool>> SatisfiedBy()
        {
            // The lambda reads _ModbusMapCommandId through this instance, so the query tests that
            // single value. At most the entities with that Id pass the filter.
            return modbusMapCommand => modbusMapCommand.Id == _ModbusMapCommandId;
        }

        #endregion
    }
}
