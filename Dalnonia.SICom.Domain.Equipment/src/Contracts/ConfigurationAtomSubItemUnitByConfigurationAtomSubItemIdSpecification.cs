/*
 * Returns, as an expression tree, a predicate that picks ConfigurationAtomSubItemUnit records by
 * the Id of their related ConfigurationAtomSubItems entity.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationAtomSubItemUnit of one ConfigurationAtomSubItem, matched through the ConfigurationAtomSubItems navigation's Id.
    /// </summary>
    public class ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification : Specification<ConfigurationAtomSubItemUnit>
    {
        /// <summary>
        /// Fixed at construction. The value is stored unchecked, so zero or negative ids pass
        /// through.
        /// </summary>
        private int _ConfigurationAtomSubItemId;

        #region CONSTRUCTOR

        public ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification(int configurationAtomSubItemId)
        {
            _ConfigurationAtomSubItemId = configurationAtomSubItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomSubItemUnit, bool>> SatisfiedBy()
        {
            // ConfigurationAtomSubItems is dereferenced here and compared by Id. In compiled
            // in-memory evaluation, a null reference there throws NullReferenceException instead
            // of failing the match.
            return configurationAtomSubItemUnit => configurationAtomSubItemUnit.ConfigurationAtomSubItems.Id == _ConfigurationAtomSubItemId;
        }

        #endregion
    }
}
