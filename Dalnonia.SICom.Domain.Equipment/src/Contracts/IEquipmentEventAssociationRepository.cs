/*
 * Declares the EquipmentEventAssociation repository contract. Associations are found through their
 * equipment event, as an int or a specification, or by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IEquipmentEventAssociationRepository : IRepository<Equipment.Entities.EquipmentEventAssociation>
    {
        /// <summary>
        /// The int overload skips building a specification object.
        /// </summary>
        IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationsByEquipmentEventId(int equipmentEventId);
        IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationInEquipmentEvent(EquipmentEventAssociationByEquipmentEventIdSpecification specification);
        IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationById(EquipmentEventAssociationByIdSpecification specification);
    }
}
