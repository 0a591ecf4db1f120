/*
 * Selects Modbus maps whose Id equals the number given at construction, exposing the test as an
 * expression tree through the shared specification base.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class ModbusMapByIdSpecification : Specification<ModbusMap>
    {
        private Int32 _Id;

        #region CONSTRUCTOR

        public ModbusMapByIdSpecification(Int32 id)
        {
            _Id = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMap, bool>> SatisfiedBy()
        {
            // With 3 passed in, c.Id == 3 holds only for the map numbered 3.
            return c => c.Id == _Id;
        }

        #endregion
    }
}
