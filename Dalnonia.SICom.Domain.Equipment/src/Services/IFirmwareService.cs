/*
 * Declares the operations on Firmware entities: the full list, a list by firmware version set id,
 * a lookup by id, and update and delete returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFirmwareService
    {
        List<Firmware> FindFirmwaresByFirmwareVersionSetId(int id);
        Firmware FindFirmwareById(int id);
        List<Firmware> FindFirmwares();
        string UpdateFirmware(Firmware firmware);
        string DeleteFirmware(Firmware firmware);
        
    }
}
