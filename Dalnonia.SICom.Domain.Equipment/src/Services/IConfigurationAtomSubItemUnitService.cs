/*
 * Declares ConfigurationAtomSubItemUnit operations: lists by ConfigurationAtomSubItem id in In and
 * By forms, and single lookups by id, plain or _Only. Update and delete calls return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IConfigurationAtomSubItemUnitService
    {
        List<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitsInConfigurationAtomSubItem(int id);
        List<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitsByConfigurationAtomSubItem(int id);
        ConfigurationAtomSubItemUnit FindConfigurationAtomSubItemUnitById(int id);
        ConfigurationAtomSubItemUnit FindConfigurationAtomSubItemUnitById_Only(int id);

        /// <summary>
        /// Both mutating calls return a string, not void, so callers receive whatever text the
        /// implementation reports.
        /// </summary>
        string UpdateConfigurationAtomSubItemUnit(ConfigurationAtomSubItemUnit configurationAtomSubItemUnit);
        string DeleteConfigurationAtomSubItemUnit(ConfigurationAtomSubItemUnit configurationAtomSubItemUnit);
    }

}
