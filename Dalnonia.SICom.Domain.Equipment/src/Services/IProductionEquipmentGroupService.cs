/*
 * Returns the full list of ProductionEquipmentGroup entities and declares nothing else.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IProductionEquipmentGroupService
    {
        List<ProductionEquipmentGroup> FindProductionEquipmentGroups();
    }
}
