using System;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Service for managing MAP.
    /// </summary>
    public class MapService
        : IMapService, IDisposable
    {
        /// <summary>
        /// An inatance of repository for managing database of <see cref="ModbusMap"/> entity.
        /// </summary>
        private IModbusMapRepository _MapRepository;

        /// <summary>
        /// Obtain a new instance of <see cref="MapService"/>.
        /// </summary>
        /// <param name="mapRepository">Repository of MAP.</param>
        public MapService(IModbusMapRepository mapRepository)
        {
            if (mapRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _MapRepository = mapRepository;
        }

        #region Implementation of IMapService

        /// <summary>
        /// Find MAP by name.
        /// </summary>
        /// <param name="name">Name of the MAP.</param>
        /// <returns>Instance of <see cref="ModbusMap"/> entity.</returns>                       
        public ModbusMap FindMapByName(string name)
        {
            var specification = new ModbusMapByNameSpecification(name);
            // ToList runs the whole query and loads every matching map before the first is taken.
            // FirstOrDefault returns null when no map has this name.
            return _MapRepository.FindMapsByName(specification).ToList().FirstOrDefault();
        }
        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Dispose this service.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Resources are already released, so the finalizer need not run.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Destroy instance of this service.
        /// </summary>
        ~MapService()
        {
            // Passing false keeps the finalizer from touching the store context.
            Dispose(false);
        }

        /// <summary>
        /// Dispose this service.
        /// </summary>
        /// <param name="disposing">Is disposing?</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // The store context is released only on an explicit Dispose; from the
                    // finalizer, managed objects may already be finalized. Both null checks let a
                    // repository without a context be disposed without error.
                    if (this._MapRepository != null && this._MapRepository.StoreContext != null)
                    {
                        this._MapRepository.StoreContext.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
