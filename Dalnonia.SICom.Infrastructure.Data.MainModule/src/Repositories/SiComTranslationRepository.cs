/*
 * Reads SiComTranslation rows from the main-module context: all of them, by name, by id, or by
 * production-equipment id. Each lookup takes a specification whose SatisfiedBy result is passed to
 * Where, then returns the matching rows unchanged as IEnumerable. Only the by-name lookup also
 * asks for each translation's SiComLanguague to be loaded and checks its specification for null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Contracts;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.MainModule.Context;

namespace Dalnonia.SICom.Infrastructure.Data.MainModule.Repositories
{
    /// <summary>
    /// Classe que implementa os contratos do repositorios de SiComTranslations.
    /// </summary>
    public class SiComTranslationRepository : GenericRepository<SiComTranslation>, ISiComTranslationRepository
    {
        /// <summary>
        /// Inicializa uma nova instancia da classe SiComTranslationRepository, 
        /// utilizando o contexto Main.Module especificado pelo seu tipo abstrato.
        /// </summary>  
        public SiComTranslationRepository(IMainModuleContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Retorna todos os Translations.
        /// </summary>        
        /// <returns>IEnumerable<SiComTranslation></returns>
        public IEnumerable<SiComTranslation> FindTranslations()
        {
            // Returns every translation with no filter; the identity Select and AsEnumerable only
            // retype the set, and related languages are not requested here.
            return (StoreContext as IMainModuleContext).SiComTranslations
                                                        .Select<SiComTranslation, SiComTranslation>(translationSelected => translationSelected)
                                                        .AsEnumerable();
        }

        /// <summary>
        /// Retorna a translação(s) pelo nome.
        /// </summary>
        /// <returns>IEnumerable<SiComTranslation></returns>
        public IEnumerable<SiComTranslation> FindTranslationsByName(SiComTranslationByNameSpecification specification)
        {
            if (specification == null)
            {
                // Throwing here names the parameter; without the check the failure would come
                // later from SatisfiedBy as a NullReferenceException.
                throw new System.ArgumentNullException("specification");
            }

            // Including SiComLanguague before Where makes each matched translation carry its
            // language, which FindTranslations does not request.
            return (StoreContext as IMainModuleContext).SiComTranslations
                                                       .Include<SiComTranslation>(x => x.SiComLanguague)
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComTranslation, SiComTranslation>
                                                                    (translationSelected => translationSelected).AsEnumerable();
        }

        /// <summary>
        /// Retorna a tradução pelo id.
        /// </summary>
        /// <returns>IEnumerable<SiComTranslation></returns>        
        public IEnumerable<SiComTranslation> FindTranslationById(SiComTranslationByIdSpecification specification)
        {
            // No null check runs here, so a null specification throws NullReferenceException at
            // SatisfiedBy; an unmatched id yields an empty sequence.
            return (StoreContext as IMainModuleContext).SiComTranslations.Where(specification.SatisfiedBy())
                                                        .Select<SiComTranslation, SiComTranslation>(translationSelected => translationSelected).AsEnumerable();
        }

        /// <summary>
        /// Retorna a(s) translações pelo identificador do equipamento de produção.
        /// </summary>
        /// <returns>IEnumerable<SiComTranslation></returns>
        public IEnumerable<SiComTranslation> FindTranslationsByProductEquipmentId(SiComTranslationByProductEquipmentIdSpecification specification)
        {
            // Like the id lookup, this returns every translation the equipment-id specification
            // accepts, without the language navigation, and a null specification fails with
            // NullReferenceException.
            return (StoreContext as IMainModuleContext).SiComTranslations.Where(specification.SatisfiedBy())
                                                       .Select<SiComTranslation, SiComTranslation>(translationSelected => translationSelected).AsEnumerable();
        }
    }
}
