/*
 * Declares ProtocolSetting queries on the generic IRepository, by id specification or by a plain
 * DefinitionSetVersion id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProtocolSettingRepository : IRepository<ProtocolSetting>{

        IEnumerable<ProtocolSetting> FindProtocolSettingById(ProtocolSettingByIdSpecification specification);
        IEnumerable<ProtocolSetting> FindProtocolSettingsByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Takes a DefinitionSetVersion id and returns a DefinitionSetVersion, not a
        /// ProtocolSetting.
        /// </summary>
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
    }
}
