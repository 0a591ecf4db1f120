/*
 * Supplies a single-Id predicate for ConfigurationAtomSubItemUnit as an expression tree that
 * callers can hand to a LINQ provider.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationAtomSubItemUnit with the given Id.
    /// </summary>
    public class ConfigurationAtomSubItemUnitByIdSpecification : Specification<ConfigurationAtomSubItemUnit>
    {
        /// <summary>
        /// Holds the constructor argument unchanged for the lambda to read.
        /// </summary>
        private int _ConfigurationAtomSubItemUnitId;

        #region CONSTRUCTOR

        public ConfigurationAtomSubItemUnitByIdSpecification(int id)
        {
            _ConfigurationAtomSubItemUnitId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomSubItemUnit, bool>> SatisfiedBy()
        {
            // With id 5, only units whose Id equals 5 satisfy it.
            return configurationAtomSubItemUnit => configurationAtomSubItemUnit.Id == _ConfigurationAtomSubItemUnitId;
        }

        #endregion
    }
}
