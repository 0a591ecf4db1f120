/*
 * Queries setting enum items from the equipment context in three ways: through either of two
 * specifications, or by the id of the owning setting enum. Each method returns a deferred sequence
 * that runs when it is enumerated and is empty when nothing matches. Only the first lookup also
 * loads the items' translations.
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
    public class SettingEnumItemRepository : GenericRepository<SettingEnumItem>, ISettingEnumItemRepository
    {
        public SettingEnumItemRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ISettingEnumItemRepository Members

        public IEnumerable<SettingEnumItem> FindSettingEnumItemsInSettingEnum(SettingEnumItemBySettingEnumIdSpecification specification)
        {
            // The guard runs before SatisfiedBy is called on the specification, so a null argument
            // fails with ArgumentNullException before any query is built.
            if (specification == null)
                throw new ArgumentNullException("specification");

            // The string path "Translations.Language" loads each item's translations and, for each
            // translation, its language, in the same query.
            return (from settingEnumItemSelected in (StoreContext as IEquipmentContext).SettingEnumItems.Where(specification.SatisfiedBy()).Include("Translations.Language")
                    select settingEnumItemSelected).AsEnumerable();
        }


        public IEnumerable<SettingEnumItem> FindSettingEnumItemById(SettingEnumItemByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            return (from settingEnumItemSelected in (StoreContext as IEquipmentContext).SettingEnumItems.Where(specification.SatisfiedBy())
                   select settingEnumItemSelected).AsEnumerable();
        }

        public IEnumerable<SettingEnumItem> FindSettingEnumItemsBySettingEnumId(int settingEnumId)
        {
            // Filters through the SettingEnum navigation, so a settingEnumId of 3 yields the items
            // whose SettingEnum has Id 3. Translations are not loaded here.
            return (from settingEnumItemSelected in (StoreContext as IEquipmentContext).SettingEnumItems.Where(x => x.SettingEnum.Id == settingEnumId)
                    select settingEnumItemSelected).AsEnumerable();
        }
        #endregion
    }
}
