using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a translation by production equipment id
    /// </summary>
    public class SiComTranslationByProductEquipmentIdSpecification : Specification<SiComTranslation>
    {
        #region Attributes

        /// <summary>
        /// Id of the production equipment the translations belong to, not a translation id.
        /// </summary>
        private int _ProductEquipmentId;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor translation by production equipment id
        /// </summary>
        /// <param name="productEquipmentId"></param>
        public SiComTranslationByProductEquipmentIdSpecification(int productEquipmentId)
        {
            this._ProductEquipmentId = productEquipmentId;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComTranslation, bool>> SatisfiedBy()
        {

           // Walks the SiComProductionEquipment navigation property, so translations with no
           // linked equipment never match and the provider must support the join.
           return c => c.SiComProductionEquipment.Id == this._ProductEquipmentId;
        }
        #endregion 
    }
}
