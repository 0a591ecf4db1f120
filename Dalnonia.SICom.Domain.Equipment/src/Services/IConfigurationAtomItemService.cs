/*
 * Declares ConfigurationAtomItem operations: list lookups by ConfigurationAtom id, State id, read
 * command name, write command name, or all records. It also has a single lookup by id and update
 * and delete calls that return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationAtomItemService
    {
        /// <summary>
        /// Has the same int parameter as FindConfigurationAtomItemInConfigurationAtomId; only the
        /// name tells the two apart.
        /// </summary>
        List<ConfigurationAtomItem> FindConfigurationAtomItemByConfigurationAtomId(int configurationAtomId);
        List<ConfigurationAtomItem> FindConfigurationAtomItemInConfigurationAtomId(int configurationAtomId);
        List<ConfigurationAtomItem> FindConfigurationAtomItemByStateId(int stateId);
        List<ConfigurationAtomItem> FindConfigurationAtomItemInStateId(int stateId);
        ConfigurationAtomItem FindConfigurationAtomItemById(int id);
        List<ConfigurationAtomItem> FindConfigurationAtomItems();
        List<ConfigurationAtomItem> FindConfigurationAtomItemsByReadCommandName(string commandName);
        List<ConfigurationAtomItem> FindConfigurationAtomItemsByWriteCommandName(string commandName);
        string UpdateConfigurationAtomItem(ConfigurationAtomItem configurationAtomItem);
        string DeleteConfigurationAtomItem(ConfigurationAtomItem configurationAtomItem);
    }

}
