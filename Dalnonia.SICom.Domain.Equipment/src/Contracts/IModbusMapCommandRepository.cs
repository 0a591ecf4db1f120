/*
 * Declares the ModbusMapCommand repository contract. Commands are found by name, by name within a
 * modbus map version, by version id, or singly by id, and related operation and function entities
 * are returned from their ids.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IModbusMapCommandRepository : IRepository<ModbusMapCommand>
    {
        IEnumerable<ModbusMapCommand> FindMapCommandsByName(ModbusMapCommandByNameSpecification specification);

        /// <summary>
        /// Takes two specifications in one call, a name and a modbus map version id, both of which
        /// the query receives.
        /// </summary>
        IEnumerable<ModbusMapCommand> FindMapCommandInModbusMapVersionByName(ModbusMapCommandByNameSpecification specification, ModbusMapCommandByModbusMapVersionIdSpecification secondSpecification);

        IEnumerable<ModbusMapCommand> FindMapCommandByModbusMapVersionId(int modbusMapVersionId);

        ModbusMapCommand FindMapCommandById(ModbusMapCommandByIdSpecification specification);

        /// <summary>
        /// Its signature matches FindMapCommandById, so the two differ only in what an
        /// implementation returns.
        /// </summary>
        ModbusMapCommand FindMapCommandWithStreamById(ModbusMapCommandByIdSpecification specification);

        ModbusMapOperation AddModbusMapOperationToRepository(int modbusMapOperationId);

        /// <summary>
        /// Takes a modbus map function id and returns a ModbusMapFunction.
        /// </summary>
        ModbusMapFunction AddModbusMapFunctionToRespository(int mosbuaMapFunctionId);



    }
}
