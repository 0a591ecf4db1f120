/*
 * Filters translations by comparing their Original text, not a Name property, with the string
 * supplied at construction. The translation repository's by-name query takes it.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a translation's by name
    /// </summary>
    public class SiComTranslationByNameSpecification : Specification<SiComTranslation>
    {
        #region Attributes

        private string _TranslationName;

        #endregion

        #region Constructor

        public SiComTranslationByNameSpecification(string translationName)
        {
            this._TranslationName = translationName;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComTranslation, bool>> SatisfiedBy()
        {

            // Matching on Original means several translations sharing one source text all satisfy
            // it, and the service's by-name lookup returns them as a list.
            return c => c.Original == this._TranslationName;
        }
        #endregion 
    }
}
