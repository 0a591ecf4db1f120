/*
 * Declares reads of SettingItemEnumRule1 entities, either all, by definition set version id or
 * singly by id, plus update and delete.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ISettingItemEnumRule1Service
    {
        List<SettingItemEnumRule1> FindSettingItemEnumRule1ByDefinitionSetVersionId(int definitionSetVersionId);
        List<SettingItemEnumRule1> FindSettingItemEnumRule1s();
        SettingItemEnumRule1 FindSettingItemEnumRule1ById(int id);

        /// <summary>
        /// Update and delete each take a whole entity and return a string whose meaning the
        /// implementer defines.
        /// </summary>
        string UpdateSettingItemEnumRule1(SettingItemEnumRule1 settingItemEnumRule1);

        string DeleteSettingItemEnumRule1(SettingItemEnumRule1 settingItemEnumRule1);
    }
}
