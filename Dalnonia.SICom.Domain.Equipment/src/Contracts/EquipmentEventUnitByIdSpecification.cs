/*
 * Yields an expression-tree predicate that selects EquipmentEventUnit entities by their own Id.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the EquipmentEventUnit with the given Id.
    /// </summary>
    public class EquipmentEventUnitByIdSpecification : Specification<EquipmentEventUnit>
    {
        /// <summary>
        /// Assigned once by the constructor, with no validation.
        /// </summary>
        private int _EquipmentEventUnitId;

        #region CONSTRUCTOR

        public EquipmentEventUnitByIdSpecification(int id)
        {
            _EquipmentEventUnitId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<EquipmentEventUnit, bool>> SatisfiedBy()
        {
            // Example: built with 30, a unit with Id 30 satisfies it and one with Id 3 does not.
            return equipmentEventUnit => equipmentEventUnit.Id == _EquipmentEventUnitId;
        }

        #endregion
    }
}
