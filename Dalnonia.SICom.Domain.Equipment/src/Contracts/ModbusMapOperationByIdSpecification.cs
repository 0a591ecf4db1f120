/*
 * Builds a predicate that picks out a ModbusMapOperation by its Id, for callers that take a
 * Specification<ModbusMapOperation>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapOperation with the given Id.
    /// </summary>
    public class ModbusMapOperationByIdSpecification : Specification<ModbusMapOperation>
    {
        private int _ModbusMapOperationId;

        #region CONSTRUCTOR

        public ModbusMapOperationByIdSpecification(int id)
        {
            _ModbusMapOperationId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapOperation, bool>> SatisfiedBy()
        {
            // The lambda reads _ModbusMapOperationId through this instance, so the query tests
            // that single value. Zero and negative Ids are accepted as given.
            return modbusMapOperation => modbusMapOperation.Id == _ModbusMapOperationId;
        }

        #endregion
    }
}
