/*
 * Builds an expression-tree predicate over FeatureValueInStructure that tests each record's Id
 * against a value given to the constructor.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FeatureValueInStructure with the given Id.
    /// </summary>
    public class FeatureValueInStructureByIdSpecification : Specification<FeatureValueInStructure>
    {
        /// <summary>
        /// Written only by the constructor. Zero or negative values are kept unchecked.
        /// </summary>
        private int _FeatureValueInStructureId;

        #region CONSTRUCTOR

        public FeatureValueInStructureByIdSpecification(int id)
        {
            _FeatureValueInStructureId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FeatureValueInStructure, bool>> SatisfiedBy()
        {
            // Built with 25, a record with Id 25 passes and one with Id 52 fails.
            return featureValueInStructure => featureValueInStructure.Id == _FeatureValueInStructureId;
        }

        #endregion
    }
}
