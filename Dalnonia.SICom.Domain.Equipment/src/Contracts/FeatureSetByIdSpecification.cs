/*
 * Builds an expression-tree predicate that matches FeatureSet entities on their Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FeatureSet with the given Id.
    /// </summary>
    public class FeatureSetByIdSpecification : Specification<FeatureSet>
    {
        /// <summary>
        /// Holds the constructor argument for the lambda to read.
        /// </summary>
        private int _FeatureSetId;

        #region CONSTRUCTOR

        public FeatureSetByIdSpecification(int id)
        {
            _FeatureSetId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FeatureSet, bool>> SatisfiedBy()
        {
            // Built with 2, a FeatureSet with Id 2 passes and one with Id 12 fails.
            return featureSet => featureSet.Id == _FeatureSetId;
        }

        #endregion
    }
}
