/*
 * Produces an expression-tree predicate matching ConfigurationAtomSubItem records on their own Id,
 * for a query provider to translate or for compiled use.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationAtomSubItem with the given Id.
    /// </summary>
    public class ConfigurationAtomSubItemByIdSpecification : Specification<ConfigurationAtomSubItem>
    {
        /// <summary>
        /// Only the constructor writes it, so the predicate tests the id given there.
        /// </summary>
        private int _ConfigurationAtomSubItemId;

        #region CONSTRUCTOR

        public ConfigurationAtomSubItemByIdSpecification(int id)
        {
            _ConfigurationAtomSubItemId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomSubItem, bool>> SatisfiedBy()
        {
            // Example: built with 12, an item with Id 12 satisfies it and one with Id 13 does not.
            return configurationAtomSubItem => configurationAtomSubItem.Id == _ConfigurationAtomSubItemId;
        }

        #endregion
    }
}
