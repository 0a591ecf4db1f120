using System;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Modbus map service
    /// </summary>
    public class ModbusMapService : IModbusMapService, IDisposable
    {
        /// <summary>
        /// The _ map repository
        /// </summary>
        private IModbusMapRepository _MapRepository = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusMapService" /> class.
        /// </summary>
        /// <param name="mapRepository">The map repository.</param>
        public ModbusMapService(IModbusMapRepository mapRepository)
        {
            // Every method uses the repository without a null check, so a missing one is rejected
            // here rather than at first use.
            if (mapRepository == null)
            {
                throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _MapRepository = mapRepository;
        }

        /// <summary>
        /// Finds the map by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The modbus map with the name supplied</returns>
        public ModbusMap FindMapByName(string name)
        {
            ModbusMapByNameSpecification spec = new ModbusMapByNameSpecification(name);
            // ToList materialises every map with this name before the first is taken; null when
            // none match.
            return _MapRepository.FindMapsByName(spec).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Finds the modbus map by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The modbus map with id</returns>
        public ModbusMap FindModbusMapById(int id)
        {
            ModbusMapByIdSpecification spec = new ModbusMapByIdSpecification(id);
            // The repository returns a single entity directly, with no FirstOrDefault here.
            return _MapRepository.FindModbusMapById(spec);
        }

        /// <summary>
        /// Finds the modbus maps.
        /// </summary>
        /// <returns>The list of modbus map</returns>
        public List<ModbusMap> FindModbusMaps()
        {
            // Returns every map the repository yields, with no filter.
            return _MapRepository.FindModbusMaps().ToList();
        }


        /// <summary>
        /// Updates the modbus map.
        /// </summary>
        /// <param name="modbusMap">The modbus map.</param>
        public string UpdateModbusMap(ModbusMap modbusMap)
        {
            try
            {
                IUnitOfWork unit = _MapRepository.StoreContext;
                // Only the Id of the argument selects the record. A null argument throws here and
                // comes back as the exception message.
                ModbusMap entity = _MapRepository.FindModbusMapById(new ModbusMapByIdSpecification(modbusMap.Id));
                if (entity != null)
                {
                    // Only Name and Description are copied; every other member of the stored map
                    // keeps its value.
                    entity.Name = modbusMap.Name;
                    entity.Description = modbusMap.Description;
                    _MapRepository.Modify(entity);
                    unit.Commit(CommitOption.SaveAll);
                    return null;
                }
                else
                {
                    // A missing record is reported with this fixed text, so callers must treat any
                    // non-null result as failure.
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // No exception leaves this method; callers get only the message text.
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes the modbus map.
        /// </summary>
        /// <param name="modbusMap">The modbus map.</param>
        public string DeleteModbusMap(ModbusMap modbusMap)
        {
            try
            {
                IUnitOfWork unit = _MapRepository.StoreContext;
                ModbusMap entity = _MapRepository.FindModbusMapById(new ModbusMapByIdSpecification(modbusMap.Id));
                if (entity != null)
                {
                    // The removal is saved only by the commit that follows, on the same unit of
                    // work as the lookup.
                    _MapRepository.Remove(entity);
                    unit.Commit(CommitOption.SaveAll);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ModbusMapService"/> class.
        /// </summary>
        ~ModbusMapService()
        {
            // With disposing false nothing is released, because the store context is disposed only
            // on the disposing path.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        /// unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only the repository's StoreContext is disposed, never the repository itself;
                // both null cases are skipped.
                if (disposing && (_MapRepository != null && _MapRepository.StoreContext != null))
                {
                    _MapRepository.StoreContext.Dispose();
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
