using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a Language by id
    /// </summary>
    public class SiComLanguageByIdSpecification : Specification<SiComLanguage>
    {
        #region Attributes

        /// <summary>
        /// Integer key of the language; no range check is made, so zero or negative ids simply
        /// match nothing unless such rows exist.
        /// </summary>
        private int _LanguageId;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of language by id
        /// </summary>
        /// <param name="id"></param>
        public SiComLanguageByIdSpecification(int id)
        {
            this._LanguageId = id;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComLanguage, bool>> SatisfiedBy()
        {
           // The returned expression is meant to be translated by a LINQ provider, so it must stay
           // a plain comparison.
           return c => c.Id == this._LanguageId;
        }
        #endregion 
    }
}
