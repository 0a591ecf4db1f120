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
    /// Classe que implementa os contratos do repositorios de SiComProductionEquipments.
    /// </summary>
    public class SiComProductionEquipmentRepository : GenericRepository<SiComProductionEquipment>, ISiComProductionEquipmentRepository
    {
        /// <summary>
        /// Inicializa uma nova instancia da classe SiComProductionEquipmentRepository, 
        /// utilizando o contexto Main.Module especificado pelo seu tipo abstrato.
        /// </summary>        
        public SiComProductionEquipmentRepository(IMainModuleContext context) : base(context)
        {

        }

        /// <summary>
        /// Retorna todas os equipamentos de produção.
        /// </summary> 
        /// <returns>IEnumerable<SiComProductionEquipment></returns>
        public IEnumerable<SiComProductionEquipment> FindProductionEquipments()
        {
            // The translations of each equipment are loaded eagerly in the same query. Callers can
            // then read them after enumeration without a separate lazy load for each item.
            return (StoreContext as IMainModuleContext).SiComProductionEquipments
                                                   .Include<SiComProductionEquipment>(x => x.SiComTranslations)
                                                   .Select<SiComProductionEquipment, SiComProductionEquipment>
                                                           (productionEquipmentSelected => productionEquipmentSelected)
                                                   .AsEnumerable();
        }

        /// <summary>
        /// Retorna o(s) equipamento(s) de produção pelo seu nome.
        /// </summary> 
        /// <param name="specification">Especificação dos equipamentos de produção pelo nome.</param>
        /// <returns>IEnumerable<SiComProductionEquipment></returns>
        public IEnumerable<SiComProductionEquipment> FindProductionEquipmentByName(SiComProductionEquipmentByNameSpecification specification)
        {
            // The argument is rejected up front so a null specification never reaches the Where
            // below.
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // Unlike FindProductionEquipments, this query loads no translations. Callers reading
            // them depend on whatever loading the context provides.
            return (StoreContext as IMainModuleContext).SiComProductionEquipments
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComProductionEquipment, SiComProductionEquipment>
                                                                    (productionEquipmentSelected => productionEquipmentSelected)
                                                       .AsEnumerable();
        }

        /// <summary>
        /// Retorna o(s) equipamento(s) de produção pelo seu id.
        /// </summary> 
        /// <param name="specification">Especificação dos equipamentos de produção pelo id.</param>
        /// <returns>IEnumerable<SiComProductionEquipment></returns>
        public IEnumerable<SiComProductionEquipment> FindProductionEquipmentById(SiComProductionEquipmentByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // Lookups by id still return a sequence. An unknown id gives an empty sequence, so
            // callers must not assume exactly one item.
            return (StoreContext as IMainModuleContext).SiComProductionEquipments
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComProductionEquipment, SiComProductionEquipment>
                                                                    (productionEquipmentSelected => productionEquipmentSelected)
                                                       .AsEnumerable();
        }

        /// <summary>
        /// Retorna o nome do(s) equipamento(s) de produção.
        /// </summary> 
        /// <returns>List<string></returns>
        public List<string> FindProductionEquipmentsName()
        {
            // ToList runs the query at once and returns only the Name column. The list is detached
            // from the context, and an empty table gives an empty list, not null.
            return (StoreContext as IMainModuleContext).SiComProductionEquipments
                                                   .Include<SiComProductionEquipment>(x => x.SiComTranslations)
                                                   .Select<SiComProductionEquipment, string>
                                                           (productionEquipmentSelected => productionEquipmentSelected.Name).ToList();
        }
    }
}
