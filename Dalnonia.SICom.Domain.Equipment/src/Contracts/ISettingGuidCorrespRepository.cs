/*
 * Declares SettingGuidCorresp queries on the generic IRepository: all records, by id, or by guid.
 * The last two take specification objects, and every call returns a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingGuidCorrespRepository : IRepository<SettingGuidCorresp>
    {
        IEnumerable<SettingGuidCorresp> FindSettingGuidCorresps();
        IEnumerable<SettingGuidCorresp> FindSettingGuidCorrespById(SettingGuidCorrespByIdSpecification specification);
        IEnumerable<SettingGuidCorresp> FindSettingGuidCorrespByGuid(SettingGuidCorrespByGuidSpecification specification);
    }
}
