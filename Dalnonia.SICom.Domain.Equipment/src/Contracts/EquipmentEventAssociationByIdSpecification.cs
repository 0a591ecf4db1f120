/*
 * Provides an expression-tree predicate that matches EquipmentEventAssociation entities on their
 * own Id instead of their EquipmentEvent.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the EquipmentEventAssociation with the given Id.
    /// </summary>
    public class EquipmentEventAssociationByIdSpecification : Specification<EquipmentEventAssociation>
    {
        /// <summary>
        /// Holds the constructor argument. No range check is made.
        /// </summary>
        private int _EquipmentEventAssociationId;

        #region CONSTRUCTOR

        public EquipmentEventAssociationByIdSpecification(int id)
        {
            _EquipmentEventAssociationId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<EquipmentEventAssociation, bool>> SatisfiedBy()
        {
            // Built with 14, it accepts the association with Id 14 and rejects one with Id 41.
            return equipmentEventAssociation => equipmentEventAssociation.Id == _EquipmentEventAssociationId;
        }

        #endregion
    }
}
