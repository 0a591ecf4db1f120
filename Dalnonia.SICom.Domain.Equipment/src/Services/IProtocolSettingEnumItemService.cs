/*
 * Declares the operations on ProtocolSettingEnumItem entities: a single lookup by id, a list of
 * the items for one protocol setting enum id, and update and delete methods that take the item and
 * return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IProtocolSettingEnumItemService
    {
        ProtocolSettingEnumItem FindProtocolSettingEnumItemById(int id);
        List<ProtocolSettingEnumItem> FindProtocolSettingEnumItemsByProtocolSettingEnumId(int protocolSettingEnumId);
       
        string UpdateProtocolSettingEnumItem(ProtocolSettingEnumItem protocolSettingItem);
        string DeleteProtocolSettingEnumItem(ProtocolSettingEnumItem protocolSettingItem);
    }
}
