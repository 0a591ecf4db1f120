/*
 * Declares ConfigurationAtom operations: list lookups by definition set id in plain, _Include and
 * _Only variants, and single lookups by id or criterion. Update and delete calls return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationAtomService
    {
        /// <summary>
        /// Each plain, _Include and _Only trio shares one int parameter, so only the suffix in the
        /// name selects the variant.
        /// </summary>
        List<ConfigurationAtom> FindConfigurationsAtomByDefintionVersionSetId(int id);
        List<ConfigurationAtom> FindConfigurationsAtomByDefintionVersionSetId_Include(int id);
        List<ConfigurationAtom> FindConfigurationsAtomByDefintionVersionSetId_Only(int id);
        ConfigurationAtom FindConfigurationAtomById(int id);
        ConfigurationAtom FindConfigurationAtomById_Only(int id);
        ConfigurationAtom FindConfigurationAtomById_Include(int id);
        /// <summary>
        /// Takes the criterion as an int and returns one ConfigurationAtom, not a list.
        /// </summary>
        ConfigurationAtom FindConfigurationAtomByCriterion(int criterion);
        List<ConfigurationAtom> FindConfigurationsAtomByDefintionSetVersionId(int definitionVersionId);
        List<ConfigurationAtom> FindConfigurationsAtomByDefintionSetVersionId_Include(int definitionVersionId);
        List<ConfigurationAtom> FindConfigurationsAtomByDefintionSetVersionId_Only(int definitionVersionId);
        string UpdateConfigurationAtom(ConfigurationAtom configuration);
        string DeleteConfigurationAtom(ConfigurationAtom configuration);
    }

}
