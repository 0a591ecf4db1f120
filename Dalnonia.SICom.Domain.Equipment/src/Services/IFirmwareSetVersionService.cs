/*
 * Declares the operations on FirmwareSetVersion entities: lookups by id or by firmware combination
 * id, lists per firmware set id or in full, and three methods that take an entity to change,
 * update or delete it.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFirmwareSetVersionService
    {
        FirmwareSetVersion FindFirmwareSetVersionById(int id);
        /// <summary>
        /// Returns nothing, whereas UpdateFirmwareSetVersion takes the same entity type and returns
        /// a string.
        /// </summary>
        void ChangeFirmwareSetVersion(FirmwareSetVersion firmwareSetVersion);
        FirmwareSetVersion FindFirmwareSetVersionByFirmwareCombinationId(int firmwareCombinationId);
        List<FirmwareSetVersion> FindFirmwareSetVersionsByFirmwareSetId(int firmwareSetId);
        List<FirmwareSetVersion> FindFirmwareSetVersions();
        string UpdateFirmwareSetVersion(FirmwareSetVersion firmwareSetVersion);
        string DeleteFirmwareSetVersion(FirmwareSetVersion firmwareSetVersion);

    }
}
