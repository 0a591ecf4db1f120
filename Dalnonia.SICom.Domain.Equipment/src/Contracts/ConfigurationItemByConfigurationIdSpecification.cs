/*
 * Wraps a Configuration id in an expression-tree predicate over ConfigurationItem that tests the
 * item's Configuration navigation.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationItem of one Configuration, matched through the Configuration navigation's Id.
    /// </summary>
    public class ConfigurationItemByConfigurationIdSpecification : Specification<ConfigurationItem>
    {
        /// <summary>
        /// Stored as passed, with no validation of zero or negative values.
        /// </summary>
        private int _ConfigurationId;

        #region CONSTRUCTOR

        public ConfigurationItemByConfigurationIdSpecification(int configurationId)
        {
            _ConfigurationId = configurationId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationItem, bool>> SatisfiedBy()
        {
            // With id 3, items whose Configuration.Id is 3 match. Compiled in memory, a null
            // Configuration throws NullReferenceException.
            return configurationItem => configurationItem.Configuration.Id == _ConfigurationId;
        }

        #endregion
    }
}
