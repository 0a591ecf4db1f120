using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Interface for repository that manages MeasureGroup entitiy.
    /// </summary>
    public interface IMeasureGroupRepository : IRepository<Equipment.Entities.MeasureGroup>
    {
        /// <summary>
        /// Search for all registered MeasureGroups.
        /// </summary>
        /// <returns>MeasureGroup</returns>
        IEnumerable<MeasureGroup> FindMeasureGroup();
        /// <summary>
        /// Yields a sequence for a by-id lookup, so an unknown id gives an empty result, not a
        /// single value.
        /// </summary>
        IEnumerable<MeasureGroup> FindMeasureGroupById(MeasureGroupByIdSpecification spec);
        /// <summary>
        /// The int is a production equipment version id used as the filter.
        /// </summary>
        IEnumerable<MeasureGroup> FindMeasureGroupFilter(int productionEquipmentVersion);
        /// <summary>
        /// Matches on a command name string, so the exact text decides which groups match.
        /// </summary>
        IEnumerable<MeasureGroup> FindMeasureGroupsByCommandName(string commandName);
    }
}
