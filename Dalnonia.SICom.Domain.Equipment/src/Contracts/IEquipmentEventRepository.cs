/*
 * Declares the EquipmentEvent repository contract. Events are queried by definition set version,
 * by state, or by id, and the contract also returns related State and DefinitionSetVersion
 * entities from their ids.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IEquipmentEventRepository : IRepository<Equipment.Entities.EquipmentEvent>
    {
        IEnumerable<EquipmentEvent> FindEquipmentEventsByDefinitionSetVersionId(int definitionSetVersionId);
        IEnumerable<EquipmentEvent> FindEquipmentEventsByStateId(int stateId);
        IEnumerable<EquipmentEvent> FindEquipmentEventInDefinitionSetVersion(EquipmentEventByDefinitionSetVersionIdSpecification specification);
        IEnumerable<EquipmentEvent> FindEquipmentEventById(EquipmentEventByIdSpecification specification);
        /// <summary>
        /// Takes a state id and returns a State, not an event.
        /// </summary>
        State AddStateToRepository(int stateId);
        /// <summary>
        /// Unlike the matching members of the sibling contracts, this name has no ToRepository
        /// suffix.
        /// </summary>
        DefinitionSetVersion AddDefinitionSetVersion(int definitionSetVersionId);
    }
}
