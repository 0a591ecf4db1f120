/*
 * Reads SiComProductionEquipmentAlias rows from the main-module context: all of them, those
 * matching a name specification, or those matching an id specification. Each method shapes the
 * same query over the context's alias set, applies the specification's filter where one is given,
 * and returns the rows untouched as IEnumerable, leaving execution to the caller's enumeration.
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
    /// Classe que implementa os contratos do repositorios de SiComProductionEquipmentAlias.
    /// </summary>
    public class SiComProductionEquipmentAliasRepository : GenericRepository<SiComProductionEquipmentAlias>,
                                                           ISiComProductionEquipmentAliasRepository
    {
        /// <summary>
        /// Holds no state of its own; the queries reach the context through the inherited
        /// StoreContext.
        /// </summary>
        public SiComProductionEquipmentAliasRepository(IMainModuleContext context) : base(context)
        {

        }

        /// <summary>
        /// Returns every alias with no filter and no related data requested.
        /// </summary>
        public IEnumerable<SiComProductionEquipmentAlias> FindProductionEquipmentAliases()
        {
            return (StoreContext as IMainModuleContext).SiComProductionEquipmentAliases
                                                   .Select<SiComProductionEquipmentAlias, SiComProductionEquipmentAlias>
                                                           (aliasSelected => aliasSelected)
                                                   .AsEnumerable();
        }

        /// <summary>
        /// Returns every alias the name specification accepts, possibly none; with no match the
        /// sequence is empty, not null.
        /// </summary>
        public IEnumerable<SiComProductionEquipmentAlias> FindProductionEquipmentAliasExceptionByName(SiComProductionEquipmentAliasByNameSpecification specification)
        {
            // A null specification is rejected before any query is built.
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            return (StoreContext as IMainModuleContext).SiComProductionEquipmentAliases
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComProductionEquipmentAlias, SiComProductionEquipmentAlias>
                                                                    (aliasSelected => aliasSelected)
                                                       .AsEnumerable();
        }

        public IEnumerable<SiComProductionEquipmentAlias> FindProductionEquipmentAliasById(SiComProductionEquipmentAliasByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }

            // Even an id lookup yields a sequence; callers take the element they need from it, and
            // an unmatched id gives an empty sequence.
            return (StoreContext as IMainModuleContext).SiComProductionEquipmentAliases
                                                       .Where(specification.SatisfiedBy())
                                                       .Select<SiComProductionEquipmentAlias, SiComProductionEquipmentAlias>
                                                                    (aliasSelected => aliasSelected)
                                                       .AsEnumerable();
        }
    }
}
