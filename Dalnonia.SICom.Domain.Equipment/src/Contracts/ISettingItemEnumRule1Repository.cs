/*
 * Declares SettingItemEnumRule1 queries on the generic IRepository: by DefinitionSetVersion id or
 * by id through specification objects, or all records. Each returns a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ISettingItemEnumRule1Repository:IRepository<SettingItemEnumRule1>
    {
        IEnumerable<SettingItemEnumRule1> FindSettingItemEnumRule1ByDefinitionSetVersionId(SettingItemEnumRule1ByDefinitionSetVersionIdSpecification specification);
        IEnumerable<SettingItemEnumRule1> FindSettingItemEnumRule1ById(SettingItemEnumRule1ByIdSpecification specification);
        IEnumerable<SettingItemEnumRule1> FindSettingItemEnumRule1s();
    }
}
