/*
 * Declares ProductionEquipment lookups on the generic IRepository: by name or by id through
 * specification objects, or all records.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProductionEquipmentRepository : IRepository<ProductionEquipment>
    {
        IEnumerable<ProductionEquipment> FindProductionEquipmentByName(ProductionEquipmentByNameSpecification specification);
        /// <summary>
        /// Returns a sequence even for an id lookup, so callers must handle zero or more results.
        /// </summary>
        IEnumerable<ProductionEquipment> FindProductionEquipmentById(ProductionEquipmentByIdSpecification specification);
        IEnumerable<ProductionEquipment> FindProductionEquipments();
    }
}
