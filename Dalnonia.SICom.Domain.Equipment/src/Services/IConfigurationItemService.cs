/*
 * Declares the operations on ConfigurationItem entities: a single lookup by id, lists filtered by
 * a configuration set id or a configuration id, and update and delete methods that take the whole
 * entity and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationItemService
    {
        List<ConfigurationItem> FindConfigurationItemsByConfigurationSetId(int id);
        ConfigurationItem FindConfigurationItemById(int id);
        List<ConfigurationItem> FindConfigurationItemsByConfigurationId(int configurationId);
        string UpdateConfigurationItem(ConfigurationItem configurationItem);
        string DeleteConfigurationItem(ConfigurationItem configurationItem);
    }
}
