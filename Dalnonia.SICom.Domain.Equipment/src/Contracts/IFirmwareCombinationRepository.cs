/*
 * Declares the FirmwareCombination repository contract, with a listing scoped to a firmware set
 * version given as a bare int, a full listing, and a single lookup by id.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFirmwareCombinationRepository : IRepository<FirmwareCombination>
    {
        IEnumerable<FirmwareCombination> FindFirmwareCombinationsInFirmwareSetVersion(int firmwareSetVersion);
        IEnumerable<FirmwareCombination> FindFirmwareCombinations();
        FirmwareCombination FindFirmwareCombinationById(FirmwareCombinationByIdSpecification specification);
    }
}
