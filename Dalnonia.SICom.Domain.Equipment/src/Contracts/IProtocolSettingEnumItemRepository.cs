/*
 * Declares ProtocolSettingEnumItem queries on the generic IRepository. Both take specification
 * objects, one keyed by item id and one by parent ProtocolSettingEnum id, and both return
 * sequences.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProtocolSettingEnumItemRepository : IRepository<ProtocolSettingEnumItem>{

        IEnumerable<ProtocolSettingEnumItem> FindProtocolSettingEnumItemById(ProtocolSettingEnumItemByIdSpecification specification);
        IEnumerable<ProtocolSettingEnumItem> FindProtocolSettingEnumItemsByProtocolSettingEnumId(ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification specification);
    }
}
