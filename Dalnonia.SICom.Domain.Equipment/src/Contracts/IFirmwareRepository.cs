/*
 * Declares the Firmware repository contract, listing firmwares by firmware set version id or in
 * full, or returning one by id specification.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFirmwareRepository : IRepository<Equipment.Entities.Firmware>
    {
        IEnumerable<Firmware> FindFirmwaresInFirmwareSetVersion(int firmwareSetVersionId);
        IEnumerable<Firmware> FindFirmwares();
        Firmware FindFirmwareById(FirmwareByIdSpecification specification);
    }
}
