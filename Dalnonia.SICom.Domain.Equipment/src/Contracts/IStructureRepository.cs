/*
 * Declares Structure queries on the generic IRepository by FirmwareSetVersion id, id or
 * ProductionEquipmentVersion id. Four further calls return related entities for an id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IStructureRepository : IRepository<Structure>
    {
        /// <summary>
        /// Returns a single Structure rather than a sequence, as FindStructureById also does.
        /// </summary>
        Structure FindStructureByFirmwareSetVersionId(int firmwareSetVersionId);
        Structure FindStructureById(int id);

        /// <summary>
        /// Returns a concrete List, unlike most repository lookups in these contracts, which return
        /// IEnumerable.
        /// </summary>
        List<Structure> FindStructuresByProductionEquipmentVersionId(int productionEquipmentVersionId);
        List<Structure> FindStructuresWithFeatureValuesByProductionEquipmentVersionId(int productionEquipmentVersionId);
        ProductionEquipmentVersion AddProductionEquipmentVersionToRepository(int productionEquipmentVersionId);
        DefinitionSetVersion AddDefinitionSetVersionToRespository(int definitionSetVersionToRepositoryId);
        FirmwareSetVersion AddFirmwareSetVersionToRepository(int firmwareSetVersionId);
        ModbusMapVersion AddModbusMapVersionToRepository(int modbusMapVersionId);
    }
}
