/*
 * Declares reads of Setting entities, singly by id through two separate members or as lists keyed
 * by a definition set version id, plus update and delete.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingService
	{
		List<Setting> FindSettingsByDefintionVersionSetId(int id);
		Setting FindSettingById(int id);
		Setting FindSettingByIdWhithChild(int id);
        List<Setting> FindSettingsByDefinitionSetVersionId(int definitionSetVersionId);
		string UpdateSetting( Setting setting);
		string DeleteSetting(Setting setting);
	}
}
