/*
 * Declares the ModbusMap repository contract, with a full listing, one map by id specification,
 * and maps matched by name.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IModbusMapRepository : IRepository<ModbusMap>
    {
        IEnumerable<ModbusMap> FindModbusMaps();
        ModbusMap FindModbusMapById(ModbusMapByIdSpecification specification);
        IEnumerable<ModbusMap> FindMapsByName(ModbusMapByNameSpecification specification);
    }
}
