/*
 * Reads ModbusMapOperation records from the equipment context held by the GenericRepository base.
 * It can select them by a name specification, by an id specification, or take all of them. Both
 * specification methods reject null before calling SatisfiedBy to obtain the filter. The by-name
 * and unfiltered results stay deferred until enumerated, while the by-id lookup runs at once and
 * yields one entity or null.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

    public class ModbusMapOperationRepository : GenericRepository<ModbusMapOperation>, IModbusMapOperationRepository
    {
        #region Constructors

        public ModbusMapOperationRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        public IEnumerable<ModbusMapOperation> FindMapsByName(ModbusMapOperationByNameSpecification specification)
        {
            // The check comes first, because SatisfiedBy is called on the specification while the
            // query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // A name specification can match many operations, so all of them are returned as an
            // unrun sequence.
            var modbusOperationList = from map in (this.StoreContext as IEquipmentContext).ModbusMapOperations.Where(specification.SatisfiedBy()) select map;

            return modbusOperationList.AsEnumerable();
        }

        public ModbusMapOperation FindModbusMapOperationById(ModbusMapOperationByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            var modbusOperationList = from map in (this.StoreContext as IEquipmentContext).ModbusMapOperations.Where(specification.SatisfiedBy()) select map;
            // FirstOrDefault runs the query now and returns null when no operation satisfies the
            // specification.
            return modbusOperationList.FirstOrDefault();
        }


        public IEnumerable<ModbusMapOperation> FindModbusMapOperations()
        {
            // There is no filter, so enumerating this reads every ModbusMapOperation, and it reads
            // them again on each enumeration.
            var modbusOperationList = from map in (this.StoreContext as IEquipmentContext).ModbusMapOperations
                                      select map;

            return modbusOperationList.AsEnumerable();
        }
    }
}
