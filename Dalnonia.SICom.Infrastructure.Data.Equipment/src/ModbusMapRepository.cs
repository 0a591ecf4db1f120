/*
 * Queries Modbus maps from the equipment context held by GenericRepository: every map, maps
 * matching a name specification with their versions, commands and read streams loaded, or the
 * first map matching an id specification. Multi-row results are deferred until enumerated, while
 * the id lookup runs at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class ModbusMapRepository : GenericRepository<ModbusMap>, IModbusMapRepository
    {
        public ModbusMapRepository(IEquipmentContext context):
            base(context)
        {
        }

        /// <summary>
        /// The single Include path also loads each intermediate level: the map's versions, the
        /// commands of each version, and the read streams of each command.
        /// </summary>
        public IEnumerable<ModbusMap> FindMapsByName(ModbusMapByNameSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            var modbusMap = (StoreContext as IEquipmentContext).ModbusMaps.
                Where(specification.SatisfiedBy()).Include("ModbusMapVersions.ModbusMapCommands.ModbusMapCommandReadStreams")
                .Select(map => map)
                .AsEnumerable();

            return modbusMap;
        }

        /// <summary>
        /// Returns the first match or null; no navigation paths are loaded.
        /// </summary>
        public ModbusMap FindModbusMapById(ModbusMapByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            var modbusMap = (StoreContext as IEquipmentContext).ModbusMaps.
                Where(specification.SatisfiedBy())
                .Select(map => map).FirstOrDefault();

            return modbusMap;
        }

        /// <summary>
        /// Returns every map without eager loading; the query runs only when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<ModbusMap> FindModbusMaps()
        {
            var modbusMap = (StoreContext as IEquipmentContext).ModbusMaps.
                Select(map => map)
                .AsEnumerable();
                
            return modbusMap;
        }
    }
}
