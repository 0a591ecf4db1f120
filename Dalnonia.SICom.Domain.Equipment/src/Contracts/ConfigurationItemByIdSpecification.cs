/*
 * Builds an expression-tree predicate that matches ConfigurationItem entities on their own Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationItem with the given Id.
    /// </summary>
    public class ConfigurationItemByIdSpecification : Specification<ConfigurationItem>
    {
        /// <summary>
        /// Assigned once in the constructor and read by the lambda on each evaluation.
        /// </summary>
        private int _ConfigurationItemId;

        #region CONSTRUCTOR

        public ConfigurationItemByIdSpecification(int id)
        {
            _ConfigurationItemId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationItem, bool>> SatisfiedBy()
        {
            // A specification built with 9 accepts Id 9 and rejects every other Id.
            return configurationItem => configurationItem.Id == _ConfigurationItemId;
        }

        #endregion
    }
}
