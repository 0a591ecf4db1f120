using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a flavour Company by Id
    /// </summary>
    public class SiComFlavourCompanyByIdSpecification : Specification<SiComFlavourCompany>
    {
        #region Attributes

        /// <summary>
        /// Compared with the entity's integer Id; a value that matches no row yields an empty
        /// result rather than an error.
        /// </summary>
        private int _FlavourCompanyId;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of flavour Company by id
        /// </summary>
        /// <param name="id"></param>
        public SiComFlavourCompanyByIdSpecification(int id)
        {
            this._FlavourCompanyId = id;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComFlavourCompany, bool>> SatisfiedBy()
        {
           // Equality on the key, so a query built from this returns at most one company when Id
           // is unique.
           return c => c.Id == this._FlavourCompanyId;
        }
        #endregion 
    }
}
