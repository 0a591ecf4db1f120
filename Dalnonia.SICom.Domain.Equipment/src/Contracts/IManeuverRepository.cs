/*
 * Declares the Maneuver repository contract. Maneuvers are queried by definition set version or by
 * id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IManeuverRepository : IRepository<Equipment.Entities.Maneuver>
    {
        IEnumerable<Maneuver> FindManeuverInDefinitionSetVersion(ManeuverByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Maneuver> FindManeuverById(ManeuverByIdSpecification specification);
        IEnumerable<Maneuver> FindManeuversByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Takes a definition set version id and returns a DefinitionSetVersion entity.
        /// </summary>
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
    }
}
