/*
 * Reads every production equipment group from the equipment context with no filter and no related
 * data eagerly loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class ProductionEquipmentGroupRepository : GenericRepository<ProductionEquipmentGroup>, IProductionEquipmentGroupRepository
    {
        public ProductionEquipmentGroupRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region Declaracion de metodos de busqueda
      
        public IEnumerable<ProductionEquipmentGroup> FindProductionEquipmentGroups()
        {
            // The identity Select returns each group unchanged; AsEnumerable leaves the query
            // unrun until enumeration, so the result reflects the store at that time and needs the
            // context usable then.
            var productionEquipmentGroups = (StoreContext as IEquipmentContext).ProductionEquipmentGroups.Select(productionEquipmentGroupSelected => productionEquipmentGroupSelected);
            return productionEquipmentGroups.AsEnumerable();
        }
        #endregion
    }
}
