using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implementation of the <see cref="ICounterUnitRepository"/>.
    /// </summary>
    public class CounterUnitRepository : GenericRepository<CounterUnit>, ICounterUnitRepository
    {
        /// <summary>
        /// Creates an instance of <see cref="CounterUnitRepository"/> 
        /// with the given parameter context.
        /// </summary>
        /// <param name="context">The context from which create this instance.</param>
        public CounterUnitRepository(Context.IEquipmentContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Return a list of <see cref="CounterUnit"/> returns a list of counter
        /// units.
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <exception cref="ArgumentNullException">specification is null.</exception>
        /// <returns>The list of counter units found with the given specification.</returns>
        public IEnumerable<CounterUnit> FindCounterUnitById(CounterUnitByIdSpecification specification)
        {
            // Checked before the query is built, so a null specification fails with
            // ArgumentNullException instead of failing later when the expression is requested.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The specification's expression goes into Where on the context set, so Entity
            // Framework turns it into SQL and no rows are filtered in memory. AsEnumerable keeps
            // the query deferred: it runs only when the caller enumerates it, and again on each
            // enumeration, so the context must still be alive then.
            return (from counterUnitSelected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .CounterUnits.Where(specification.SatisfiedBy())
                    select counterUnitSelected).AsEnumerable();
        }

        /// <summary>
        /// FindCounterUnitInCounter method returns a list of counter units by counter id.
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <exception cref="System.ArgumentNullException">specification is null.</exception>
        /// <returns>The list of counter units found with the given specification.</returns>
        public IEnumerable<CounterUnit> FindCounterUnitInCounter(CounterUnitByCounterIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Include loads each unit's translations in the same query, so the caller can read
            // them without extra round trips. The result stays deferred until enumerated, as in
            // FindCounterUnitById.
            return (from counterUnitSelected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .CounterUnits.Include(x => x.Translations).Include("Translations").Where(specification.SatisfiedBy())
                    select counterUnitSelected).AsEnumerable();
        }

        /// <summary>
        /// Return a list of <see cref="CounterUnit"/> returns a list of counter
        /// units.
        /// </summary>
        /// <param name="counterId">Parameter counterId that represents a CounterUnit.</param>
        /// <returns>The list of counter units</returns>
        public IEnumerable<CounterUnit> FindCounterUnitsByCounterId(int counterId)
        {
            // The filter on the related counter's Id is translated to SQL as a join or key
            // comparison. An id with no matching counter gives an empty sequence, not null. No
            // translations are loaded here.
            return (from counterUnitSelected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .CounterUnits.Where(x => x.Counter.Id == counterId)
                    select counterUnitSelected).AsEnumerable();
        }

    }
}
