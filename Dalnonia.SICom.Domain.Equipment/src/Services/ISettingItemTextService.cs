/*
 * Declares reads of SettingItemText entities by id or as a list by setting item id, plus update
 * and delete, each returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingItemTextService
	{
		SettingItemText FindSettingItemTextById(int id);
		List<SettingItemText> FindSettingItemTextBySettingItemId(int settingItemId);
		string UpdateSettingItemText(SettingItemText settingItemText);
		string DeleteSettingItemText(SettingItemText settingItemText);
	}
}
