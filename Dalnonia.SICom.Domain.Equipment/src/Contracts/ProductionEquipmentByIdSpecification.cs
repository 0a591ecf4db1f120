/*
 * Wraps one production equipment Id in a reusable filter; SatisfiedBy turns it into an equality
 * expression that callers pass to a query or compile.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class ProductionEquipmentByIdSpecification : Specification<ProductionEquipment>
    {

        /// <summary>
        /// Assigned only in the constructor, so the filter value stays fixed for the lifetime of
        /// the object.
        /// </summary>
        int _ProducitonEquipmentId;
        
        #region CONSTRUCTOR

        public ProductionEquipmentByIdSpecification(Int32 id)
        {
            _ProducitonEquipmentId = id;          
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ProductionEquipment, bool>> SatisfiedBy()
        {
            return c => c.Id == _ProducitonEquipmentId;            
        }

        #endregion
    }
}
