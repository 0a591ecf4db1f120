/*
 * Declares reads of StateItem entities by id, by state set id or by state id, plus update and
 * delete, each write returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface IStateItemService
	{
		List<StateItem> FindStatesItemsByStateSetId(int id);
        StateItem FindStateItemById(int id);
        List<StateItem> FindStatesItemsByStateId(int stateId);

        string UpdateStateItem(StateItem stateItem);
        string DeleteStateItem(StateItem stateItem);

	}
}
