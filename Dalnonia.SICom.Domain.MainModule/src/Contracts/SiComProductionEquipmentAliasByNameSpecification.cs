/*
 * Builds a filter that matches production equipment alias entities whose Name equals a given
 * string. It hands the filter out as an expression that the alias repository's by-name query takes
 * as its predicate.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a production equipmente alias by name
    /// </summary>
    public class SiComProductionEquipmentAliasByNameSpecification : Specification<SiComProductionEquipmentAlias>
    {
        #region Attributes

        /// <summary>
        /// Only the constructor sets this field, so one instance always filters on the same name.
        /// </summary>
        private string _ProducitonEquipmentName;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of production equipmente alias
        /// </summary>
        /// <param name="productionEquipmentName"></param>
        public SiComProductionEquipmentAliasByNameSpecification(string productionEquipmentName)
        {
            this._ProducitonEquipmentName = productionEquipmentName;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComProductionEquipmentAlias, bool>> SatisfiedBy()
        {
           // Returns an expression tree rather than a delegate, so a LINQ query provider can
           // translate the comparison instead of running it in memory.
           return c => c.Name == this._ProducitonEquipmentName;
        }
        #endregion 
    }
}
