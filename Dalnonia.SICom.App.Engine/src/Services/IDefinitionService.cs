/*
 * Declares queries for definition vectors and firmware counts by equipment name, plus adding a
 * firmware combination to a definition. GetFirmwaresAmount returns a count and also passes back a
 * FirmwareSetVersion through its out parameter.
 */
using System.Collections.Generic;

using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Hardware;

namespace Dalnonia.SICom.App.Engine.Services
{
    public interface IDefinitionService
    {
        List<DefinitionVector> FindDefinitionVectors(string equipmentName);        

        int GetFirmwaresAmount(string equipmentName, string version, out FirmwareSetVersion firmwareSetVersion);

        void AddFirmwareToDefinition(string equipmentName, int selectedFirwareSetVersionId, string firmwareFirst, string firmwareSecond, string firmwareThird);
    }
}
