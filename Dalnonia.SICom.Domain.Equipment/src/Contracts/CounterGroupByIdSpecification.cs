/*
 * Builds an expression-tree predicate that matches CounterGroup entities whose Id equals the
 * constructor argument.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the CounterGroup with the given Id.
    /// </summary>
    public class CounterGroupByIdSpecification : Specification<CounterGroup>
    {
        /// <summary>
        /// Only the constructor assigns this value.
        /// </summary>
        private int _CounterGroupId;

        #region CONSTRUCTOR

        public CounterGroupByIdSpecification(int id)
        {
            _CounterGroupId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<CounterGroup, bool>> SatisfiedBy()
        {
            // Built with 15, only CounterGroup records with Id 15 satisfy it. Zero or negative
            // arguments are compared as given too.
            return counterGroup => counterGroup.Id == _CounterGroupId;
        }

        #endregion
    }
}
