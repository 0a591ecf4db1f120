/*
 * Reads Modbus map versions from the equipment context by specification, by exact three-part
 * version number, all at once, or by owning map id. No method adds an Include. Each returns its
 * query through AsEnumerable, so nothing runs against the store until the caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class ModbusMapVersionRepository : GenericRepository<ModbusMapVersion>, IModbusMapVersionRepository
    {
        public ModbusMapVersionRepository(IEquipmentContext context)
            : base(context)
        {
        } 
            
        #region Declaracion de metodos de busqueda
        public IEnumerable<ModbusMapVersion> FindModbusMapVersion(ModbusMapVersionByIdSpecification specification)
        {
            // With no null check here, a null specification makes the SatisfiedBy call throw
            // NullReferenceException rather than ArgumentNullException.
            var modbusMapVersions = (StoreContext as IEquipmentContext).ModbusMapVersions.Where(specification.SatisfiedBy()).Select(
                modbusMapVersionSelected => modbusMapVersionSelected);
            return modbusMapVersions.AsEnumerable();
        }
        public IEnumerable<ModbusMapVersion> FindModbusMapVersionByVersion(int larger, int small, int fix)
        {
            // All three parts must match exactly: arguments 1, 2, 0 return only rows with
            // LargerVersion 1, SmallVersion 2 and FixVersion 0, and the result may be empty or
            // hold more than one row.
            var modbusMapVersions = (StoreContext as IEquipmentContext).ModbusMapVersions.Where(x=>x.LargerVersion == larger && x.SmallVersion == small && x.FixVersion == fix).Select(
                modbusMapVersionSelected => modbusMapVersionSelected);
            return modbusMapVersions.AsEnumerable();
        }
        public IEnumerable<ModbusMapVersion> FindModbusMapVersions()
        {
            var modbusMapVersions = (StoreContext as IEquipmentContext).ModbusMapVersions.Select(modbusMapVersionSelected => modbusMapVersionSelected);
            return modbusMapVersions.AsEnumerable();
        }
        /// <summary>
        /// The parameter is compared with the owning register map's id.
        /// </summary>
        public IEnumerable<ModbusMapVersion> FindModbusMapVersionsByModbusMapId(int modbusMapId)
        {
            // Filters on the related ModbusMap's Id; an unknown id gives an empty sequence rather
            // than null.
            var modbusMapVersions = (StoreContext as IEquipmentContext).ModbusMapVersions.Where(x => x.ModbusMap.Id == modbusMapId).Select(modbusMapVersionSelected => modbusMapVersionSelected);
            return modbusMapVersions.AsEnumerable();
            
        }


        #endregion
    }
}
