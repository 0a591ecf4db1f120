/*
 * Declares reads of StateGroup entities as a full list, by id, filtered by production equipment
 * version id, or by command name, plus update and delete.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface IStateGroupService
	{
		List<StateGroup> FindStateGroup();
		StateGroup FindStateGroupById(int id);
		List<StateGroup> FindStateGroupFilter(int productionEquipmentVersionId);
        List<StateGroup> FindStateGroupsByCommandName(string commandName);

		string UpdateStateGroup(StateGroup stateGroup);
		string DeleteStateGroup(StateGroup stateGroup);
	}
}
