/*
 * Builds a predicate that picks out a ModbusMapVersion by its Id, for callers that take a
 * Specification<ModbusMapVersion>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapVersion with the given Id.
    /// </summary>
    public class ModbusMapVersionByIdSpecification : Specification<ModbusMapVersion>
    {
        private int _ModbusMapVersionId;

        #region CONSTRUCTOR

        public ModbusMapVersionByIdSpecification(int id)
        {
            _ModbusMapVersionId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapVersion, bool>> SatisfiedBy()
        {
            // The lambda reads _ModbusMapVersionId through this instance, so the query tests that
            // one Id. Any int is accepted, zero included.
            return modbusMapVersion => modbusMapVersion.Id == _ModbusMapVersionId;
        }

        #endregion
    }
}
