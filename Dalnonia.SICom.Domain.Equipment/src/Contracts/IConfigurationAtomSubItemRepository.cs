/*
 * Declares the configuration atom sub-item repository contract on top of IRepository. Sub-items
 * are looked up by definition set version, by sub-item id or by parent configuration atom item id.
 * Each key is offered both as a specification object and, for version and parent item, as a raw
 * int. An _Only variant exists for the version and id lookups, and every member returns a
 * sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IConfigurationAtomSubItemRepository : IRepository<ConfigurationAtomSubItem>
    {
        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsInDefinitionSetVersion(
            ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification
            );

        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsByDefinitionSetVersion(
            int definitionSetVersion);

        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsInDefinitionSetVersion_Only(
            ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification);

        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemById(
            ConfigurationAtomSubItemByIdSpecification specification);

        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemById_Only(
            ConfigurationAtomSubItemByIdSpecification specification);

        /// <summary>
        /// The raw-int and specification lookups by parent item form a pair, letting callers skip
        /// building a specification when only the id is known.
        /// </summary>
        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemByConfigurationAtomItemId(
            int configurationAtomItemId);

        IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemInConfigurationAtomItemId(
            ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification configurationAtomItemId);
    }
}
