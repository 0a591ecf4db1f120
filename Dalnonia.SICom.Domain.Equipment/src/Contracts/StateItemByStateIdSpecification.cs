/*
 * Gathers the state items that belong to one state by comparing the Id behind each item's State
 * reference with the stored number, inside an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class StateItemByStateIdSpecification : Specification<StateItem>
    {
        /// <summary>
        /// Target State Id; with 3, items under state 3 pass and items under state 4 do not.
        /// </summary>
        private int _StateId;

        #region CONSTRUCTOR

        public StateItemByStateIdSpecification(int stateId)
        {
            _StateId = stateId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<StateItem, bool>> SatisfiedBy()
        {
            // Items with no State reference never match when translated.
            return stateItem => stateItem.State.Id == _StateId;
        }

        #endregion
    }
}
