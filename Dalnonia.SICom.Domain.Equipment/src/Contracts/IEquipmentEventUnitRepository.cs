/*
 * Declares the EquipmentEventUnit repository contract. Units are found through their equipment
 * event, as an int or a specification, or by their own id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IEquipmentEventUnitRepository : IRepository<Equipment.Entities.EquipmentEventUnit>
    {
        IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitsByEquipmentEventId(int equipmentEventId);
        IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitInEquipmentEvent(EquipmentEventUnitByEquipmentEventIdSpecification specification);
        IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitById(EquipmentEventUnitByIdSpecification specification);
    }
}
