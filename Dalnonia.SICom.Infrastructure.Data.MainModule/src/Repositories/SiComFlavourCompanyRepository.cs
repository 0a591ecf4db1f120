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
    /// Classe que implementa os contratos do repositorios de SiComFlavourCompanies.
    /// </summary>   
    public class SiComFlavourCompanyRepository : GenericRepository<SiComFlavourCompany>, ISiComFlavourCompanyRepository
    {
        /// <summary>
        /// Inicializa uma nova instancia da classe SiComFlavourCompanyRepository, 
        /// utilizando o contexto Main.Module especificado pelo seu tipo abstrato.
        /// </summary>        
        public SiComFlavourCompanyRepository(IMainModuleContext context) : base(context)
        {

        }

        /// <summary>
        /// Retorna todos os sabores da companhia.
        /// </summary> 
        /// <returns>IEnumerable<SiComFlavourCompany>.</returns>    
        public IEnumerable<SiComFlavourCompany> FindFlavours()
        {
            // The query is deferred. Nothing runs until the caller enumerates the result, and each
            // new enumeration queries the store again. The context must still be alive at that
            // point.
            return (StoreContext as IMainModuleContext).SiComFlavourCompanies
                                                      .Select<SiComFlavourCompany, SiComFlavourCompany>
                                                                (flavourSelected => flavourSelected).AsEnumerable();
        }

        /// <summary>
        /// Retorna o sabor da companhia pelo seu identificador.
        /// </summary> 
        /// <param name="specification">Especificação de sabor da companhia por identificador.</param>
        /// <returns>IEnumerable<SiComFlavourCompany>.</returns>
        public IEnumerable<SiComFlavourCompany> FindFlavourById(SiComFlavourCompanyByIdSpecification specification)
        {
            // The specification is checked before the query is built, so a null argument fails
            // here rather than later, when the caller enumerates.
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // The specification's expression goes into Where, so Entity Framework translates the
            // filter to SQL and only matching rows come back. An id that matches nothing yields an
            // empty sequence, not null.
            return (StoreContext as IMainModuleContext).SiComFlavourCompanies
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComFlavourCompany, SiComFlavourCompany>
                                                                    (flavourSelected => flavourSelected).AsEnumerable();
        }

        /// <summary>
        /// Retorna o sabor da companhia pelo seu Guid.
        /// </summary> 
        /// <param name="specification">Especificação do sabor da companhia pelo Guid.</param>
        /// <returns>IEnumerable<SiComFlavourCompany>.</returns>
        public IEnumerable<SiComFlavourCompany> FindFlavourByGuid(SiComFlavourCompanyByGuidSpecification specification)
        {
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // The result stays a sequence even for a Guid lookup. Callers pick the single item
            // themselves and must handle both an empty result and more than one match.
            return (StoreContext as IMainModuleContext).SiComFlavourCompanies
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComFlavourCompany, SiComFlavourCompany>
                                                                    (flavourSelected => flavourSelected).AsEnumerable();
        }
    }
}
