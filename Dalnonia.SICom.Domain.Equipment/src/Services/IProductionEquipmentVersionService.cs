/*
 * Declares the operations on ProductionEquipmentVersion entities: a lookup by id, lookups by
 * structure id or by equipment id, the full list, and update and delete methods returning a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IProductionEquipmentVersionService
    {
        ProductionEquipmentVersion FindProductionEquipmentVersionById(int id);
        /// <summary>
        /// Returns one version for a structure id, while the equipment id lookup below returns a
        /// list.
        /// </summary>
        ProductionEquipmentVersion FindProductionEquipmentVersionByStructureId(int structureId);
        List<ProductionEquipmentVersion> FindProductionEquipmentVersionByEquipmentId(int equipmentId);
        List<ProductionEquipmentVersion> FindProductionEquipmentVersion();
        string UpdateProductionEquipmentVersion(ProductionEquipmentVersion productionEquipmentVersion);
        string DeleteProductionEquipmentVersion(ProductionEquipmentVersion productionEquipmentVersion);

    }
}
