/*
 * Reads Configuration records from the equipment context, looked up by specification or by
 * DefinitionSetVersion id. Specification methods reject null, use Include before the filter to
 * load translations (and, for the id lookup, items, languages and outputs), and return the query
 * through AsEnumerable, so it runs when enumerated.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Context;
    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Infrastructure.Data.Core;

    public class ConfigurationRepository : GenericRepository<Configuration>, IConfigurationRepository
    {
        public ConfigurationRepository(IEquipmentContext context) :
            base(context)
        {
        } 

        public IEnumerable<Configuration> FindConfigurationsInDefinitionSetVersion(ConfigurationByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Loads only each configuration's Translations, not their Language; putting Include
            // before Where still applies the filter to the configurations themselves.
            return (StoreContext as IEquipmentContext).Configurations.Include(x => x.Translations).Where(specification.SatisfiedBy()).Select(configurationSelected =>  configurationSelected).AsEnumerable();
        }

        public IEnumerable<Configuration> FindConfigurationById(ConfigurationByIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Each dotted path also loads its intermediate levels, so this brings Translations
            // with their Language, ConfigurationItems with their translations and languages, and
            // each item's ConfigurationItemOutput.
            return (StoreContext as IEquipmentContext).Configurations.Include("Translations.Language").Include("ConfigurationItems.Translations.Language").Include("ConfigurationItems.ConfigurationItemOutput").Where(specification.SatisfiedBy()).Select(configurationSelected =>  configurationSelected).AsEnumerable();
        }

        public IEnumerable<Configuration> FindConfigurationByCriterion(ConfigurationByCriterionSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Same Translations-only graph as FindConfigurationsInDefinitionSetVersion, filtered
            // by the criterion specification.
            return (StoreContext as IEquipmentContext).Configurations.Include(x => x.Translations).Where(specification.SatisfiedBy()).Select(configurationSelected =>  configurationSelected).AsEnumerable();
        }
        
        public IEnumerable<Configuration> FindConfigurationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // No Include and no null check, since the id is a value type; an id with no matching
            // version gives an empty sequence.
            return (StoreContext as IEquipmentContext).Configurations.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId).Select(configurationSelected =>  configurationSelected).AsEnumerable();
        }
    }
}
