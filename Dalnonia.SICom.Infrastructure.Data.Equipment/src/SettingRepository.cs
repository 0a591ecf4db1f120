/*
 * Reads Setting rows and a few related lookups from the equipment context. Each finder filters the
 * Settings set with a specification's SatisfiedBy expression and eager-loads a different child
 * graph, depending on what the caller needs. Results are returned as deferred sequences, so the
 * query runs only when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
using Dalnonia.SICom.Domain.Equipment.Contracts;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class SettingRepository : GenericRepository<Setting>, ISettingRepository
    {
        /// <summary>
        /// The context goes to the generic base, and every query below reaches it through
        /// StoreContext.As&lt;IEquipmentContext&gt;().
        /// </summary>
        public SettingRepository(IEquipmentContext context) : base(context) { }

        //Retornar los Setting de las DefinitionSetVersion para importar, se le agrega el Request para poder realizarle el include de las tablas hijas.
        public IEnumerable<Setting> FindSettingsInDefinitionSetVersion(SettingByDefinitionSetVersionIdSpecification specification)
        {
            // A null specification is rejected up front, because SatisfiedBy would otherwise be
            // called on null.
            if (specification == null)
                throw new ArgumentNullException("specification");

            // The path "Translations.Language" loads each setting's translations and each
            // translation's language, so callers can read language data without further queries.
            return StoreContext.As<IEquipmentContext>().Settings.Where(specification.SatisfiedBy())
                                                                .Include("Translations.Language")
                                                                .Select(settingSelected => settingSelected).AsEnumerable();
            
        }

         // Retorna Setting por id.
        public IEnumerable<Setting> FindSettingById(SettingByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Only the SettingItems collection is loaded here; the typed item details are loaded
            // by FindSettingByIdWithChild instead.
            return StoreContext.As<IEquipmentContext>().Settings.Include(x=> x.SettingItems).Where(specification.SatisfiedBy()).Select(settingSelected => settingSelected).AsEnumerable();
        }

        public IEnumerable<Setting> FindSettingByIdWithChild(SettingByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Each item's RangeInt, RangeDecimal, Text, Enum and RangeIp navigations are included
            // by string path, so whichever of them an item has is populated.
            return StoreContext.As<IEquipmentContext>().Settings.Include("SettingItems").
                Include("SettingItems.SettingItemRangeInt").Include("SettingItems.SettingItemRangeDecimal").
                Include("SettingItems.SettingItemText").Include("SettingItems.SettingItemEnum").
                Include("SettingItems.SettingItemRangeIp").
                Where(specification.SatisfiedBy()).Select(settingSelected => settingSelected).AsEnumerable();
        
        }

        //Buscar Setting por DefinitionSetVersionId
        public IEnumerable<Setting> FindSettingsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // There is no specification here: rows are filtered directly on the related
            // DefinitionSetVersion's Id, and no child collections are loaded.
            return
                StoreContext.As<IEquipmentContext>().Settings.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                .Select(settingSelected => settingSelected).AsEnumerable();
        }

        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // Looks up one DefinitionSetVersion by Id and returns null when none matches; nothing
            // is added to the context.
            return
                StoreContext.As<IEquipmentContext>().DefinitionSetVersions.Where(x => x.Id == definitionSetVersionId)
                                                                          .Select(definitionSetVersionSelected => definitionSetVersionSelected).FirstOrDefault();
        }

        public SettingGroup AddSettingGroupToRepository(int settingGroupId)
        {
            // Same lookup for SettingGroup: the first row with the given Id, or null.
            return
                StoreContext.As<IEquipmentContext>().SettingGroups.Where(x => x.Id == settingGroupId)
                                                                  .Select(settingGroupSelected => settingGroupSelected).FirstOrDefault();
        }
    }
}
