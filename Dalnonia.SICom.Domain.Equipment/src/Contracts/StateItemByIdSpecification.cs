/*
 * Equality filter on a state item's own Id, returned as an expression tree through the
 * Specification base.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class StateItemByIdSpecification : Specification<StateItem>
    {
        private int _StateItemId;

        #region CONSTRUCTOR

        public StateItemByIdSpecification(int stateItemId)
        {
            _StateItemId = stateItemId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<StateItem, bool>> SatisfiedBy()
        {
            // With 40 stored, only the state item with Id 40 passes; its State parent is ignored.
            return stateItem => stateItem.Id == _StateItemId;
        }

        #endregion
    }
}
