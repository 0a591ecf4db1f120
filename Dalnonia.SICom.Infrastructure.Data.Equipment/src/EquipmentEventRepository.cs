namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents EquipmentEvent repository
    /// </summary>
    public class EquipmentEventRepository : GenericRepository<EquipmentEvent>, IEquipmentEventRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EquipmentEventRepository"/>class.
        /// </summary>
        /// <param name="context">Defines SICom Equipment Context for repository</param>
        public EquipmentEventRepository(IEquipmentContext context)
            : base(context)
        {
        }
        /// <summary>
        /// Find EquipmentEvent by Id in repository
        /// </summary>
        /// <param name="specification">Defines Equipment Event Id to find in repository</param>
        /// <returns>Returns collection of EquipmentEvent found, empty in other cases</returns>
        public IEnumerable<EquipmentEvent> FindEquipmentEventById(EquipmentEventByIdSpecification specification)
        {
            // A null specification is rejected here instead of failing later inside Where, where
            // the error would name no argument.
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // Includes eagerly load the unit and association with each event. The query runs only
            // when the caller enumerates the result, so the context must still be alive then.
            return (StoreContext as IEquipmentContext).EquipmentEvents
                .Include(x => x.EquipmentEventUnit)
                .Include(x => x.EquipmentEventAssociation)
                .Where(specification.SatisfiedBy())
                .Select(equipmentEventSelected => equipmentEventSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find EquipmentEvent in DefinitionSetVersionId in repository
        /// </summary>
        /// <param name="specification">Defines Equipment Event ad initalized DefinitionSetVersionId</param>
        /// <returns>Returns collection of EquipmentEvent found, empty in other cases</returns>
        public IEnumerable<EquipmentEvent> FindEquipmentEventsInDefinitionSetVersion(EquipmentEventByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // The string path loads each event's unit together with that unit's translation. The
            // path is checked only at run time, so renaming either navigation property breaks this
            // silently until the query runs.
            return (StoreContext as IEquipmentContext).EquipmentEvents
                .Include(x => x.Translations)
                .Include("EquipmentEventUnit.Translations")
                .Where(specification.SatisfiedBy())
                .Select(equipmentEventSelected => equipmentEventSelected)
                .AsEnumerable();
        }

        /// <summary>
        /// Find EquipmentEvent by DefinitionSetVersionId in repository
        /// </summary>
        /// <param name="definitionSetVersionId">Defines definitionSetVersionId to find in repository</param>
        /// <returns>Returns collection of equipmentEvents found, empty in other cases</returns>
        public IEnumerable<Domain.Equipment.Entities.EquipmentEvent> FindEquipmentEventsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Loads unit and association but not translations, unlike the specification-based
            // lookup above. Callers needing translations must use
            // FindEquipmentEventsInDefinitionSetVersion.
            return (StoreContext as IEquipmentContext).EquipmentEvents
                .Include(x => x.EquipmentEventUnit)
                .Include(x => x.EquipmentEventAssociation)
                .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                .Select(equipmentEventSelected => equipmentEventSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find EquipmentEvent by StateId in repository
        /// </summary>
        /// <param name="stateId">Defines stateId to find in repository</param>
        /// <returns>Returns collection of equipmentEvents found, empty in other cases</returns>
        public IEnumerable<Domain.Equipment.Entities.EquipmentEvent> FindEquipmentEventsByStateId(int stateId)
        {
            // No navigation properties are included, so units, associations and translations are
            // not loaded with these events.
            return (StoreContext as IEquipmentContext).EquipmentEvents
                .Where(x => x.State.Id == stateId)
                .Select(equipmentEventSelected => equipmentEventSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find EquipmentEvent in DefinitionSetVersionId in repository
        /// </summary>
        /// <param name="specification">Defines Equipment Event ad initalized DefinitionSetVersionId</param>
        /// <returns>Returns collection of EquipmentEvent found, empty in other cases</returns>
        public IEnumerable<EquipmentEvent> FindEquipmentEventInDefinitionSetVersion(EquipmentEventByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // Same filter as FindEquipmentEventsInDefinitionSetVersion but with no includes, so
            // only the event rows themselves are loaded.
            return (StoreContext as IEquipmentContext).EquipmentEvents
                .Where(specification.SatisfiedBy())
                .Select(equipmentEventSelected => equipmentEventSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Get state from Equipment Database
        /// </summary>
        /// <param name="stateId">Defines stateId to get</param>
        public State AddStateToRepository(int stateId)
        {
            // Despite the name, nothing is added. This reads a state and returns null when no
            // state has that id.
            return (StoreContext as IEquipmentContext).States.Where(x => x.Id == stateId)
                .Select(state => state).FirstOrDefault();
        }
        /// <summary>
        /// Get definitionSetVersion from Equipment Database
        /// </summary>
        /// <param name="definitionSetVersionId">Defines definitionSetVersionId to get</param>
        public DefinitionSetVersion AddDefinitionSetVersion(int definitionSetVersionId)
        {
            // Read only, like AddStateToRepository. Returns null when the id is not found.
            return (StoreContext as IEquipmentContext).DefinitionSetVersions.Where(x => x.Id == definitionSetVersionId)
                .Select(definitionSetVersionSelected => definitionSetVersionSelected).FirstOrDefault();
        }
    }
}
