/*
 * Builds a predicate that picks out ModbusMapOperation rows by exact name, for callers that take a
 * Specification<ModbusMapOperation>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapOperation with the given name.
    /// </summary>
    public class ModbusMapOperationByNameSpecification : Specification<ModbusMapOperation>
    {
        private string _Name;

        #region CONSTRUCTOR

        public ModbusMapOperationByNameSpecification(string name)
        {
            _Name = name;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapOperation, bool>> SatisfiedBy()
        {
            // In memory, string == is exact and case-sensitive, and a null _Name matches only a
            // null Name. Several rows with the same name would all pass.
            return modbusMapOperation => modbusMapOperation.Name == _Name;
        }

        #endregion
    }
}
