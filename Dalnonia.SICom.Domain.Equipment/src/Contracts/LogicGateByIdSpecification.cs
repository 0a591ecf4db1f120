/*
 * Produces an expression-tree predicate that selects LogicGate entities by their own Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the LogicGate with the given Id.
    /// </summary>
    public class LogicGateByIdSpecification : Specification<LogicGate>
    {
        /// <summary>
        /// Stored as given to the constructor.
        /// </summary>
        private int _LogicGateId;

        #region CONSTRUCTOR

        public LogicGateByIdSpecification(int id)
        {
            _LogicGateId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<LogicGate, bool>> SatisfiedBy()
        {
            // Example: built with 40, a gate with Id 40 satisfies it and one with Id 4 does not.
            return logicGate => logicGate.Id == _LogicGateId;
        }

        #endregion
    }
}
