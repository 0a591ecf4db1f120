/*
 * Supplies an expression-tree predicate that selects Input entities by Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the Input with the given Id.
    /// </summary>
    public class InputByIdSpecification : Specification<Input>
    {
        /// <summary>
        /// Only the constructor sets this. Zero or negative values are kept.
        /// </summary>
        private int _InputId;

        #region CONSTRUCTOR

        public InputByIdSpecification(int id)
        {
            _InputId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<Input, bool>> SatisfiedBy()
        {
            // With id 21, an Input whose Id is 21 matches and one with Id 12 does not.
            return input => input.Id == _InputId;
        }

        #endregion
    }
}
