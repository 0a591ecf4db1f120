/*
 * Declares the operations on ProtocolSettingItem entities: a single lookup by id, a list for one
 * protocol setting id, and update and delete methods that take the item and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IProtocolSettingItemService
    {
        ProtocolSettingItem FindProtocolSettingItemById(int id);
        List<ProtocolSettingItem> FindProtocolSettingItemsByProtocolSettingId(int protocolSettingId);
        string UpdateProtocolSettingItem(ProtocolSettingItem protocolSettingItem);
        string DeleteProtocolSettingItem(ProtocolSettingItem protocolSettingItem);
    }
}
