/*
 * Declares the operations on ModbusMap entities: lookups by name or id, the full list, and update
 * and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IModbusMapService
    {
        ModbusMap FindMapByName(string name);
        ModbusMap FindModbusMapById(int id);
        List<ModbusMap> FindModbusMaps();
        string UpdateModbusMap(ModbusMap modbusMap);
        string DeleteModbusMap(ModbusMap modbusMap);
    }
}
