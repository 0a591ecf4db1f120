/*
 * Declares State queries on the generic IRepository, filtering by DefinitionSetVersion id, id,
 * criterion or command name. Three further calls return related StateGroup,
 * StateConfigurationGroup and DefinitionSetVersion entities for an id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IStateRepository:IRepository<State>
    {
        IEnumerable<State> FindStateInDefinitionSetVersion(StateByDefinitionSetVersionIdSpecification specification);
        IEnumerable<State> FindStateById(StateByIdSpecification specification);
        /// <summary>
        /// Takes the same specification type as FindStateById; the two differ only by name.
        /// </summary>
        IEnumerable<State> FindStateByIdWithEvents(StateByIdSpecification specification);
        IEnumerable<State> FindStateByCriterion(StateByCriterionSpecification specification);
        IEnumerable<State> FindStatesByDefinitionSetVersionId(int definitionSetVersionId);
        IEnumerable<State> FindStatesByCommandName(string commandName);

        StateGroup AddStateGroupToRepository(int stateGroupId);
        StateConfigurationGroup AddStateConfigurationGroupToRepository(int stateConfigurationGroupId);
        DefinitionSetVersion AddDefinitionSetVersion(int definitionSetVersionId);
    }
}
