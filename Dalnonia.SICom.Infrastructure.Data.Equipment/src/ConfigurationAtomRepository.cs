/*
 * Reads ConfigurationAtom records, and one DefinitionSetVersion, from the equipment context passed
 * to GenericRepository. Each atom query takes the atom set from StoreContext cast to
 * IEquipmentContext. It filters that set by a specification's SatisfiedBy expression or by a
 * DefinitionSetVersion id, then returns it through AsEnumerable. The variants differ only in which
 * related data they ask Include to load: nothing, the items, the items with sub-items, or the
 * sub-items' enum and unit graph. Results are not materialised here, so the context must still be
 * usable when they are enumerated.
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

    public class ConfigurationAtomRepository : GenericRepository<ConfigurationAtom>, IConfigurationAtomRepository
    {
        public ConfigurationAtomRepository(IEquipmentContext context) :
            base(context)
        {
        } 

        public IEnumerable<ConfigurationAtom> FindConfigurationsAtomInDefinitionSetVersion(ConfigurationAtomByDefinitionSetVersionIdSpecification specification)
        {
            // A null specification is rejected up front, before SatisfiedBy would be called on it
            // while building the query.
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Filters atoms by the specification's expression and asks Include for each atom's
            // ConfigurationAtomItems only, not their sub-items.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).Include(x => x.ConfigurationAtomItems).AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationsAtomInDefinitionSetVersion_Include(ConfigurationAtomByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // An Include path loads every navigation along it, so this dotted path brings each
            // item's ConfigurationAtomSubItems and already covers the level named by the lambda
            // Include before it.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).Include(x => x.ConfigurationAtomItems).Include("ConfigurationAtomItems.ConfigurationAtomSubItems").AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationsAtomInDefinitionSetVersion_Only(ConfigurationAtomByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Same filter with no Include, so related items are not requested by this query.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationAtomById(ConfigurationAtomByIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Loads two branches under each sub-item: its SettingEnum with that enum's
            // SettingEnumItems, and its ConfigurationAtomSubItemUnit. Although the specification
            // selects by id, the result is a sequence, empty when nothing matches.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).Include(x => x.ConfigurationAtomItems).Include("ConfigurationAtomItems.ConfigurationAtomSubItems.SettingEnum.SettingEnumItems").Include("ConfigurationAtomItems.ConfigurationAtomSubItems.ConfigurationAtomSubItemUnit").AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationAtomById_Only(ConfigurationAtomByIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Same id filter without any Include.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationAtomById_Include(ConfigurationAtomByIdSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // Requests exactly the same graph as FindConfigurationAtomById.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).Include(x => x.ConfigurationAtomItems).Include("ConfigurationAtomItems.ConfigurationAtomSubItems.SettingEnum.SettingEnumItems").Include("ConfigurationAtomItems.ConfigurationAtomSubItems.ConfigurationAtomSubItemUnit").AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationAtomByCriterion(ConfigurationAtomByCriterionSpecification specification)
        {
            if (specification == null) {
                throw new ArgumentNullException("specification");
            }
            // No Include; which atoms match is decided wholly by the criterion specification's
            // expression.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(specification.SatisfiedBy()).Select(configurationAtomSelected =>  configurationAtomSelected).AsEnumerable();
        }
        
        public IEnumerable<ConfigurationAtom> FindConfigurationsAtomByDefinitionSetVersion(int definitionSetVersionId)
        {
            // Filters on the id of each atom's DefinitionSetVersion navigation instead of a
            // specification, so there is nothing to null-check; an id with no matching version
            // yields an empty sequence.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId).Select(configurationAtomSelected =>  configurationAtomSelected).AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationsAtomByDefinitionSetVersion_Only(int definitionSetVersionId)
        {
            // Builds the same query as FindConfigurationsAtomByDefinitionSetVersion.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId).Select(configurationAtomSelected =>  configurationAtomSelected).AsEnumerable();
        }

        public IEnumerable<ConfigurationAtom> FindConfigurationsAtomByDefinitionSetVersion_Include(int definitionSetVersionId)
        {
            // Loads items and their sub-items, the same graph as
            // FindConfigurationsAtomInDefinitionSetVersion_Include, but selected by version id.
            return (StoreContext as IEquipmentContext).ConfigurationAtoms.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId).Select(configurationAtomSelected =>  configurationAtomSelected).Include(x => x.ConfigurationAtomItems).Include("ConfigurationAtomItems.ConfigurationAtomSubItems").AsEnumerable();
        }

        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // Reads the DefinitionSetVersions set rather than the atoms, and FirstOrDefault runs
            // the query at once, returning the matching version or null when none has that id.
            return (StoreContext as IEquipmentContext).DefinitionSetVersions.Where(x => x.Id == definitionSetVersionId).Select(definitionSetVersionSelected =>  definitionSetVersionSelected).FirstOrDefault();
        }
    }
}
