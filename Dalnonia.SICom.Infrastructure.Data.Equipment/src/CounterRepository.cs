namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Entity framework based counter repository.
    /// </summary>
    public class CounterRepository : GenericRepository<Counter>, ICounterRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CounterRepository"/> class.
        /// </summary>
        /// <param name="context">Queryable context based on entity framework.</param>
        public CounterRepository(IEquipmentContext context)
            : base(context)
        {
        }
    
        /// <summary>
        /// Finds a set of counters by filter parameter
        /// </summary>
        /// <param name="specification">Counters's Id to search.</param>
        /// <returns>Counters found for this specification.</returns>
        public IEnumerable<Counter> FindCounterById(CounterByIdSpecification specification)
        {
            // Checked before the query is built, so a missing specification fails here rather than
            // later.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }
    
            // Deferred query: AsEnumerable does not run it, so the store is hit only when the
            // caller enumerates, and the context must still be alive then.
            return (from counterSelected in (this.StoreContext as IEquipmentContext).Counters
                    .Where(specification.SatisfiedBy())
                    select counterSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of counters by filter parameter
        /// </summary>
        /// <param name="specification">definitionSetVersion's Id to search.</param>
        /// <returns>Counters found for this specification.</returns>
        public IEnumerable<Counter> FindCounterInDefinitionSetVersion(CounterByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The includes load translations and the unit's translations in the same query, so
            // callers can read them without further round trips.
            return (from counterSelected in (this.StoreContext as IEquipmentContext).Counters
                    .Include(x => x.Translations)
                    .Include("CounterUnit.Translations")
                    .Where(specification.SatisfiedBy())
                    select counterSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of counters by filter parameter
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersion's Id to search.</param>
        /// <returns>counters found for this specification.</returns>
        public IEnumerable<Counter> FindCountersByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Only CounterUnit is loaded eagerly here; translations are not included, unlike the
            // specification-based lookup.
            return (from counterSelected in (this.StoreContext as IEquipmentContext).Counters.Include(x => x.CounterUnit)
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select counterSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of counters by filter parameter
        /// </summary>
        /// <param name="commandName">read command name to search.</param>
        /// <returns>counters found for this specification.</returns>
        public IEnumerable<Counter> FindCountersByReadCommandName(string commandName)
        {
            // Plain equality on the read command name; several counters may share a name, so the
            // result can hold more than one.
            return (from counterSelected in (this.StoreContext as IEquipmentContext).Counters
                    .Where(x => x.CommandReadName == commandName)
                    select counterSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of counters by filter parameter
        /// </summary>
        /// <param name="commandName">write command name to search.</param>
        /// <returns>counters found for this specification.</returns>
        public IEnumerable<Counter> FindCountersByWriteCommandName(string commandName)
        {
            // Same as the read lookup, but matched on the write command name.
            return (from counterSelected in (this.StoreContext as IEquipmentContext).Counters
                    .Where(x => x.CommandWriteName == commandName)
                    select counterSelected).AsEnumerable();
        }
        
        /// <summary>
        /// get the CounterGroup limited
        /// </summary>
        /// <param name="counterGroupId"> identifier of CounterGroup to search.</param>
        /// <returns>counterGroup found, or null.</returns>
        public CounterGroup AddCounterGroupToRepository(int counterGroupId)
        {
            // Returns the first group with this id, or null when none exists; despite the name,
            // nothing is added to the repository.
            return (from counterGroupSelected in (this.StoreContext as IEquipmentContext).CounterGroups
                 .Where(x => x.Id == counterGroupId)
                 select counterGroupSelected).FirstOrDefault();
        }

        /// <summary>        
        /// Find DefinitionSetVersion limited
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersionId</param>
        /// <returns>definitionSetVersion</returns>
        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // Returns the version with this id, or null when none exists; nothing is added or
            // tracked beyond the normal query.
            return (from definitionSetVersionSelected in (this.StoreContext as IEquipmentContext).DefinitionSetVersions
                 .Where(x => x.Id == definitionSetVersionId)
                 select definitionSetVersionSelected).FirstOrDefault();
        }
    }
}
