/*
 * Declares the ModbusMapFunction repository contract, with a full listing, a single lookup by id,
 * and a name query.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IModbusMapFunctionRepository : IRepository<ModbusMapFunction>
    {
        IEnumerable<ModbusMapFunction> FindModbusMapFunctions();
        ModbusMapFunction FindModbusMapFunctionById(ModbusMapFunctionByIdSpecification specification);
        /// <summary>
        /// The name query returns a sequence, so a name may match several functions.
        /// </summary>
        IEnumerable<ModbusMapFunction> FindMapsByName(ModbusMapFunctionByNameSpecification specification);
    }
}
