/*
 * Builds an expression-tree predicate that matches HMIButtonGroup entities whose Id equals the
 * value passed at construction.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the HMIButtonGroup with the given Id.
    /// </summary>
    public class HMIButtonGroupByIdSpecification : Specification<HMIButtonGroup>
    {
        /// <summary>
        /// Assigned once by the constructor, with no validation.
        /// </summary>
        private int _HMIButtonGroupId;

        #region CONSTRUCTOR

        public HMIButtonGroupByIdSpecification(int id)
        {
            _HMIButtonGroupId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<HMIButtonGroup, bool>> SatisfiedBy()
        {
            // Built with 1, a group with Id 1 passes and every other Id fails.
            return hMIButtonGroup => hMIButtonGroup.Id == _HMIButtonGroupId;
        }

        #endregion
    }
}
