/*
 * Declares reads of SettingItemRangeDecimal entities by id or as a list by setting item id, plus
 * update and delete, each write returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingItemRangeDecimalService
	{
		SettingItemRangeDecimal FindSettingItemRangeDecimalById(int id);
		List<SettingItemRangeDecimal> FindSettingItemRangeDecimalBySettingItemId(int settingItemId);
		string UpdateSettingItemRangeDecimal(SettingItemRangeDecimal settingItemRangeDecimal);
		string DeleteSettingItemRangeDecimal(SettingItemRangeDecimal settingItemRangeDecimal);
	}
}
