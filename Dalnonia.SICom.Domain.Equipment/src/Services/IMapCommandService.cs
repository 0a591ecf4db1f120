/*
 * Declares the operations on ModbusMapCommand entities: single lookups by name, by id, or by name
 * within one map version id, a list per map version id, and update and delete returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IMapCommandService
    {
        ModbusMapCommand FindMapCommandByName(string name);
        ModbusMapCommand FindMapCommandById(int id);
        /// <summary>
        /// Takes the same id as FindMapCommandById and returns the same type; its name marks it as
        /// the lookup that includes the command's streams.
        /// </summary>
        ModbusMapCommand FindMapCommandWithStreamsById(int id);
        ModbusMapCommand FindMapCommandInModbusMapVersionByName(int modbusMapVersionId, string name);
        List<ModbusMapCommand> FindModbusMapCommandByModbusMapVersionId(int id);
        string UpdateModbusMapCommand(ModbusMapCommand modbusMapCommand);
        string DeleteModbusMapCommand(ModbusMapCommand modbusMapCommand);
    }
}
