/*
 * Declares the operations on ProductionEquipment entities: single lookups by id or by name, the
 * full list, and update and delete methods that take the entity and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IProductionEquipmentService
    {
        ProductionEquipment FindProductionEquipmentById(int id);
        ProductionEquipment FindProductionEquipmentByName(string name);
        List<ProductionEquipment> FindProductionEquipments();
        string UpdateProductionEquipment(ProductionEquipment productionEquipment);
        string DeleteProductionEquipment(ProductionEquipment productionEquipment);

    }
}
