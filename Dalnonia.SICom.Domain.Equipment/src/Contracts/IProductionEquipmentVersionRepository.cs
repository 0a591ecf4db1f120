/*
 * Declares ProductionEquipmentVersion queries on the generic IRepository by equipment id, by id
 * specification, by structure id, or all, plus a call that returns a FeatureSetVersion for an id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProductionEquipmentVersionRepository : IRepository<ProductionEquipmentVersion>{        

        IEnumerable<ProductionEquipmentVersion> FindProductionEquipmentVersionByEquipmentId(int equipmentId);
        IEnumerable<ProductionEquipmentVersion> FindProductionEquipmentVersionById(ProductionEquipmentVersionByIdSpecification specification);
        /// <summary>
        /// Unlike the other lookups here, this returns a single entity rather than a sequence.
        /// </summary>
        ProductionEquipmentVersion FindProductionEquipmentVersionByStructureId(int structureId);
        IEnumerable<ProductionEquipmentVersion> FindProductionEquipmentVersion();

        FeatureSetVersion AddFeatureSetVersionToRepository(int featureSetVersionId);
    }
}
