/*
 * Declares reads of SettingItemRangeIp entities by id or as a list by setting item id, plus update
 * and delete, each write returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingItemRangeIpService
	{
		SettingItemRangeIp FindSettingItemRangeIpById(int id);
		List<SettingItemRangeIp> FindSettingItemRangeIpBySettingItemId(int settingItemId);
		string UpdateSettingItemRangeIp(SettingItemRangeIp settingItemRangeIp);
		string DeleteSettingItemRangeIp(SettingItemRangeIp settingItemRangeIp);
	}
}
