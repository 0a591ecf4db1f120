/*
 * Provides an expression-tree predicate that selects Counter entities by Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the Counter with the given Id.
    /// </summary>
    public class CounterByIdSpecification : Specification<Counter>
    {
        /// <summary>
        /// Set once in the constructor, with no range check.
        /// </summary>
        private int _CounterId;

        #region CONSTRUCTOR

        public CounterByIdSpecification(int id)
        {
            _CounterId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<Counter, bool>> SatisfiedBy()
        {
            // Example: with id 2, a Counter whose Id is 2 matches and any other does not.
            return counter => counter.Id == _CounterId;
        }

        #endregion
    }
}
