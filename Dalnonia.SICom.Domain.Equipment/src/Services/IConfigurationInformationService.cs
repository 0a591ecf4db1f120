/*
 * Declares ConfigurationInformation operations: list lookups by definition set id under two names,
 * one lookup by id, and update and delete calls that return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationInformationService
    {
        /// <summary>
        /// Takes the same int as FindConfigurationInformationsByDefinitionSetVersionId; the two
        /// differ only by name.
        /// </summary>
        List<ConfigurationInformation> FindConfigurationInformationsByDefintionVersionSetId(int id);
        ConfigurationInformation FindConfigurationInformationById(int id);
        List<ConfigurationInformation> FindConfigurationInformationsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateConfigurationInformation(ConfigurationInformation configurationInformation);
        string DeleteConfigurationInformation(ConfigurationInformation configurationInformation);
    }

}
