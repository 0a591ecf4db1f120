/*
 * Returns an expression tree that keeps each ConfigurationAtomItem whose related State has the Id
 * passed in, grouping items by State instead of by their parent atom.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationAtomItem of one State, matched through the State navigation's Id.
    /// </summary>
    public class ConfigurationAtomItemByStateIdSpecification : Specification<ConfigurationAtomItem>
    {
        private int _StateId;

        #region CONSTRUCTOR

        public ConfigurationAtomItemByStateIdSpecification(int stateId)
        {
            _StateId = stateId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtomItem, bool>> SatisfiedBy()
        {
            // In memory, an item whose State is null makes the compiled expression throw
            // NullReferenceException.
            return configurationAtomItem => configurationAtomItem.State.Id == _StateId;
        }

        #endregion
    }
}
