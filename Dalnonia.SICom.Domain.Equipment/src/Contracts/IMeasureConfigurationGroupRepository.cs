using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Interface for repository that manages MeasureConfigurationGroup entitiy.
    /// </summary>
    public interface IMeasureConfigurationGroupRepository : IRepository<Equipment.Entities.MeasureConfigurationGroup>
    {
        /// <summary>
        /// Search for all registered MeasureConfigurationGroups that meet the specified criteria.
        /// </summary>
        /// <param name="spec">Specification that contains the specific criteria.</param>
        /// <returns>MeasureConfigurationGroup</returns>
        IEnumerable<MeasureConfigurationGroup> FindMeasureConfigurationGroupById(MeasureConfigurationGroupByIdSpecification spec);
        /// <summary>
        /// Search for MeasureConfigurationGroups which belong to the same Production Equipment Version
        /// </summary>
        /// <param name="productionEquipmentVersionId">Production Equipment Version Id</param>
        /// <returns>MeasureConfigurationGroup</returns>
        IEnumerable<MeasureConfigurationGroup> FindMeasureConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
    }
}
