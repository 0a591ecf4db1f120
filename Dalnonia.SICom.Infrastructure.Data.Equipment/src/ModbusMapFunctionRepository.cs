/*
 * Reads ModbusMapFunction records from the equipment context held by the GenericRepository base,
 * either through specifications or in full. The specification methods reject a null argument and
 * then use SatisfiedBy as the filter. The name lookup returns a deferred sequence, and the id
 * lookup returns a single entity or null. The unfiltered list is also deferred and is read from
 * the store each time it is enumerated.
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

    public class ModbusMapFunctionRepository : GenericRepository<ModbusMapFunction>, IModbusMapFunctionRepository
    {
        #region Constructors

        public ModbusMapFunctionRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        public IEnumerable<ModbusMapFunction> FindMapsByName(ModbusMapFunctionByNameSpecification specification)
        {
            // The guard raises an ArgumentNullException naming the parameter, instead of failing
            // when SatisfiedBy is called on null.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Several functions may satisfy a name specification, so the whole matching sequence
            // is returned unrun.
            var modbusFunctionList = from map in (this.StoreContext as IEquipmentContext).ModbusMapFunctions.Where(specification.SatisfiedBy()) select map;

            return modbusFunctionList.AsEnumerable();
        }

        public ModbusMapFunction FindModbusMapFunctionById(ModbusMapFunctionByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            var modbusFunctionList = from map in (this.StoreContext as IEquipmentContext).ModbusMapFunctions.Where(specification.SatisfiedBy()) select map;
            // Returns null when no function matches; when several do, only the first is returned.
            return modbusFunctionList.FirstOrDefault();
        }

        public IEnumerable<ModbusMapFunction> FindModbusMapFunctions()
        {
            // There is no filter, so this spans every ModbusMapFunction in the set.
            var modbusFunctionList = from map in (this.StoreContext as IEquipmentContext).ModbusMapFunctions
                                     select map;

            return modbusFunctionList.AsEnumerable();
        }
    }
}
