namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Domain.Equipment.Contracts;
    using Domain.Equipment.Entities;
    using Infrastructure.Data.Core;
    using Infrastructure.Data.Equipment.Context;

    /// <summary>
    /// Represents a <see cref="EquipmentEventUnit"/> repository.
    /// </summary>
    public class EquipmentEventUnitRepository : GenericRepository<EquipmentEventUnit>, IEquipmentEventUnitRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EquipmentEventUnitRepository"/> class.
        /// </summary>        
        /// <param name="context">Context for the persistence store.</param>
        public EquipmentEventUnitRepository(IEquipmentContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventUnit"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="EquipmentEventUnit"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventUnit> FindEquipmentEventById(EquipmentEventUnitByIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // The specification expression is passed to Where, so it is translated into the store
            // query. AsEnumerable() defers execution until the caller enumerates, while the
            // context is still alive. No match yields an empty sequence.
            return
                (from equipmentEventUnitSelected in (StoreContext as IEquipmentContext).EquipmentEventUnits.Where(specification.SatisfiedBy())
                 select equipmentEventUnitSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventUnit"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="EquipmentEventUnit"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitsInEquipmentEvent(EquipmentEventUnitByEquipmentEventIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // Include loads Translations in the same query. That is the difference from
            // FindEquipmentEventUnitInEquipmentEvent, which uses the same specification type
            // without them.
            return
                    (from equipmentEventUnitSelected in (StoreContext as IEquipmentContext).EquipmentEventUnits.Include(x => x.Translations)
                    .Where(specification.SatisfiedBy())
                     select equipmentEventUnitSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventUnit"/> list by its associated equipmentEventId.
        /// </summary>
        /// <param name="equipmentEventId">Get equipmentEventUnit by equipmentEvent Id</param>
        /// <returns>
        /// The <see cref="EquipmentEventUnit"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitsByEquipmentEventId(int equipmentEventId)
        {
            // The filter follows the EquipmentEvent navigation. Units without an event never
            // match, and an unknown id gives an empty sequence. Translations are not included.
            return
                (from equipmentEventUnitSelected in (StoreContext as IEquipmentContext).EquipmentEventUnits.Where(x => x.EquipmentEvent.Id == equipmentEventId)
                    select equipmentEventUnitSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventUnit"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="EquipmentEventUnit"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitInEquipmentEvent(EquipmentEventUnitByEquipmentEventIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // This matches FindEquipmentEventUnitsInEquipmentEvent but has no Include, so
            // Translations are not loaded here.
            return
                    (from equipmentEventUnitSelected in (StoreContext as IEquipmentContext).EquipmentEventUnits
                    .Where(specification.SatisfiedBy())
                     select equipmentEventUnitSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventUnit"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The Affected <see cref="EquipmentEventUnit"/>.
        /// </returns>
        public IEnumerable<EquipmentEventUnit> FindEquipmentEventUnitById(EquipmentEventUnitByIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // The filter is the same as in FindEquipmentEventById. The result is deferred and is
            // empty when no unit matches.
            return
                (from equipmentEventUnitSelected in (StoreContext as IEquipmentContext).EquipmentEventUnits.Where(specification.SatisfiedBy())
                 select equipmentEventUnitSelected).AsEnumerable();
        }
    }
}
