/*
 * Queries the StateGroups set of the equipment context, reached by casting the inherited
 * StoreContext to IEquipmentContext. Groups are selected in four ways: those with no production
 * equipment version, those matching a specification, those tied to one version, and those with a
 * given command name. Every query except the command-name one also requests each group's States,
 * and all of them stay deferred until the caller enumerates.
 */
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implements the methods specific for State groups.
    /// </summary>
    public class StateGroupRepository : GenericRepository<StateGroup>, IStateGroupRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateGroupRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public StateGroupRepository(IEquipmentContext context)
            : base(context)
        {
        }

        public IEnumerable<StateGroup> FindStateGroup()
        {
            // Only groups with no ProductionEquipmentVersion are returned, so groups bound to any
            // version are left out.
            return (from stateGroupSelected in (StoreContext as IEquipmentContext)
                    .StateGroups.Where(x => x.ProductionEquipmentVersion == null).Include(x => x.States) //Include
                    select stateGroupSelected).AsEnumerable<StateGroup>();
        }

        public IEnumerable<StateGroup> FindStateGroupById(StateGroupByIdSpecification spec)
        {
            if (spec == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The specification is checked for null first; its SatisfiedBy result then becomes the
            // Where predicate, with States included.
            return (from stateGroupSelected in (StoreContext as IEquipmentContext)
                    .StateGroups.Where(spec.SatisfiedBy()).Include(x => x.States)//Include
                    select stateGroupSelected).AsEnumerable<StateGroup>();
        }

        public IEnumerable<StateGroup> FindStateGroupFilter(int productionEquipmentVersionId)
        {
              // This is the counterpart of FindStateGroup: it keeps only groups whose version Id
              // equals the argument, with their States. For example, passing 5 returns groups of
              // version 5 and none of the unversioned ones.
              return (from stateGroupSelected in (StoreContext as IEquipmentContext)
                    .StateGroups.Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersionId).Include(x => x.States) //Include
                    select stateGroupSelected).AsEnumerable<StateGroup>();
        }

        public IEnumerable<StateGroup> FindStateGroupsByCommandName(string commandName)
        {
            // CommandName is compared by equality, and States are not requested for these results.
            return (from stateGroupSelected in (StoreContext as IEquipmentContext)
                    .StateGroups.Where(x => x.CommandName == commandName)
                    select stateGroupSelected).AsEnumerable<StateGroup>();
        }
    }
}
