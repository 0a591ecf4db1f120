/*
 * Builds a predicate that picks out a MeasureGroup by its Id, for callers that take a
 * Specification<MeasureGroup>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the MeasureGroup with the given Id.
    /// </summary>
    public class MeasureGroupByIdSpecification : Specification<MeasureGroup>
    {
        private int _MeasureGroupId;

        #region CONSTRUCTOR

        public MeasureGroupByIdSpecification(int id)
        {
            _MeasureGroupId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<MeasureGroup, bool>> SatisfiedBy()
        {
            // The lambda reads _MeasureGroupId through this instance, so the query tests that one
            // value. Any int is accepted, zero included.
            return measureGroup => measureGroup.Id == _MeasureGroupId;
        }

        #endregion
    }
}
