/*
 * Reads SiComLanguage rows from the main-module context, either all of them or those matching an
 * id specification. Both methods build a query over the context's SiComLanguages set, pass each
 * row through unchanged and hand it back as IEnumerable, so nothing is read until the caller
 * enumerates it.
 */
using System.Linq;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Contracts;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Infrastructure.Data.MainModule.Context;

namespace Dalnonia.SICom.Infrastructure.Data.MainModule.Repositories
{
    /// <summary>
    /// Classe que implementa os contratos do repositorios de SiComLanguages.
    /// </summary>
    public class SiComLanguageRepository : GenericRepository<SiComLanguage>, ISiComLanguageRepository
    {
        public SiComLanguageRepository(IMainModuleContext context) : base(context)
        {

        }

        /// <summary>
        /// Retorna todos os idiomas.
        /// </summary>        
        /// <returns>IEnumerable<SiComLanguage></returns>
        public IEnumerable<SiComLanguage> FindLanguages()
        {
            // The identity Select changes nothing; if StoreContext is not an IMainModuleContext
            // the as-cast yields null and this line throws NullReferenceException.
            return (StoreContext as IMainModuleContext).SiComLanguages
                                                      .Select<SiComLanguage, SiComLanguage>(languageSelected => languageSelected)
                                                      .AsEnumerable();
        }

        /// <summary>
        /// Retorna o idioma pelo id.
        /// </summary>        
        /// <returns>IEnumerable<SiComLanguage></returns>
        public IEnumerable<SiComLanguage> FindLanguageById(SiComLanguageByIdSpecification specification)
        {
            // A null specification is not checked here and throws NullReferenceException when
            // SatisfiedBy is called; an unmatched id gives an empty sequence.
            return (StoreContext as IMainModuleContext).SiComLanguages
                                                      .Where(specification.SatisfiedBy())
                                                      .Select<SiComLanguage, SiComLanguage>(languageSelected => languageSelected).AsEnumerable();
        }
    }
}
