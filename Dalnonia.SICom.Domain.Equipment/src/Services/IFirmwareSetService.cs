/*
 * Declares the operations on FirmwareSet entities: the full list, a lookup by id, and update and
 * delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFirmwareSetService
    {
        FirmwareSet FindFirmwareSetById(int id);
        List<FirmwareSet> FindFirmwareSets();
        string UpdateFirmwareSet(FirmwareSet firmwareSet);
        string DeleteFirmwareSet(FirmwareSet firmwareSet);
        
    }
}
