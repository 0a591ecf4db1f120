/*
 * Yields an expression-tree predicate that selects ConfigurationItemOutput entities whose Id
 * equals a value fixed at construction.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationItemOutput with the given Id.
    /// </summary>
    public class ConfigurationItemOutputByIdSpecification : Specification<ConfigurationItemOutput>
    {
        /// <summary>
        /// Written only by the constructor and not changed afterward in this class.
        /// </summary>
        private int _ConfigurationItemOutputId;

        #region CONSTRUCTOR

        public ConfigurationItemOutputByIdSpecification(int id)
        {
            _ConfigurationItemOutputId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationItemOutput, bool>> SatisfiedBy()
        {
            // Example: constructed with 20, an output with Id 20 passes and one with Id 21 fails.
            return configurationItemOutput => configurationItemOutput.Id == _ConfigurationItemOutputId;
        }

        #endregion
    }
}
