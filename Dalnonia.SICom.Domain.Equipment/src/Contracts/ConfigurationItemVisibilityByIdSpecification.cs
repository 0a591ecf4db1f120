/*
 * Supplies an expression-tree predicate that matches ConfigurationItemVisibility entities on their
 * own Id, in a form a LINQ provider can use.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationItemVisibility with the given Id.
    /// </summary>
    public class ConfigurationItemVisibilityByIdSpecification : Specification<ConfigurationItemVisibility>
    {
        /// <summary>
        /// The constructor's argument, held for the lambda to read each time the predicate is
        /// evaluated.
        /// </summary>
        private int _ConfigurationItemVisibilityId;

        #region CONSTRUCTOR

        public ConfigurationItemVisibilityByIdSpecification(int id)
        {
            _ConfigurationItemVisibilityId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationItemVisibility, bool>> SatisfiedBy()
        {
            // Built with 6, it accepts Id 6 and rejects all other Ids.
            return configurationItemVisibility => configurationItemVisibility.Id == _ConfigurationItemVisibilityId;
        }

        #endregion
    }
}
