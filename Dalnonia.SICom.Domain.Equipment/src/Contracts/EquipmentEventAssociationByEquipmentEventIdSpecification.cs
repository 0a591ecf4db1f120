/*
 * Wraps an EquipmentEvent id in an expression-tree predicate over EquipmentEventAssociation that
 * tests each association's EquipmentEvent reference.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every EquipmentEventAssociation of one EquipmentEvent, matched through the EquipmentEvent navigation's Id.
    /// </summary>
    public class EquipmentEventAssociationByEquipmentEventIdSpecification : Specification<EquipmentEventAssociation>
    {
        /// <summary>
        /// Set only in the constructor and read by the lambda each time it runs.
        /// </summary>
        private int _EquipmentEventId;

        #region CONSTRUCTOR

        public EquipmentEventAssociationByEquipmentEventIdSpecification(int equipmentEventId)
        {
            _EquipmentEventId = equipmentEventId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<EquipmentEventAssociation, bool>> SatisfiedBy()
        {
            // With id 10, associations whose EquipmentEvent.Id is 10 match. Compiled in memory, a
            // null EquipmentEvent throws NullReferenceException.
            return equipmentEventAssociation => equipmentEventAssociation.EquipmentEvent.Id == _EquipmentEventId;
        }

        #endregion
    }
}
