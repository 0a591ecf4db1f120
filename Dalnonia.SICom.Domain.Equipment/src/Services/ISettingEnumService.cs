/*
 * Declares reads of SettingEnum entities by id, as a full list, or as a list paired with their
 * enum items, plus update and delete of one enum.
 */
using System.Collections.Generic;

using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ISettingEnumService
    {
        SettingEnum FindSettingEnumById(int id);
        List<SettingEnum> FindSettingEnums();
        List<SettingEnum> FindSettingEnumsWithEnumItems();

        string UpdateSettingEnum(SettingEnum settingEnum);
        string DeleteSettingEnum(SettingEnum settingEnum);
    }
}
