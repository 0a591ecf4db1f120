namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Domain.Equipment.Contracts;
    using Domain.Equipment.Entities;
    using Context;
    using Core;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Linq;

    /// <summary>
    /// Defines the <see cref="HMIButtonRepository" />
    /// </summary>
    public class HMIButtonRepository : GenericRepository<HMIButton>, IHMIButtonRepository
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="HMIButtonRepository"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="IEquipmentContext"/>
        /// </param>
        public HMIButtonRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// The FindHMIButtonsInDefinitionSetVersion
        /// </summary>
        /// <param name="specification">The specification<see cref="HMIButtonByDefinitionSetVersionIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{HMIButton}"/></returns>
        public IEnumerable<HMIButton> FindHMIButtonsInDefinitionSetVersion(HMIButtonByDefinitionSetVersionIdSpecification specification)
        {
            // A null specification is refused before its SatisfiedBy expression is needed to build
            // the query.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Deferred like the other finders: the database is hit only when the caller
            // enumerates, and again on each enumeration.
            return ((((IEquipmentContext)StoreContext).
                HMIButtons.
                Where(specification.SatisfiedBy()).
                Select(buttonSelected => buttonSelected))).AsEnumerable<HMIButton>();
        }

        /// <summary>
        /// The FindHMIButtonById
        /// </summary>
        /// <param name="specification">The specification<see cref="HMIButtonByIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{HMIButton}"/></returns>
        public IEnumerable<HMIButton> FindHMIButtonById(HMIButtonByIdSpecification specification)
        {
            // The same null rule applies to the identifier specification.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The result is a sequence even for a single identifier; a missing button yields an
            // empty sequence.
            return ((((IEquipmentContext)StoreContext).
                HMIButtons.
                Where(specification.SatisfiedBy()).
                Select(buttonSelected => buttonSelected))).AsEnumerable<HMIButton>();
        }

        /// <summary>
        /// The FindHMIButtonsByDefinitionSetVersionId
        /// </summary>
        /// <param name="definitionSetVersionId">The definitionSetVersionId<see cref="int"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{HMIButton}"/></returns>
        public IEnumerable<HMIButton> FindHMIButtonsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // The comparison through DefinitionSetVersion runs in SQL, so buttons with no version
            // are excluded rather than throwing.
            return ((((IEquipmentContext)StoreContext).
                HMIButtons.
                Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId).
                Select(buttonSelected => buttonSelected))).AsEnumerable<HMIButton>();
        }

        /// <summary>
        /// The AddButtonGroupToRepository
        /// </summary>
        /// <param name="buttonGroupId">The buttonGroupId<see cref="int"/>
        /// </param>
        /// <returns>The <see cref="HMIButtonGroup"/></returns>
        public HMIButtonGroup AddButtonGroupToRepository(int buttonGroupId)
        {
            // Despite the name, this adds nothing: it reads the group with that identifier and
            // returns null when none exists. FirstOrDefault runs the query immediately, and the
            // entity comes back attached to this context so it can be linked to a button tracked
            // by the same context.
            return (((((IEquipmentContext)StoreContext).
            HMIButtonGroups.
            Where(x => x.Id == buttonGroupId).
            Select(buttonGroupSelected => buttonGroupSelected)))).FirstOrDefault<HMIButtonGroup>();
        }

        /// <summary>
        /// The AddDefinitionSetVersionToRepository
        /// </summary>
        /// <param name="definitionSetVersionId">The definitionSetVersionId<see cref="int"/>
        /// </param>
        /// <returns>The <see cref="DefinitionSetVersion"/></returns>
        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // This is also a read, not an insert. It returns the tracked version with the given
            // identifier, or null when there is none.
            return (((((IEquipmentContext)StoreContext).
            DefinitionSetVersions.
            Where(x => x.Id == definitionSetVersionId).
            Select(definitionSetVersionSelected => definitionSetVersionSelected)))).FirstOrDefault<DefinitionSetVersion>();
        }
    }
}
