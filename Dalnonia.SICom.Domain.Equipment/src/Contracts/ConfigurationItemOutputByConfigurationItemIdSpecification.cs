/*
 * Turns a ConfigurationItem id into an expression-tree predicate over ConfigurationItemOutput,
 * matched through the output's ConfigurationItem reference.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationItemOutput of one ConfigurationItem, matched through the ConfigurationItem navigation's Id.
    /// </summary>
    public class ConfigurationItemOutputByConfigurationItemIdSpecification : Specification<ConfigurationItemOutput>
    {
        /// <summary>
        /// Kept exactly as given by the constructor. Any int is accepted.
        /// </summary>
        private int _ConfigurationItemId;

        #region CONSTRUCTOR

        public ConfigurationItemOutputByConfigurationItemIdSpecification(int configurationItemId)
        {
            _ConfigurationItemId = configurationItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationItemOutput, bool>> SatisfiedBy()
        {
            // Compares the related item's Id, so the ConfigurationItem navigation must be
            // reachable. Evaluated as compiled code, a null one throws NullReferenceException.
            return configurationItemOutput => configurationItemOutput.ConfigurationItem.Id == _ConfigurationItemId;
        }

        #endregion
    }
}
