/*
 * Declares the operations on Configuration entities: lookup by id, lists by a definition set
 * version id under two spellings, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationService
    {
        List<Configuration> FindConfigurationsByDefintionVersionSetId(int id);
        Configuration FindConfigurationById(int id);
        List<Configuration> FindConfigurationsByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Takes an int criterion and returns one Configuration, not a list.
        /// </summary>
        Configuration FindConfigurationByCriterion(int criterion);
        string UpdateConfiguration(Configuration configuration);
        string DeleteConfiguration(Configuration configuration);
    }
}
