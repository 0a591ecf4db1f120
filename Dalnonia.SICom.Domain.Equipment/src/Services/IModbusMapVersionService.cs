/*
 * Declares the operations on ModbusMapVersion entities: lookups by id or by the three version
 * parts larger, small and fix, lists per map id or in full, and update and delete returning a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IModbusMapVersionService
    {
        ModbusMapVersion FindModbusMapVersionById(int id);
        ModbusMapVersion FindModbusMapVersionByVersion(int larger, int small, int fix);
        List<ModbusMapVersion> FindModbusMapVersionsByModbusMapId(int modbusMapId);
        List<ModbusMapVersion> FindModbusMapVersions();
        string UpdateModbusMapVersion(ModbusMapVersion modbusMapVersion);
        string DeleteModbusMapVersion(ModbusMapVersion modbusMapVersion);

    }
}
