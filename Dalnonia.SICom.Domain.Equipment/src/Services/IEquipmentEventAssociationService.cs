/*
 * Declares the operations on EquipmentEventAssociation entities: a single lookup by id, a list of
 * associations for one equipment event id, and update and delete methods that take the entity and
 * return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IEquipmentEventAssociationService
    {
        EquipmentEventAssociation FindEquipmentEventAssociationById(int id);
        List<EquipmentEventAssociation> FindEquipmentEventAssociationsByEquipmentEventId(int equipmentEventId);
        string UpdateEquipmentEventAssociation(EquipmentEventAssociation equipmentEventAssociation);
        string DeleteEquipmentEventAssociation(EquipmentEventAssociation equipmentEventAssociation);
    }
}
