using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a production equipmente alias by id
    /// </summary>
    public class SiComProductionEquipmentAliasByIdSpecification : Specification<SiComProductionEquipmentAlias>
    {
        #region Attributes

        /// <summary>
        /// Integer key of the alias; nothing checks it, and an unknown id gives an empty sequence.
        /// </summary>
        private int _ProductionEquipmentAliasId;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of production equipmente alias
        /// </summary>
        /// <param name="id"></param>
        public SiComProductionEquipmentAliasByIdSpecification(int id)
        {
            this._ProductionEquipmentAliasId = id;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComProductionEquipmentAlias, bool>> SatisfiedBy()
        {
           // Only the Id is compared, so this spec cannot narrow by name or equipment.
           return c => c.Id == this._ProductionEquipmentAliasId;
        }
        #endregion 
    }
}
