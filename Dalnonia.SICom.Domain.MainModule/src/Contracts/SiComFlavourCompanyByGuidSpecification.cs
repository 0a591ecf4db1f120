using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a flavour Company by Guid
    /// </summary>
    public class SiComFlavourCompanyByGuidSpecification : Specification<SiComFlavourCompany>
    {
        #region Attributes

        /// <summary>
        /// Matched against the entity's Flavour property, not its Id, so this finds the company by
        /// its Flavour Guid; an empty Guid matches only rows whose Flavour is empty.
        /// </summary>
        private Guid _FlavourCompanyGuid;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of flavour Company by Guid
        /// </summary>
        /// <param name="flavour"></param>
        public SiComFlavourCompanyByGuidSpecification(Guid flavour)
        {
            this._FlavourCompanyGuid = flavour;
        }

        #endregion

        #region Methods

        public override  Expression<Func<SiComFlavourCompany, bool>> SatisfiedBy()
        {

           // The lambda reads the field through this, so the expression tree captures the
           // specification instance and the value is taken when the query runs.
           return c => c.Flavour == this._FlavourCompanyGuid;
        }
        #endregion 
    }
}
