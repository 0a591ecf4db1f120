/*
 * Declares ConfigurationAtomSubItem operations: lists by definition set id or
 * ConfigurationAtomItem id in By, In and _Only forms, and single lookups by id. Update and delete
 * calls return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationAtomSubItemService
    {
        List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsByDefintionVersionSetId(int id);
        List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsInDefintionVersionSetId(int id);
        List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsByDefintionVersionSetId_Only(int id);
        ConfigurationAtomSubItem FindConfigurationAtomSubItemById(int id);
        ConfigurationAtomSubItem FindConfigurationAtomSubItemById_Only(int id);
        /// <summary>
        /// Has the same int parameter as the In variant on the next line; only the name tells them
        /// apart.
        /// </summary>
        List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemByConfigurationAtomItemId(int configurationAtomItemId);
        List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemInConfigurationAtomItemId(int configurationAtomItemId);
        string UpdateConfigurationAtomSubItem(ConfigurationAtomSubItem configurationAtomSubItem);
        string DeleteConfigurationAtomSubItem(ConfigurationAtomSubItem configurationAtomSubItem);
    }

}
