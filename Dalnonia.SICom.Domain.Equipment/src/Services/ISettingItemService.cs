/*
 * Declares reads of SettingItem entities singly by id or by Guid, or as lists by setting id or by
 * definition version set id, plus update and delete of one item.
 */
using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingItemService
	{
		List<SettingItem> FindSettingItemsByDefintionVersionSetId(int id);
		SettingItem FindSettingItemByGuid(Guid guidValue);
        SettingItem FindSettingItemById(int id);
        List<SettingItem> FindSettingItemsBySettingId(int settingId);
        string UpdateSettingItem(SettingItem settingItem);
        string DeleteSettingItem(SettingItem settingItem);
	}
}
