/*
 * Declares the operations on ProtocolSettingEnum entities: a lookup by id, the full list with or
 * without its items, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IProtocolSettingEnumService
    {
        ProtocolSettingEnum FindProtocolSettingEnumById(int id);
        List<ProtocolSettingEnum> FindProtocolSettingEnums();
        List<ProtocolSettingEnum> FindProtocolSettingEnumsWithItems();
        string UpdateProtocolSettingEnum(ProtocolSettingEnum protocolSetting);
        string DeleteProtocolSettingEnum(ProtocolSettingEnum protocolSetting);
    }
}
