/*
 * Declares the FirmwareSet repository contract, with a parameterless listing and a single lookup
 * by id specification.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFirmwareSetRepository : IRepository<Equipment.Entities.FirmwareSet>
    {
        IEnumerable<FirmwareSet> FindFirmwareSets();
        FirmwareSet FindFirmwareSetById(FirmwareSetByIdSpecification specification);
    }
}
