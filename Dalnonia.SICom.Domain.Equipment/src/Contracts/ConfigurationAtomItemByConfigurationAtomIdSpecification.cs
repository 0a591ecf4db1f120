/*
 * Yields an expression tree that keeps each ConfigurationAtomItem whose parent ConfigurationAtom
 * has the given Id, so it selects all items of one atom.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationAtomItem of one ConfigurationAtom, matched through the ConfigurationAtom navigation's Id.
    /// </summary>
    public class ConfigurationAtomItemByConfigurationAtomIdSpecification : Specification<ConfigurationAtomItem>
    {
        private int _ConfigurationAtomId;

        #region CONSTRUCTOR

        public ConfigurationAtomItemByConfigurationAtomIdSpecification(int configurationAtomId)
        {
            _ConfigurationAtomId = configurationAtomId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomItem, bool>> SatisfiedBy()
        {
            // The comparison goes through the ConfigurationAtom navigation, so when evaluated in
            // memory an item with a null ConfigurationAtom throws NullReferenceException instead
            // of being skipped.
            return configurationAtomItem => configurationAtomItem.ConfigurationAtom.Id == _ConfigurationAtomId;
        }

        #endregion
    }
}
