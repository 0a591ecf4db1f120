/*
 * Read-only access to production equipment groups through an injected repository, returned as a
 * materialized list. Disposing the service disposes the repository's store context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class ProductionEquipmentGroupService : IProductionEquipmentGroupService, IDisposable
    {
        private IProductionEquipmentGroupRepository _ProducionEquipmentGroupRepository;

        public ProductionEquipmentGroupService(IProductionEquipmentGroupRepository productionEquipmentGroupRepository)
        {
            if (productionEquipmentGroupRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            _ProducionEquipmentGroupRepository = productionEquipmentGroupRepository;
        }


        /// <summary>
        /// ToList enumerates the repository result at once, so the caller holds a fixed list
        /// independent of later queries.
        /// </summary>
        public List<ProductionEquipmentGroup> FindProductionEquipmentGroups()
        {
            return _ProducionEquipmentGroupRepository.FindProductionEquipmentGroups().ToList();
        }


        #region IDispose Implementation

        /// <summary>
        /// A throw from Dispose(true) propagates and skips SuppressFinalize.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Suppress finalization.
                GC.SuppressFinalize(this);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary> 
        /// Finalizador
        /// </summary> 
        ~ProductionEquipmentGroupService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the explicit path with disposing true does anything: it disposes the repository's
        /// store context when both the repository and the context are non-null. The finalizer's
        /// false call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _ProducionEquipmentGroupRepository == null || _ProducionEquipmentGroupRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _ProducionEquipmentGroupRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion
    }
}
