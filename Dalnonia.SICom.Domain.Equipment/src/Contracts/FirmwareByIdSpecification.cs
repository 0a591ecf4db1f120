/*
 * Supplies an expression-tree predicate that selects Firmware entities by Id, in a form a LINQ
 * provider can translate.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the Firmware with the given Id.
    /// </summary>
    public class FirmwareByIdSpecification : Specification<Firmware>
    {
        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        private int _FirmwareId;

        #region CONSTRUCTOR

        public FirmwareByIdSpecification(int id)
        {
            _FirmwareId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<Firmware, bool>> SatisfiedBy()
        {
            // With id 3, a Firmware whose Id is 3 matches and any other Id does not.
            return firmware => firmware.Id == _FirmwareId;
        }

        #endregion
    }
}
