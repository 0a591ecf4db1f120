using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every CounterUnit of one Counter, matched through the Counter navigation's Id.
    /// </summary>
    public class CounterUnitByCounterIdSpecification : Specification<CounterUnit>
    {
        private int _CounterId;

        #region CONSTRUCTOR

        public CounterUnitByCounterIdSpecification(int counterId)
        {
            _CounterId = counterId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<CounterUnit, bool>> SatisfiedBy()
        {
            return counterUnit => counterUnit.Counter.Id == _CounterId;
        }

        #endregion
    }
}
