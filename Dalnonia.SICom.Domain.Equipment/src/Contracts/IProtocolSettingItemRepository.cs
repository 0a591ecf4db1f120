/*
 * Declares ProtocolSettingItem queries on the generic IRepository, by id or by parent
 * ProtocolSetting id through specification objects.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProtocolSettingItemRepository : IRepository<ProtocolSettingItem>{

        IEnumerable<ProtocolSettingItem> FindProtocolSettingItemById(ProtocolSettingItemByIdSpecification specification);
        IEnumerable<ProtocolSettingItem> FindProtocolSettingItemsByProtocolSettingId(ProtocolSettingItemByProtocolSettingIdSpecification specification);
        /// <summary>
        /// Takes a ProtocolSettingEnum id and returns that entity type, not a ProtocolSettingItem.
        /// </summary>
        ProtocolSettingEnum AddProtocolSettingEnumToRepository(int protocolSettingEnumId);
    }
}
