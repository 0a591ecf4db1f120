/*
 * Declares the data-access contract for Modbus map commands. Beyond the generic repository
 * members, it adds one name lookup that takes a specification object instead of a raw string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    public interface ISiComModbusMapCommandRepository: IRepository<SiComModbusMapCommand>
    {

        /// <summary>
        /// Queries map command by name
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComModbusMapCommand> FindMapCommandsByName(SiComModbusMapCommandByNameSpecification specification);
    }
}
