/*
 * Builds a predicate over production equipment that is satisfied when the entity's Name equals the
 * name passed to the constructor. The equipment repository's FindProductionEquipmentByName takes
 * it as its argument.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a production equipment by name
    /// </summary>
    public class SiComProductionEquipmentByNameSpecification : Specification<SiComProductionEquipment>
    {
        #region Attributes

        /// <summary>
        /// Assigned once in the constructor and never changed, so the predicate stays fixed for the
        /// instance.
        /// </summary>
        private string _ProducitonEquipmentName;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of production equipment by name
        /// </summary>
        /// <param name="productionEquipmentName"></param>
        public SiComProductionEquipmentByNameSpecification(string productionEquipmentName)
        {
            this._ProducitonEquipmentName = productionEquipmentName;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComProductionEquipment, bool>> SatisfiedBy()
        {

           // Keeps every entity whose Name is equal, so equipments that share a name all match and
           // the repository returns them as a sequence.
           return c => c.Name == this._ProducitonEquipmentName;
        }
        #endregion 
    }
}
