/*
 * Queries SettingItem entities through the IEquipmentContext passed to the generic base
 * repository, by Guid, by Id, by owning Setting Id or by definition set version. Three of the four
 * finders also request SettingItemText, SettingItemRangeIp, SettingItemRangeInt,
 * SettingItemRangeDecimal and SettingItemEnum, so callers receive each item together with those
 * parts, while the Guid lookup returns the bare items. Every result is a deferred sequence that
 * runs its query when enumerated.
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
    public class SettingItemRepository : GenericRepository<SettingItem>, ISettingItemRepository
    {
        public SettingItemRepository(IEquipmentContext context)
            : base(context)
        {
        }
        
        public IEnumerable<Domain.Equipment.Entities.SettingItem> FindSettingItemByGuid(SettingItemByGuidSpecification specification)
        {
            // The null check comes before the query is built, so a missing specification fails
            // here with an ArgumentNullException naming the parameter.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // StoreContext is expected to be the IEquipmentContext from the constructor. Otherwise
            // as returns null and the query throws NullReferenceException.
            return (this.StoreContext as IEquipmentContext)
                                    .SettingItems
                                    .Where(specification.SatisfiedBy())
                                    .Select(settingItemSelected => settingItemSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.SettingItem> FindSettingItemById(SettingItemByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            return (this.StoreContext as IEquipmentContext)
                                    .SettingItems
                                    .Include(x => x.SettingItemText)
                                    .Include(x => x.SettingItemRangeIp)
                                    .Include(x => x.SettingItemRangeInt)
                                    .Include(x => x.SettingItemRangeDecimal)
                                    .Include(x => x.SettingItemEnum)
                                    .Where(specification.SatisfiedBy())
                                    .Select(settingItemSelected => settingItemSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.SettingItem> FindSettingItemsBySettingId(int settingId)
        {
            return (this.StoreContext as IEquipmentContext)
                                    .SettingItems
                                    .Include(x => x.SettingItemText)
                                    .Include(x => x.SettingItemRangeIp)
                                    .Include(x => x.SettingItemRangeInt)
                                    .Include(x => x.SettingItemRangeDecimal)
                                    .Include(x => x.SettingItemEnum)
                                    .Where(x => x.Setting.Id == settingId)
                                    .Select(settingItemSelected => settingItemSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.SettingItem> FindSettingItemsInDefinitionSetVersion(SettingItemByDefinitionSetVersionIdSpecification specification)
        {
            // The specification goes straight to Where, so its SatisfiedBy predicate alone decides
            // which items belong to the definition set version.
            return (this.StoreContext as IEquipmentContext)
                                    .SettingItems
                                    .Include(x => x.SettingItemText)
                                    .Include(x => x.SettingItemRangeIp)
                                    .Include(x => x.SettingItemRangeInt)
                                    .Include(x => x.SettingItemRangeDecimal)
                                    .Include(x => x.SettingItemEnum)
                                    .Where(specification.SatisfiedBy())
                                    .Select(settingItemSelected => settingItemSelected)
                                    .AsEnumerable();
        }
    }
}
