using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Interface for repository that manages HMIButtonGroup entitiy.
    /// </summary>
    public interface IHMIButtonGroupRepository : IRepository<Equipment.Entities.HMIButtonGroup>
    {
        /// <summary>
        /// Search for all registered HMIButtonGroups that meet the specified criteria.
        /// </summary>
        /// <param name="spec">Specification that contains the specific criteria.</param>
        /// <returns>HMIButtonGroup</returns>
        IEnumerable<HMIButtonGroup> FindHMIButtonGroupById(HMIButtonGroupByIdSpecification spec);
        /// <summary>
        /// Search for HMIButtonGroups which belong to the same Production Equipment Version
        /// </summary>
        /// <param name="productionEquipmentVersionId">Production Equipment Version Id</param>
        /// <returns>HMIButtonGroup</returns>
        IEnumerable<HMIButtonGroup> FindHMIButtonGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
    }
}
