using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a production equipmente by id
    /// </summary>
    public class SiComProductionEquipmentByIdSpecification : Specification<SiComProductionEquipment>
    {
        #region Attributes

        /// <summary>
        /// Integer key of the production equipment, compared against the entity Id.
        /// </summary>
        private int _ProducitonEquipmentId;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of production equipment by id
        /// </summary>
        /// <param name="id"></param>
        public SiComProductionEquipmentByIdSpecification(int id)
        {
            this._ProducitonEquipmentId = id;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComProductionEquipment, bool>> SatisfiedBy()
        {

           // Key equality only; callers expecting one equipment should take the first match of the
           // resulting sequence.
           return c => c.Id == this._ProducitonEquipmentId;
        }
        #endregion 
    }
}
