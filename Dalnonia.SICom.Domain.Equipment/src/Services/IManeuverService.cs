/*
 * Declares the operations on Maneuver entities: a lookup by id, lists keyed by a definition set
 * version id under two method names, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IManeuverService
    {
        List<Maneuver> FindManeuversByDefintionVersionSetId(int id);
        Maneuver FindManeuverById(int id);
        List<Maneuver> FindManeuversByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateManeuver(Maneuver maneuver);
        string DeleteManeuver(Maneuver maneuver);
    }
}
