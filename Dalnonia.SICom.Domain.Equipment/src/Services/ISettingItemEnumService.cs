/*
 * Declares reads of SettingItemEnum entities by id, by setting item id or by definition set
 * version id, plus update and delete of one entry, each returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ISettingItemEnumService
    {
        SettingItemEnum FindSettingItemEnumById(int id);
        List<SettingItemEnum> FindSettingItemEnumBySettingItemId(int settingItemId);
        string UpdateSettingItemEnum(SettingItemEnum settingItemEnum);
        string DeleteSettingItemEnum(SettingItemEnum settingItemEnum);
        List<SettingItemEnum> FindSettingItemEnumByDefinitionSetVersionId(int definitionSetVersionId);
    }
}
