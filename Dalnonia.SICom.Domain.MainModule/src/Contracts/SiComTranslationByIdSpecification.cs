/*
 * Selects translations whose Id equals the integer given to the constructor; the translation
 * repository's id lookup receives it as its specification.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a translation's by id
    /// </summary>
    public class SiComTranslationByIdSpecification : Specification<SiComTranslation>
    {
        #region Attributes

        private int _TranslationId;

        #endregion

        #region Constructor

        public SiComTranslationByIdSpecification(int id)
        {
            this._TranslationId = id;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComTranslation, bool>> SatisfiedBy()
        {

            // Any int is accepted; an id that no entity has simply matches nothing.
            return c => c.Id == this._TranslationId;
        }
        #endregion 
    }
}
