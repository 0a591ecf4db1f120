/*
 * Builds an expression-tree predicate over ConfigurationItemVisibility that filters by the Id of
 * the related ConfigurationItem, given once to the constructor.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationItemVisibility of one ConfigurationItem, matched through the ConfigurationItem navigation's Id.
    /// </summary>
    public class ConfigurationItemVisibilityByConfigurationItemIdSpecification : Specification<ConfigurationItemVisibility>
    {
        /// <summary>
        /// Stored unchecked, so zero or negative ids are kept as passed.
        /// </summary>
        private int _ConfigurationItemId;

        #region CONSTRUCTOR

        public ConfigurationItemVisibilityByConfigurationItemIdSpecification(int configurationItemId)
        {
            _ConfigurationItemId = configurationItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationItemVisibility, bool>> SatisfiedBy()
        {
            // With id 4, every visibility whose ConfigurationItem.Id is 4 matches. Compiled in
            // memory, a null ConfigurationItem throws NullReferenceException.
            return configurationItemVisibility => configurationItemVisibility.ConfigurationItem.Id == _ConfigurationItemId;
        }

        #endregion
    }
}
