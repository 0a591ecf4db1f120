using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every FeatureValue of one Feature, matched through the Feature navigation's Id.
    /// </summary>
    public class FeatureValueByFeatureIdSpecification : Specification<FeatureValue>
    {
        private int _FeatureId;

        #region CONSTRUCTOR

        public FeatureValueByFeatureIdSpecification(int featureId)
        {
            _FeatureId = featureId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FeatureValue, bool>> SatisfiedBy()
        {
            return featureValue => featureValue.Feature.Id == _FeatureId;
        }

        #endregion
    }
}
