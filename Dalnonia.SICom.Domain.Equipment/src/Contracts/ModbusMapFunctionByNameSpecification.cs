/*
 * Builds a predicate that picks out ModbusMapFunction rows by exact name, for callers that take a
 * Specification<ModbusMapFunction>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ModbusMapFunction with the given name.
    /// </summary>
    public class ModbusMapFunctionByNameSpecification : Specification<ModbusMapFunction>
    {
        private string _Name;

        #region CONSTRUCTOR

        public ModbusMapFunctionByNameSpecification(string name)
        {
            _Name = name;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ModbusMapFunction, bool>> SatisfiedBy()
        {
            // Run in memory, string == compares characters exactly and is case-sensitive, and a
            // null _Name matches only a null Name. A database provider applies its own comparison
            // rules.
            return modbusMapFunction => modbusMapFunction.Name == _Name;
        }

        #endregion
    }
}
