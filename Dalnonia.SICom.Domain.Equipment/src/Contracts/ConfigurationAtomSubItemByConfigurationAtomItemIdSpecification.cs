/*
 * Produces an expression tree that keeps each ConfigurationAtomSubItem whose ConfigurationAtomItem
 * has the Id given at construction, so an instance built with 3 matches every sub-item under item
 * 3.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationAtomSubItem of one ConfigurationAtomItem, matched through the ConfigurationAtomItem navigation's Id.
    /// </summary>
    public class ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification : Specification<ConfigurationAtomSubItem>
    {
        private int _ConfigurationAtomItemId;

        #region CONSTRUCTOR

        public ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification(int configurationAtomItemId)
        {
            _ConfigurationAtomItemId = configurationAtomItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomSubItem, bool>> SatisfiedBy()
        {
            // The ConfigurationAtomItem navigation must be non-null when the compiled expression
            // runs on in-memory objects, or NullReferenceException is thrown.
            return configurationAtomSubItem => configurationAtomSubItem.ConfigurationAtomItem.Id == _ConfigurationAtomItemId;
        }

        #endregion
    }
}
