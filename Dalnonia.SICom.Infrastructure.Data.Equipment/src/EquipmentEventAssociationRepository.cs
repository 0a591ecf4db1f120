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
    /// Represents a <see cref="EquipmentEventAssociation"/> repository.
    /// </summary>
    public class EquipmentEventAssociationRepository : GenericRepository<EquipmentEventAssociation>, IEquipmentEventAssociationRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EquipmentEventAssociationRepository"/> class.
        /// </summary>        
        /// <param name="context">Context for the persistence store.</param>
        public EquipmentEventAssociationRepository(IEquipmentContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventAssociation"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="EquipmentEventAssociation"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventAssociation> FindEquipmentEventById(EquipmentEventAssociationByIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // The specification's expression goes to Where as it is, so it is translated into the
            // store query rather than applied in memory. AsEnumerable() defers execution until
            // enumeration, while the context is still in use. No match yields an empty sequence.
            return
                (from equipmentEventAssociationSelected in (StoreContext as IEquipmentContext).EquipmentEventAssociations.Where(specification.SatisfiedBy())
                 select equipmentEventAssociationSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventAssociation"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="EquipmentEventAssociation"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationsInEquipmentEvent(EquipmentEventAssociationByEquipmentEventIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // Translations are loaded in the same query through Include. That is the difference
            // from FindEquipmentEventAssociationInEquipmentEvent, which takes the same
            // specification type without them. Choose this one when callers read translations
            // after the query.
            return
                    (from equipmentEventAssociationSelected in (StoreContext as IEquipmentContext).EquipmentEventAssociations.Include(x => x.Translations)
                    .Where(specification.SatisfiedBy())
                     select equipmentEventAssociationSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventAssociation"/> list by its associated equipmentEventId.
        /// </summary>
        /// <param name="equipmentEventId">Get equipmentEventAssociation by equipmentEvent Id</param>
        /// <returns>
        /// The <see cref="EquipmentEventAssociation"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationsByEquipmentEventId(int equipmentEventId)
        {
            // The filter follows the EquipmentEvent navigation. Associations without an event are
            // never returned, and an unknown id gives an empty sequence. Translations are not
            // included.
            return
                (from equipmentEventAssociationSelected in (StoreContext as IEquipmentContext).EquipmentEventAssociations.Where(x => x.EquipmentEvent.Id == equipmentEventId)
                    select equipmentEventAssociationSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventAssociation"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="EquipmentEventAssociation"/> list found.
        /// </returns>
        public IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationInEquipmentEvent(EquipmentEventAssociationByEquipmentEventIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // This matches FindEquipmentEventAssociationsInEquipmentEvent but has no Include, so
            // Translations are not loaded by this query.
            return
                    (from equipmentEventAssociationSelected in (StoreContext as IEquipmentContext).EquipmentEventAssociations
                    .Where(specification.SatisfiedBy())
                     select equipmentEventAssociationSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="EquipmentEventAssociation"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The Affected <see cref="EquipmentEventAssociation"/>.
        /// </returns>
        public IEnumerable<EquipmentEventAssociation> FindEquipmentEventAssociationById(EquipmentEventAssociationByIdSpecification specification)
        {
            // The check comes first so that a null specification fails before SatisfiedBy() is
            // called on it.
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // The filter is the same as in FindEquipmentEventById. The result is a deferred
            // sequence, so it can be empty when no association matches.
            return
                (from equipmentEventAssociationSelected in (StoreContext as IEquipmentContext).EquipmentEventAssociations.Where(specification.SatisfiedBy())
                 select equipmentEventAssociationSelected).AsEnumerable();
        }
    }
}
