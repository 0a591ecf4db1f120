/*
 * Reads state items from the equipment context, cast from the inherited StoreContext to
 * IEquipmentContext to reach StateItems. Two lookups take specifications and throw on null, and
 * one filters directly by the owning state's Id. Only the state specification lookup includes
 * Translations, and every result is a deferred sequence run when enumerated.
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
    /// Implements the methods specific for State items.
    /// </summary>
    public class StateItemRepository : GenericRepository<StateItem>, IStateItemRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateItemRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public StateItemRepository(IEquipmentContext context)
            : base(context)
        {
        }

        public IEnumerable<StateItem> FindStateItemInState(StateItemByStateIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Here Include is applied before Where, so Translations are requested for the items
            // that pass the specification's SatisfiedBy predicate.
            return (from stateItemSelected in (StoreContext as IEquipmentContext)
                    .StateItems
                    .Include(x => x.Translations) //Include
                    .Where(specification.SatisfiedBy()) 
                    select stateItemSelected).AsEnumerable<StateItem>();
        }

        public IEnumerable<StateItem> FindStateItemById(StateItemByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The predicate comes wholly from the specification, and Translations are not
            // included.
            return (from stateItemSelected in (StoreContext as IEquipmentContext)
                    .StateItems.Where(specification.SatisfiedBy()) select stateItemSelected).AsEnumerable<StateItem>();
        }

        public IEnumerable<StateItem> FindStatesItemsByStateId(int stateId)
        {
            // This matches items whose related State has the given Id. It does the same kind of
            // filtering as the specification lookup above, but without a specification and without
            // Translations.
            return (from StateItemSelected in (StoreContext as IEquipmentContext)
                    .StateItems.Where(x => x.State.Id == stateId)
                    select StateItemSelected).AsEnumerable<StateItem>();
        }
    }
}
