/*
 * Declares the operations on ModbusMapOperation entities: single lookups by name or by id, the
 * full list, and update and delete methods that take the entity and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IModbusMapOperationService
    {
        ModbusMapOperation FindModbusMapOperationByName(string name);
        ModbusMapOperation FindModbusMapOperationById(int id);
        List<ModbusMapOperation> FindModbusMapOperations();
        string UpdateModbusMapOperation(ModbusMapOperation modbusMapOperation);
        string DeleteModbusMapOperation(ModbusMapOperation modbusMapOperation);
    }
}
