/*
 * Declares ProtocolSettingEnum queries on the generic IRepository: by id specification, the full
 * listing, and a WithItems variant of that listing.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProtocolSettingEnumRepository : IRepository<ProtocolSettingEnum>{

        IEnumerable<ProtocolSettingEnum> FindProtocolSettingEnumById(ProtocolSettingEnumByIdSpecification specification);
        IEnumerable<ProtocolSettingEnum> FindProtocolSettingEnums();
        IEnumerable<ProtocolSettingEnum> FindProtocolSettingEnumsWithItems();
    }
}
