/*
 * Builds a predicate that picks out a ModbusMapFunction by its Id, for callers that take a
 * Specification<ModbusMapFunction>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapFunction with the given Id.
    /// </summary>
    public class ModbusMapFunctionByIdSpecification : Specification<ModbusMapFunction>
    {
        private int _ModbusMapFunctionId;

        #region CONSTRUCTOR

        public ModbusMapFunctionByIdSpecification(int id)
        {
            _ModbusMapFunctionId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapFunction, bool>> SatisfiedBy()
        {
            // The lambda reads _ModbusMapFunctionId through this instance, so the query tests that
            // one Id. Any int is accepted, zero included.
            return modbusMapFunction => modbusMapFunction.Id == _ModbusMapFunctionId;
        }

        #endregion
    }
}
