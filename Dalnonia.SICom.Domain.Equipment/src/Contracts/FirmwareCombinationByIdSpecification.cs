/*
 * Builds an expression-tree predicate that matches FirmwareCombination entities whose Id equals
 * the constructor argument.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FirmwareCombination with the given Id.
    /// </summary>
    public class FirmwareCombinationByIdSpecification : Specification<FirmwareCombination>
    {
        /// <summary>
        /// Held unchanged, with no check for zero or negative values.
        /// </summary>
        private int _FirmwareCombinationId;

        #region CONSTRUCTOR

        public FirmwareCombinationByIdSpecification(int id)
        {
            _FirmwareCombinationId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FirmwareCombination, bool>> SatisfiedBy()
        {
            // Example: constructed with 7, a combination with Id 7 passes and one with Id 70
            // fails.
            return firmwareCombination => firmwareCombination.Id == _FirmwareCombinationId;
        }

        #endregion
    }
}
