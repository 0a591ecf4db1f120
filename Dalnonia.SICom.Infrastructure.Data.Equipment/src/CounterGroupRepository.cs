namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    
    /// <summary>
    /// Implements the repository about counter group
    /// </summary>
    public class CounterGroupRepository : GenericRepository<CounterGroup>, ICounterGroupRepository
    {
        #region constructors
        
        /// <summary>
        /// Standard constructor that inits the repository with a context
        /// </summary>
        /// <param name="context">Context to be used in the repository</param>
        public CounterGroupRepository(IEquipmentContext context) : base(context)
        {
        }
        #endregion

        /// <summary>
        /// create linq expression for CounterGroup class
        /// </summary>
        /// <returns>CounterGroups</returns>
        public IEnumerable<CounterGroup> FindCounterGroup()
        {
            // Only groups not bound to any production equipment version are returned, with their
            // counters eager loaded.
            return (from counterGroupSelected in ((IEquipmentContext)this.StoreContext).CounterGroups.Where(x=> x.ProductionEquipmentVersion == null).Include(x => x.Counters)
                    select counterGroupSelected).AsEnumerable();
        }

        /// <summary>
        /// create linq expression for CounterGroup class
        /// </summary>
        /// <param name="spec">Specification with parameter necessaries to find counter group</param>
        /// <returns>CounterGroups</returns>
        public IEnumerable<CounterGroup> FindCounterGroupById(CounterGroupByIdSpecification spec)
        {
            // Check before building the query, so a missing specification fails here. The
            // exception reports the name "specification".
            if (spec == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Counters are eager loaded alongside the groups matched by the specification.
            // Execution is deferred until enumeration.
            return (from counterGroupSelected in ((IEquipmentContext)this.StoreContext).CounterGroups.Where(spec.SatisfiedBy()).Include(x => x.Counters)
                    select counterGroupSelected).AsEnumerable();
        }

        /// <summary>
        /// create linq expression for CounterGroup class
        /// </summary>
        /// <param name="productionEquipmentVersion_Id">Filter for production equipemnt version identifier</param>
        /// <returns>CounterGroups</returns>
        public IEnumerable<CounterGroup> FindCounterGroupFilter(int productionEquipmentVersion_Id)
        {
            // Groups without a production equipment version never match, so this never returns the
            // unbound groups that FindCounterGroup returns. Counters are eager loaded.
            return (from counterGroupSelected in ((IEquipmentContext)this.StoreContext).CounterGroups.Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersion_Id).Include(x => x.Counters)
                    select counterGroupSelected).AsEnumerable();
        }

        /// <summary>
        /// create linq expression for CounterGroup class
        /// </summary>
        /// <param name="commandName"> name of the command</param>
        /// <returns>Conter groups</returns>
        public IEnumerable<CounterGroup> FindCounterGroupsByCommandName(string commandName)
        {
            // Counters are not eager loaded here, unlike the other counter group lookups. The
            // command name comparison is done by the store, so its collation decides case
            // sensitivity.
            return (from counterGroupSelected in ((IEquipmentContext)this.StoreContext).CounterGroups.Where(x=> x.CommandName == commandName)
                    select counterGroupSelected).AsEnumerable();
        }
    }
}
