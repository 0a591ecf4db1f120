/*
 * Declares Setting queries on the generic IRepository, by DefinitionSetVersion id or by id, plus a
 * WithChild variant of the id lookup. Two further calls return related DefinitionSetVersion and
 * SettingGroup entities for an id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingRepository:IRepository<Setting>
    {
        IEnumerable<Setting> FindSettingsInDefinitionSetVersion(SettingByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Setting> FindSettingById(SettingByIdSpecification specification);
        IEnumerable<Setting> FindSettingByIdWithChild(SettingByIdSpecification specification);
        /// <summary>
        /// Takes the DefinitionSetVersion id as a plain int rather than the specification used by
        /// FindSettingsInDefinitionSetVersion.
        /// </summary>
        IEnumerable<Setting> FindSettingsByDefinitionSetVersionId(int definitionSetVersionId);

        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
        SettingGroup AddSettingGroupToRepository(int settingGroupId);
    }
}
