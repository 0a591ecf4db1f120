/*
 * Declares the operations on FirmwareCombination entities: a list keyed by firmware version id, a
 * lookup by id, and update and delete methods that take the entity and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFirmwareCombinationService
    {
        List<FirmwareCombination> FindFirmwareCombinationsByFirmwareVersionId(int id);
        FirmwareCombination FindFirmwareCombinationById(int id);
        string UpdateFirmwareCombination(FirmwareCombination firmwareCombination);
        string DeleteFirmwareCombination(FirmwareCombination firmwareCombination);
        

    }
}
