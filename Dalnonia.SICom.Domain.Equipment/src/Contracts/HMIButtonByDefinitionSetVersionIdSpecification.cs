/*
 * Turns a DefinitionSetVersion id into an expression-tree predicate over HMIButton, matched
 * through each button's DefinitionSetVersion reference.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every HMIButton of one DefinitionSetVersion, matched through the DefinitionSetVersion navigation's Id.
    /// </summary>
    public class HMIButtonByDefinitionSetVersionIdSpecification : Specification<HMIButton>
    {
        /// <summary>
        /// Set only in the constructor. Any int is accepted.
        /// </summary>
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public HMIButtonByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<HMIButton, bool>> SatisfiedBy()
        {
            // With id 2, buttons whose DefinitionSetVersion.Id is 2 match. Compiled in memory, a
            // null DefinitionSetVersion throws NullReferenceException.
            return hMIButton => hMIButton.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }

        #endregion
    }
}
