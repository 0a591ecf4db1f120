/*
 * Declares the operations on EquipmentEventUnit entities: a lookup by id, a list for one equipment
 * event id, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IEquipmentEventUnitService
    {
        EquipmentEventUnit FindEquipmentEventUnitById(int id);
        List<EquipmentEventUnit> FindEquipmentEventUnitsByEquipmentEventId(int equipmentEventId);
        string UpdateEquipmentEventUnit(EquipmentEventUnit equipmentEventUnit);
        string DeleteEquipmentEventUnit(EquipmentEventUnit equipmentEventUnit);

    }
}
