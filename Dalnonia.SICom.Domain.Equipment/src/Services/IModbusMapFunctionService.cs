/*
 * Declares the operations on ModbusMapFunction entities: single lookups by name or id, the full
 * list, and update and delete methods that take the entity and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IModbusMapFunctionService
    {
        ModbusMapFunction FindModbusMapFunctionByName(string name);
        ModbusMapFunction FindModbusMapFunctionById(int id);
        List<ModbusMapFunction> FindModbusMapFunctions();
        string UpdateModbusMapFunction(ModbusMapFunction modbusMapFunction);
        string DeleteModbusMapFunction(ModbusMapFunction modbusMapFunction);
    }
}
