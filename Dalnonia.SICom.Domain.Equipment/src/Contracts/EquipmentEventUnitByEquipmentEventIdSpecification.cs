/*
 * Builds an expression-tree predicate over EquipmentEventUnit that filters by the Id of the unit's
 * related EquipmentEvent.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every EquipmentEventUnit of one EquipmentEvent, matched through the EquipmentEvent navigation's Id.
    /// </summary>
    public class EquipmentEventUnitByEquipmentEventIdSpecification : Specification<EquipmentEventUnit>
    {
        /// <summary>
        /// Stored unchanged from the constructor argument.
        /// </summary>
        private int _EquipmentEventId;

        #region CONSTRUCTOR

        public EquipmentEventUnitByEquipmentEventIdSpecification(int equipmentEventId)
        {
            _EquipmentEventId = equipmentEventId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<EquipmentEventUnit, bool>> SatisfiedBy()
        {
            // With id 5, units whose EquipmentEvent.Id is 5 match. Run as compiled code, a null
            // EquipmentEvent throws NullReferenceException.
            return equipmentEventUnit => equipmentEventUnit.EquipmentEvent.Id == _EquipmentEventId;
        }

        #endregion
    }
}
