/*
 * Declares reads of StateConfigurationGroup entities by id or by production equipment version id,
 * plus update and delete of one group, both writes returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface IStateConfigurationGroupService
	{
		StateConfigurationGroup FindStateConfigurationGroupById(int id);
		List<StateConfigurationGroup> FindStateConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId);
		
		string UpdateStateConfigurationGroup(StateConfigurationGroup stateGroup);
		string DeleteStateConfigurationGroup(StateConfigurationGroup stateGroup);
	}
}
