/*
 * Declares the ModbusMapOperation repository contract, with a full listing, a single lookup by id
 * specification, and a name query returning a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IModbusMapOperationRepository : IRepository<ModbusMapOperation>
    {
        IEnumerable<ModbusMapOperation> FindModbusMapOperations();
        ModbusMapOperation FindModbusMapOperationById(ModbusMapOperationByIdSpecification specification);
        IEnumerable<ModbusMapOperation> FindMapsByName(ModbusMapOperationByNameSpecification specification);
    }
}
