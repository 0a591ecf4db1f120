/*
 * Produces an expression-tree predicate that selects FeatureSetVersion entities by their own Id,
 * fixed at construction.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FeatureSetVersion with the given Id.
    /// </summary>
    public class FeatureSetVersionByIdSpecification : Specification<FeatureSetVersion>
    {
        /// <summary>
        /// Set only by the constructor, with no range check.
        /// </summary>
        private int _FeatureSetVersionId;

        #region CONSTRUCTOR

        public FeatureSetVersionByIdSpecification(int id)
        {
            _FeatureSetVersionId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FeatureSetVersion, bool>> SatisfiedBy()
        {
            // Example: with id 18, a version whose Id is 18 matches and any other is rejected.
            return featureSetVersion => featureSetVersion.Id == _FeatureSetVersionId;
        }

        #endregion
    }
}
