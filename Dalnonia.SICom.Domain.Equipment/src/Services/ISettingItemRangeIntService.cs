/*
 * Declares reads of SettingItemRangeInt entities by id or as a list by setting item id, plus
 * update and delete, each write returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingItemRangeIntService
	{
		SettingItemRangeInt FindSettingItemRangeIntById(int id);
		List<SettingItemRangeInt> FindSettingItemRangeIntBySettingItemId(int settingItemId);
		string UpdateSettingItemRangeInt(SettingItemRangeInt settingItemRangeInt);
		string DeleteSettingItemRangeInt(SettingItemRangeInt settingItemRangeInt);
	}
}
