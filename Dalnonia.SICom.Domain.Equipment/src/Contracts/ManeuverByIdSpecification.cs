/*
 * Builds a predicate that picks out a Maneuver by its Id, for callers that take a
 * Specification<Maneuver>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the Maneuver with the given Id.
    /// </summary>
    public class ManeuverByIdSpecification : Specification<Maneuver>
    {
        private int _ManeuverId;

        #region CONSTRUCTOR

        public ManeuverByIdSpecification(int id)
        {
            _ManeuverId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<Maneuver, bool>> SatisfiedBy()
        {
            // The lambda reads _ManeuverId through this instance, so the query tests that one Id.
            // An Id of zero or below is not rejected.
            return maneuver => maneuver.Id == _ManeuverId;
        }

        #endregion
    }
}
