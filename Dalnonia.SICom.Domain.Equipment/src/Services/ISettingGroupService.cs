/*
 * Declares lookup of SettingGroup entities by id or by production equipment version id, plus
 * update and delete of one group.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingGroupService
	{
		SettingGroup FindSettingGroupById(int id);
		List<SettingGroup> FindSettingGroupByProductionEquipmentVersion(int productionEquipmentVersionId);

		string UpdateSettingGroup(SettingGroup stateGroup);
		string DeleteSettingGroup(SettingGroup stateGroup);
	}
}
