/*
 * Declares the operations on ModbusMapCommandReadStream entities: a lookup by id, a list of the
 * read streams for one map command id, and update and delete methods that take the stream and
 * return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IModbusMapCommandReadStreamService
    {
        ModbusMapCommandReadStream FindModbusMapCommandReadStreamById(int id);
        List<ModbusMapCommandReadStream> FindModbusMapCommandReadStreamByModbusMapCommandId(int id);
        string UpdateModbusMapCommandReadStream(ModbusMapCommandReadStream modbusMapCommandReadStream);
        string DeleteModbusMapCommandReadStream(ModbusMapCommandReadStream modbusMapCommandReadStream);
    }
}
