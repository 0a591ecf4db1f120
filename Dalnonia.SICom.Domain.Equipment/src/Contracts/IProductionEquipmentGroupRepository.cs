/*
 * Extends the generic IRepository for ProductionEquipmentGroup with one call that returns the
 * groups as a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IProductionEquipmentGroupRepository: IRepository<ProductionEquipmentGroup>
    {
        IEnumerable<ProductionEquipmentGroup> FindProductionEquipmentGroups();
    }
}
