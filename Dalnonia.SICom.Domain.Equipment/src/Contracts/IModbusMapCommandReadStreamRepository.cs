/*
 * Declares the ModbusMapCommandReadStream repository contract. Streams are listed for a modbus map
 * command id or returned singly by id specification.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IModbusMapCommandReadStreamRepository : IRepository<ModbusMapCommandReadStream>
    {
        IEnumerable<ModbusMapCommandReadStream> FindModbusMapCommandReadStreamByModbusMapCommandId(int modbusMapCommandId);
        ModbusMapCommandReadStream FindModbusMapCommandReadStreamById(ModbusMapCommandReadStreamByIdSpecification specification);
        /// <summary>
        /// Takes an id and returns a ModbusMapOperation, not a read stream.
        /// </summary>
        ModbusMapOperation AddModbusMapOperationToRepository(int id);
    }
}
