/*
 * Produces an expression-tree predicate that selects FirmwareSet entities by their own Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FirmwareSet with the given Id.
    /// </summary>
    public class FirmwareSetByIdSpecification : Specification<FirmwareSet>
    {
        /// <summary>
        /// Only the constructor writes this value.
        /// </summary>
        private int _FirmwareSetId;

        #region CONSTRUCTOR

        public FirmwareSetByIdSpecification(int id)
        {
            _FirmwareSetId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FirmwareSet, bool>> SatisfiedBy()
        {
            // With id 16, a FirmwareSet whose Id is 16 matches and all others are rejected.
            return firmwareSet => firmwareSet.Id == _FirmwareSetId;
        }

        #endregion
    }
}
