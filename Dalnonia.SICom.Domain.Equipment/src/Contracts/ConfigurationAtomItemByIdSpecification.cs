/*
 * Creates an expression tree that matches a ConfigurationAtomItem only when its own Id equals the
 * id stored by the constructor.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationAtomItem with the given Id.
    /// </summary>
    public class ConfigurationAtomItemByIdSpecification : Specification<ConfigurationAtomItem>
    {
        private int _ConfigurationAtomItemId;

        #region CONSTRUCTOR

        public ConfigurationAtomItemByIdSpecification(int id)
        {
            _ConfigurationAtomItemId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomItem, bool>> SatisfiedBy()
        {
            // Because this is an expression tree rather than a delegate, a query provider can turn
            // the equality test into a query condition.
            return configurationAtomItem => configurationAtomItem.Id == _ConfigurationAtomItemId;
        }

        #endregion
    }
}
