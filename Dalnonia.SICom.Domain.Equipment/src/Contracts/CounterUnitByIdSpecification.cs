/*
 * Produces an expression-tree predicate that selects CounterUnit entities on their own Id rather
 * than through the Counter navigation.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the CounterUnit with the given Id.
    /// </summary>
    public class CounterUnitByIdSpecification : Specification<CounterUnit>
    {
        /// <summary>
        /// Holds the constructor argument unchanged.
        /// </summary>
        private int _CounterUnitId;

        #region CONSTRUCTOR

        public CounterUnitByIdSpecification(int id)
        {
            _CounterUnitId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<CounterUnit, bool>> SatisfiedBy()
        {
            // With id 8, a CounterUnit with Id 8 matches and one with Id 80 does not.
            return counterUnit => counterUnit.Id == _CounterUnitId;
        }

        #endregion
    }
}
