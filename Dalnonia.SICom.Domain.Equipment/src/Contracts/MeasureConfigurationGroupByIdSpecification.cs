/*
 * Builds a predicate that picks out a MeasureConfigurationGroup by its Id, for callers that take a
 * Specification of that entity.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the MeasureConfigurationGroup with the given Id.
    /// </summary>
    public class MeasureConfigurationGroupByIdSpecification : Specification<MeasureConfigurationGroup>
    {
        /// <summary>
        /// Set only by the constructor, so every expression built from this instance tests the same
        /// Id.
        /// </summary>
        private int _MeasureConfigurationGroupId;

        #region CONSTRUCTOR

        public MeasureConfigurationGroupByIdSpecification(int id)
        {
            _MeasureConfigurationGroupId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<MeasureConfigurationGroup, bool>> SatisfiedBy()
        {
            // The result is an expression tree rather than a compiled delegate, so it can be
            // handed to a query provider or compiled and run in memory.
            return measureConfigurationGroup => measureConfigurationGroup.Id == _MeasureConfigurationGroupId;
        }

        #endregion
    }
}
