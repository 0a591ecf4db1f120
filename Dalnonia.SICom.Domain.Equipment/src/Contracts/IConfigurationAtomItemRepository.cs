/*
 * Declares the configuration atom item repository contract on top of IRepository. Most lookups
 * come in pairs, one taking a plain int or string and one taking a specification object, keyed by
 * item id, configuration atom id or state id. FindConfigurationAtomItems takes no filter. Every
 * member returns a sequence, so callers handle zero, one or many results alike.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IConfigurationAtomItemRepository : IRepository<ConfigurationAtomItem>
    {
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemById(ConfigurationAtomItemByIdSpecification specification);
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemByConfigurationAtomId(int configurationAtomItemId);
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemInConfigurationAtomId(ConfigurationAtomItemByConfigurationAtomIdSpecification configurationAtomId);
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItems();
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemByStateId(int stateId);
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemInStateId(ConfigurationAtomItemByStateIdSpecification stateId);
        /// <summary>
        /// Read and write commands are looked up by separate methods, so an item is found by name
        /// only through the matching command role.
        /// </summary>
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemsByReadCommandName(string commandName);
        IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemsByWriteCommandName(string commandName);
    }
}
