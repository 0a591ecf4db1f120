/*
 * Builds a predicate over ConfigurationAtomSubItem as an expression tree, keyed on one
 * DefinitionSetVersion id fixed at construction.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationAtomSubItem of one DefinitionSetVersion, matched through the DefinitionSetVersion navigation's Id.
    /// </summary>
    public class ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification : Specification<ConfigurationAtomSubItem>
    {
        /// <summary>
        /// Only the constructor assigns this. No range check is made, so zero or negative ids are
        /// kept as given.
        /// </summary>
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomSubItem, bool>> SatisfiedBy()
        {
            // Compares the related entity's Id, not a key on the item itself. Run as compiled
            // code, an item whose DefinitionSetVersion is null throws NullReferenceException.
            return configurationAtomSubItem => configurationAtomSubItem.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }

        #endregion
    }
}
