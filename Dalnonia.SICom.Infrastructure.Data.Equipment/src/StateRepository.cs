/*
 * Reads State rows and related lookups from the equipment context. The specification-based finders
 * differ mainly in which child graph they eager-load. One graph is the state's translations plus
 * its equipment events, with those events' translations and their unit and association
 * translations. The other is the state's items with their translations. The remaining methods
 * filter on a plain value or fetch a single related row by Id, returning null when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;


namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// State repository.
    /// </summary>
    public class StateRepository : GenericRepository<State>, IStateRepository
    {
        /// <summary>
        /// Initializes a new instance of the State repository class.
        /// </summary>
        /// <param name="context">Context/param>
        public StateRepository(IEquipmentContext context) : base(context) { }

        /// <summary>
        /// Loads the full event graph for states selected by the definition-set-version
        /// specification; it is used to gather everything tied to one version in a single query.
        /// </summary>
        public IEnumerable<State> FindStateInDefinitionSetVersion(StateByDefinitionSetVersionIdSpecification specification)
        {
            // Rejecting null here avoids a NullReferenceException from SatisfiedBy below.
            if (specification == null)
                throw new ArgumentNullException("specification");

            return StoreContext.As<IEquipmentContext>().States
                .Include(x => x.Translations)
                .Include("EquipmentEvents.Translations")
                .Include("EquipmentEvents.EquipmentEventUnit.Translations")
                .Include("EquipmentEvents.EquipmentEventAssociation.Translations")
                .Where(specification.SatisfiedBy()).Select(stateSelected => stateSelected).AsEnumerable();
        }

        /// <summary>
        /// Find State by Id
        /// </summary>
        public IEnumerable<State> FindStateById(StateByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Unlike the other finders, this one loads StateItems and their translations and
            // leaves the equipment events unloaded.
            return StoreContext.As<IEquipmentContext>().States.Include(x => x.Translations).Include(x=>x.StateItems).Include("StateItems.Translations").
                Where(specification.SatisfiedBy()).Select(stateSelected => stateSelected).AsEnumerable();

        }

        public IEnumerable<State> FindStateByIdWithEvents(StateByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Uses the same includes as FindStateInDefinitionSetVersion, but rows are chosen by an
            // Id specification.
            return StoreContext.As<IEquipmentContext>().States.Include(x => x.Translations)
                .Include("EquipmentEvents.Translations")
                .Include("EquipmentEvents.EquipmentEventUnit.Translations")
                .Include("EquipmentEvents.EquipmentEventAssociation.Translations")
                .Where(specification.SatisfiedBy()).Select(stateSelected => stateSelected).AsEnumerable();

        }

        public IEnumerable<State> FindStateByCriterion(StateByCriterionSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // The second Where is combined with the specification as a logical AND, so only states
            // whose IsEventId is true are returned. For example, a state matching the criterion
            // with IsEventId false is dropped.
            return StoreContext.As<IEquipmentContext>().States.Include(x => x.Translations)
                .Include("EquipmentEvents.Translations")
                .Include("EquipmentEvents.EquipmentEventUnit.Translations")
                .Include("EquipmentEvents.EquipmentEventAssociation.Translations")
                .Where(specification.SatisfiedBy()).Where(x => x.IsEventId)
                .Select(stateSelected => stateSelected).AsEnumerable();

        }

        //Buscar State por DefinitionSetVersionId
        public IEnumerable<State> FindStatesByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Filters by the related version's Id without a specification or any includes, so
            // navigation collections are not eager-loaded.
            return
                StoreContext.As<IEquipmentContext>().States.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                .Select(stateSelected => stateSelected).AsEnumerable();
        }

        //Buscar State por CommandName
        public IEnumerable<State> FindStatesByCommandName(string commandName)
        {
            // Uses exact equality on CommandName with no includes; more than one state may match.
            return
                StoreContext.As<IEquipmentContext>().States.Where(x => x.CommandName == commandName)
                .Select(stateSelected => stateSelected).AsEnumerable();
        }

        //Buscar StateGroup
         public StateGroup AddStateGroupToRepository(int stateGroupId)
        {
            // Returns the first StateGroup with the given Id, or null if there is none.
            return
                StoreContext.As<IEquipmentContext>().StateGroups.Where(x => x.Id == stateGroupId)
                                                                .Select(stateGroupSelected => stateGroupSelected).FirstOrDefault();
        }

        public StateConfigurationGroup AddStateConfigurationGroupToRepository(int stateConfigurationGroupId)
        {
            // The same single-row lookup for StateConfigurationGroup, returning null when the Id
            // is absent.
            return
                StoreContext.As<IEquipmentContext>().StateConfigurationGroups.Where(x => x.Id == stateConfigurationGroupId)
                                                                             .Select(stateConfigurationGroupSelected => stateConfigurationGroupSelected).FirstOrDefault();
        }

        public DefinitionSetVersion AddDefinitionSetVersion(int definitionSetVersionId)
        {
            // Looks up one DefinitionSetVersion by Id and returns null when none matches.
            return
                StoreContext.As<IEquipmentContext>().DefinitionSetVersions
                                                    .Where(x => x.Id == definitionSetVersionId)
                                                    .Select(definitionSetVersionSelected => definitionSetVersionSelected).FirstOrDefault();
        }
         
    }//End Class
}//End NameSpace
