/*
 * Declares SettingEnumItem queries on the generic IRepository: by item id, and by parent
 * SettingEnum id, either through a specification or as a plain int.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingEnumItemRepository:IRepository<SettingEnumItem>
    {
        IEnumerable<SettingEnumItem> FindSettingEnumItemsInSettingEnum(SettingEnumItemBySettingEnumIdSpecification specification);
        IEnumerable<SettingEnumItem> FindSettingEnumItemById(SettingEnumItemByIdSpecification specification);
        /// <summary>
        /// Takes the SettingEnum id as a plain int instead of a specification object.
        /// </summary>
        IEnumerable<SettingEnumItem> FindSettingEnumItemsBySettingEnumId(int settingEnumId);
    }
}
