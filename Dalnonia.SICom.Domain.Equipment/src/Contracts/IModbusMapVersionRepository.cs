/*
 * Declares the query contract for ModbusMapVersion storage on the generic IRepository, with
 * lookups by id specification, by ModbusMap id, by the three ints larger, small and fix, or all
 * records.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IModbusMapVersionRepository:IRepository<ModbusMapVersion>
    {
        IEnumerable<ModbusMapVersion> FindModbusMapVersion(ModbusMapVersionByIdSpecification specification);
        IEnumerable<ModbusMapVersion> FindModbusMapVersionsByModbusMapId(int modbusMapId);
        IEnumerable<ModbusMapVersion> FindModbusMapVersionByVersion(int larger, int small, int fix);
        IEnumerable<ModbusMapVersion> FindModbusMapVersions();
    }
}
