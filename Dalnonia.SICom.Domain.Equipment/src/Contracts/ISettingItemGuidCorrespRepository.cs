/*
 * Declares SettingItemGuidCorresp queries on the generic IRepository: all records, by id, or by
 * guid. The last two take specification objects, and each result is a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemGuidCorrespRepository : IRepository<SettingItemGuidCorresp>
    {
        IEnumerable<SettingItemGuidCorresp> FindSettingItemGuidCorresps();
        IEnumerable<SettingItemGuidCorresp> FindSettingItemGuidCorrespById(SettingItemGuidCorrespByIdSpecification specification);
        IEnumerable<SettingItemGuidCorresp> FindSettingItemGuidCorrespByGuid(SettingItemGuidCorrespByGuidSpecification specification);
    }
}
