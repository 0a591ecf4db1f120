/*
 * Provides an expression-tree predicate that selects FeatureValue entities by their own Id rather
 * than by their Feature.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FeatureValue with the given Id.
    /// </summary>
    public class FeatureValueByIdSpecification : Specification<FeatureValue>
    {
        /// <summary>
        /// Stored as passed to the constructor.
        /// </summary>
        private int _FeatureValueId;

        #region CONSTRUCTOR

        public FeatureValueByIdSpecification(int id)
        {
            _FeatureValueId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FeatureValue, bool>> SatisfiedBy()
        {
            // With id 9, only FeatureValue records whose Id is 9 match.
            return featureValue => featureValue.Id == _FeatureValueId;
        }

        #endregion
    }
}
