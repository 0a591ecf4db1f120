/*
 * Declares the configuration atom sub-item unit repository contract on top of IRepository. Units
 * are found by their parent sub-item, either through a specification or a raw id, or by their own
 * id. The id lookup also has an _Only variant.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IConfigurationAtomSubItemUnitRepository: IRepository<ConfigurationAtomSubItemUnit>
    {
        IEnumerable<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitsInConfigurationAtomSubItem(
            ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification specification
            );
        /// <summary>
        /// Raw-int counterpart of the specification lookup above it.
        /// </summary>
        IEnumerable<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitsByConfigurationAtomSubItem(
            int configurationAtomSubItemId);

        IEnumerable<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitById(
            ConfigurationAtomSubItemUnitByIdSpecification specification);

        IEnumerable<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitById_Only(
            ConfigurationAtomSubItemUnitByIdSpecification specification);
    }
}
