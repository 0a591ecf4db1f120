/*
 * Declares reads of SettingEnumItem entities, either all at once, by enum set id, by enum id or
 * singly by id, plus update and delete of one item, each write returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ISettingEnumItemService
    {
        List<SettingEnumItem> FindSettingEnumItems();
        List <SettingEnumItem> FindSettingEnumItemsBySettingEnumSetId(int id);
        List<SettingEnumItem> FindSettingEnumItemsBySettingEnumId(int settingEnumId);
        SettingEnumItem FindSettingEnumItemById(int id);

        string UpdateSettingEnumItem(SettingEnumItem settingEnumItem);
        string DeleteSettingEnumItem(SettingEnumItem settingEnumItem);
    }
}
