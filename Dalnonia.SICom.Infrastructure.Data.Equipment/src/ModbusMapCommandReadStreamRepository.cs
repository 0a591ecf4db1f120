/*
 * Looks up ModbusMapCommandReadStream records, and single ModbusMapOperation records, through the
 * equipment context held by the GenericRepository base. The by-command lookup runs its query at
 * once and returns a list. The by-id lookups return the first match or null. Although the
 * repository is typed for read streams, it also queries the ModbusMapOperations set.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;


    public class ModbusMapCommandReadStreamRepository : GenericRepository<ModbusMapCommandReadStream>, IModbusMapCommandReadStreamRepository
    {
        #region Constructors

        public ModbusMapCommandReadStreamRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Methods

        public IEnumerable<ModbusMapCommandReadStream> FindModbusMapCommandReadStreamByModbusMapCommandId(int modbusMapCommandId)
        {
            var modbusMapCommandReadStreamList = from modbusMapCommandReadStreamSelected in (this.StoreContext as IEquipmentContext).ModbusMapCommandReadStreams.Where(x => x.ModbusMapCommand.Id == modbusMapCommandId)
                          select modbusMapCommandReadStreamSelected;

            // ToList runs the query before returning, so later enumeration does not go back to the
            // store; when nothing matches, the list is empty.
            return modbusMapCommandReadStreamList.ToList();
        }

        public ModbusMapCommandReadStream FindModbusMapCommandReadStreamById(ModbusMapCommandReadStreamByIdSpecification specification)
        {
            var modbusMapCommandReadStreamList = from selected in (this.StoreContext as IEquipmentContext).ModbusMapCommandReadStreams.Where(specification.SatisfiedBy()) select selected;
            // Returns null when nothing satisfies the specification.
            return modbusMapCommandReadStreamList.FirstOrDefault();
        }

        public ModbusMapOperation AddModbusMapOperationToRepository(int id)
        {
            // Only reads: it returns the ModbusMapOperation with this id, or null when none has
            // it, and writes nothing itself.
            var modbusOperationList = from selected in (this.StoreContext as IEquipmentContext).ModbusMapOperations.Where(x => x.Id == id) select selected;
            return modbusOperationList.FirstOrDefault();
        }

        #endregion
    }
}
