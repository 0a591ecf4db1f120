/*
 * Queries setting item enum records from the equipment context in three ways: by specification, by
 * a definition set version specification, or by the id of the owning setting item. Each method
 * returns a deferred sequence that runs when enumerated, with nothing eager-loaded. When no record
 * matches, the sequence is empty.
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
    public class SettingItemEnumRepository : GenericRepository<SettingItemEnum>, ISettingItemEnumRepository
    {
        public SettingItemEnumRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ISettingItemEnumRepository Members

        public IEnumerable<SettingItemEnum> FindSettingItemEnumById(SettingItemEnumByIdSpecification specification)
        {
            // The guard runs before SatisfiedBy is called, so a null argument fails with
            // ArgumentNullException instead of during the query.
            if (specification == null)
                throw new ArgumentNullException("specification");

            return (from settingItemEnumSelected in (StoreContext as IEquipmentContext).SettingItemEnums.Where(specification.SatisfiedBy())
                   select settingItemEnumSelected).AsEnumerable();
        }

        public IEnumerable<SettingItemEnum> FindSettingItemEnumBySettingItemId(int settingItemId)
        {
            // Matches on the related SettingItem's Id, so a settingItemId of 7 returns every enum
            // record tied to setting item 7, which may be more than one.
            return (from settingItemEnumSelected in (StoreContext as IEquipmentContext).SettingItemEnums.Where(x => x.SettingItem.Id == settingItemId)
                    select settingItemEnumSelected).AsEnumerable();
        }

        public IEnumerable<SettingItemEnum> FindSettingItemEnumByDefinitionSetVersionId(SettingItemEnumByDefinitionSetVersionIdSpecification specification)
        {
            // The definition set version filter is whatever the specification's predicate
            // expresses; this method adds none of its own.
            return (from settingItemEnumSelected in (StoreContext as IEquipmentContext).SettingItemEnums.Where(specification.SatisfiedBy())
                    select settingItemEnumSelected).AsEnumerable();
        }

        #endregion
    }
}
