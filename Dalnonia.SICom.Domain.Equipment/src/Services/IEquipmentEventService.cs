/*
 * Declares the operations on EquipmentEvent entities: a lookup by id, lists filtered by definition
 * set version id or state id, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IEquipmentEventService
    {
        EquipmentEvent FindEquipmentEventById(int id);
        List<EquipmentEvent> FindEquipmentEventsByDefinitionSetVersionId(int definitionSetVersionId);
        List<EquipmentEvent> FindEquipmentEventsByStateId(int stateId);
        string UpdateEquipmentEvent(EquipmentEvent equipmentEvent);
        string DeleteEquipmentEvent(EquipmentEvent equipmentEvent);
    }
}
