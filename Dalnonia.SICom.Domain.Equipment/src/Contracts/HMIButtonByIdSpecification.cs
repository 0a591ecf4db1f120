/*
 * Provides an expression-tree predicate that selects HMIButton entities by their own Id, not by
 * DefinitionSetVersion.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the HMIButton with the given Id.
    /// </summary>
    public class HMIButtonByIdSpecification : Specification<HMIButton>
    {
        /// <summary>
        /// Holds the constructor argument unchanged.
        /// </summary>
        private int _HMIButtonId;

        #region CONSTRUCTOR

        public HMIButtonByIdSpecification(int id)
        {
            _HMIButtonId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<HMIButton, bool>> SatisfiedBy()
        {
            // Example: with id 6, the button with Id 6 matches and one with Id 60 does not.
            return hMIButton => hMIButton.Id == _HMIButtonId;
        }

        #endregion
    }
}
