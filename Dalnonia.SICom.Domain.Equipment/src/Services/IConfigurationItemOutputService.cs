/*
 * Declares ConfigurationItemOutput operations: one lookup by id, lists by ConfigurationItem id or
 * ConfigurationItemSet id, and update and delete calls that return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationItemOutputService
    {
        ConfigurationItemOutput FindConfigurationItemOutputById(int id);
        /// <summary>
        /// Both list lookups take a parameter named id, so only the method name says which parent
        /// it matches.
        /// </summary>
        List<ConfigurationItemOutput> FindConfigurationItemOutputsByConfigurationItemId(int id);
        List<ConfigurationItemOutput> FindConfigurationItemOutputsByConfigurationItemSetId(int id);
        string UpdateConfigurationItemOutput(ConfigurationItemOutput configurationItemOutput);
        string DeleteConfigurationItemOutput(ConfigurationItemOutput configurationItemOutput);
    }
}
