/*
 * Declares reads of State entities by id, by an integer criterion, by definition set version id or
 * by command name, plus update and delete of one state.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface IStateService
	{
		List<State> FindStatesByDefintionVersionSetId(int id);
		State FindStateById(int id);
		State FindStateByIdWithEvents(int id);
        State FindStateByCriterion(int criterion);

        List<State> FindStatesByDefinitionSetVersionId(int definitionSetVersionId);
        List<State> FindStatesByCommandName(string commandName);

		string UpdateState(State state);
		string DeleteState(State state);
	}
}
