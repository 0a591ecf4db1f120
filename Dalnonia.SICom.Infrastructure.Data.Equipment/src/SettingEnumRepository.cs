/*
 * Reads setting enums from the equipment context, with or without their items, and also fetches a
 * single production equipment version by id. The list queries return deferred sequences that reach
 * the store only when enumerated. The version lookup runs at once through FirstOrDefault.
 */
using Dalnonia.SICom.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class SettingEnumRepository : GenericRepository<SettingEnum>, ISettingEnumRepository
    {        
        public SettingEnumRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ISettingEnumRepository Members

        public IEnumerable<SettingEnum> FindSettingEnumById(SettingEnumByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Include comes before Where here, but both compose into one query, so each enum that
            // passes the specification arrives with its SettingEnumItems loaded.
            return (from settingEnumSelected in (StoreContext as IEquipmentContext).SettingEnums.Include(x=>x.SettingEnumItems).Where(specification.SatisfiedBy())
                   select settingEnumSelected).AsEnumerable();
        }

        public IEnumerable<SettingEnum> FindSettingEnums()
        {
            // Plain read of every setting enum without its items; FindSettingEnumsWithEnumItems is
            // the variant that loads them.
            return (from settingEnumSelected in (StoreContext as IEquipmentContext).SettingEnums
                    select settingEnumSelected).AsEnumerable();
        }

        public IEnumerable<SettingEnum> FindSettingEnumsWithEnumItems()
        {
            return (from settingEnumSelected in (StoreContext as IEquipmentContext).SettingEnums.Include(x => x.SettingEnumItems)
                    select settingEnumSelected).AsEnumerable();
        }

        /// <summary>
        /// Only looks the version up: it returns the first ProductionEquipmentVersion whose Id
        /// matches, or null if none does, and adds nothing to any set.
        /// </summary>
        public ProductionEquipmentVersion AddProductionEquipmentVersionToRepository(int productionEquipmentVersionId)
        {
            return (from productionEquipmentVersionSelected in (StoreContext as IEquipmentContext).ProductionEquipmentVersions.Where(x => x.Id == productionEquipmentVersionId)
                    select productionEquipmentVersionSelected).FirstOrDefault();
        }
        #endregion
    }
}
