using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Repository contract for FirmwareSetVersion; the existing comment below treats it as the
    /// production equipment version.
    /// </summary>
    public interface IFirmwareSetVersionRepository : IRepository<FirmwareSetVersion>
    {
        /// <summary>
        /// Yields a sequence even though it filters by id, so callers must pick the entry and
        /// handle none.
        /// </summary>
        IEnumerable<FirmwareSetVersion> FindFirmwareSetVersion(FirmwareSetVersionByIdSpecification specification);

        /// <summary>
        /// Returns the Firmware Set Version (ProductionEquipmentVersion) that owns a FirmwareCombination determined by its id.
        /// </summary>
        /// <param name="firmwareCombinationId">Firmware Combination Id</param>
        /// <returns>Returns the Firmware Set Version (ProductionEquipmentVersion) that owns a FirmwareCombination determined by its id.</returns>
        FirmwareSetVersion FindFirmwareSetVersionByFirmwareCombinationId(int firmwareCombinationId);
        /// <summary>
        /// Returns a List of versions under one firmware set id.
        /// </summary>
        List<FirmwareSetVersion> FindFirmwareSetVersionsByFirmwareSetId(int firmwareSetId);
        /// <summary>
        /// Returns every FirmwareSetVersion, unfiltered, as a List.
        /// </summary>
        List<FirmwareSetVersion> FindFirmwareSetVersions();
    }
}
