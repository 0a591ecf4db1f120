/*
 * Reads integer range records for settings from the equipment context, either through a
 * specification or by the id of the owning setting item. Both methods return deferred sequences
 * that run when enumerated and are empty when nothing matches.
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
    public class SettingItemRangeIntRepository : GenericRepository<SettingItemRangeInt>, ISettingItemRangeIntRepository
    {
        public SettingItemRangeIntRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ISettingItemRangeIntRepository Members

        public IEnumerable<SettingItemRangeInt> FindSettingItemRangeIntById(SettingItemRangeIntByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Filtering is wholly the specification's predicate; the repository only applies it to
            // the SettingItemRangeInts set.
            return (from settingItemRangeIntSelected in (StoreContext as IEquipmentContext).SettingItemRangeInts.Where(specification.SatisfiedBy())
                   select settingItemRangeIntSelected).AsEnumerable();
        }

        public IEnumerable<SettingItemRangeInt> FindSettingItemRangeIntBySettingItemId(int settingItemId)
        {
            // Filters through the SettingItem navigation, so an id with no related range records
            // yields an empty sequence rather than null.
            return (from settingItemRangeIntSelected in (StoreContext as IEquipmentContext).SettingItemRangeInts.Where(x => x.SettingItem.Id == settingItemId)
                    select settingItemRangeIntSelected).AsEnumerable();
        }
        #endregion
    }
}
