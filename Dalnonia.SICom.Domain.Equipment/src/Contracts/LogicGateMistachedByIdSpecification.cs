/*
 * Builds an expression-tree predicate that matches LogicGateMistached entities on an Id fixed when
 * the specification is constructed.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the LogicGateMistached with the given Id.
    /// </summary>
    public class LogicGateMistachedByIdSpecification : Specification<LogicGateMistached>
    {
        /// <summary>
        /// Written only by the constructor, with no range check.
        /// </summary>
        private int _LogicGateMistachedId;

        #region CONSTRUCTOR

        public LogicGateMistachedByIdSpecification(int id)
        {
            _LogicGateMistachedId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<LogicGateMistached, bool>> SatisfiedBy()
        {
            // With id 17, a LogicGateMistached record with Id 17 passes and one with Id 71 fails.
            return logicGateMistached => logicGateMistached.Id == _LogicGateMistachedId;
        }

        #endregion
    }
}
