/*
 * Supplies an expression-tree predicate that selects Feature entities by Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the Feature with the given Id.
    /// </summary>
    public class FeatureByIdSpecification : Specification<Feature>
    {
        /// <summary>
        /// Only the constructor sets this.
        /// </summary>
        private int _FeatureId;

        #region CONSTRUCTOR

        public FeatureByIdSpecification(int id)
        {
            _FeatureId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<Feature, bool>> SatisfiedBy()
        {
            // With id 4, the Feature whose Id is 4 matches. Negative or zero ids are compared as
            // given.
            return feature => feature.Id == _FeatureId;
        }

        #endregion
    }
}
