/*
 * Queries Maneuver entities and looks up DefinitionSetVersion rows through the IEquipmentContext
 * passed to the generic base repository. Lookups by Id or by definition set version either take a
 * specification, checked for null before any query is built, or take a raw version Id compared
 * against each maneuver's DefinitionSetVersion. Sequence results are deferred until the caller
 * enumerates them, while the version lookup executes immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class ManeuverRepository : GenericRepository<Maneuver>, IManeuverRepository
    {
        public ManeuverRepository(IEquipmentContext context)
            : base(context)
        {
        }

        public IEnumerable<Domain.Equipment.Entities.Maneuver> FindManeuverById(ManeuverByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The Id specification yields a sequence rather than a single entity, so the caller
            // gets an empty sequence, not null, when nothing matches.
            return (this.StoreContext as IEquipmentContext)
                                    .Maneuvers
                                    .Where(specification.SatisfiedBy())
                                    .Select(maneuverSelected => maneuverSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.Maneuver> FindManeuverInDefinitionSetVersion(ManeuverByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            return (this.StoreContext as IEquipmentContext)
                                    .Maneuvers
                                    .Include(x => x.Translations)
                                    .Where(specification.SatisfiedBy())
                                    .Select(maneuverSelected => maneuverSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.Maneuver> FindManeuversByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // AsEnumerable keeps the query deferred, so every enumeration of the result runs it
            // again against the context.
            return (this.StoreContext as IEquipmentContext)
                                    .Maneuvers
                                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                                    .Select(maneuverSelected => maneuverSelected)
                                    .AsEnumerable();
        }

        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // FirstOrDefault executes at once and yields null when no DefinitionSetVersion has the
            // given Id.
            return (this.StoreContext as IEquipmentContext)
                                    .DefinitionSetVersions
                                    .Where(x => x.Id == definitionSetVersionId)
                                    .Select(definitionSetVersionSelected => definitionSetVersionSelected)
                                    .FirstOrDefault();
        }
    }
}
