/*
 * Declares the operations on ConfigurationItemVisibility entities: a single lookup by id, four
 * list lookups each keyed by one int, and update and delete methods that take the whole entity and
 * return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationItemVisibilityService
    {
        ConfigurationItemVisibility FindConfigurationItemVisibilityById(int id);
        List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByDefintionVersionSetId(int id);
        List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByDefintionSetVersionId(int id);
        List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByConfigurationItemId(int id);
        /// <summary>
        /// Takes the same int and returns the same list type as the ByConfigurationItemId lookup
        /// above, so callers can tell the two apart only by name.
        /// </summary>
        List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesInConfigurationItemId(int id);
        string UpdateConfigurationItemVisibility(ConfigurationItemVisibility configurationItemVisibility);
        string DeleteConfigurationItemVisibility(ConfigurationItemVisibility configurationItemVisibility);
    }
}
