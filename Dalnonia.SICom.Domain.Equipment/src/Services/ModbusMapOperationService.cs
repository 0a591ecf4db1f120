using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Map Operation Service
    /// </summary>
    public class ModbusMapOperationService : IModbusMapOperationService, IDisposable
    {
        #region atributos
        /// <summary>
        /// Never null after construction. Its StoreContext is the unit of work committed here and
        /// released by Dispose.
        /// </summary>
        IModbusMapOperationRepository _MapOperationRepository;
        #endregion

        #region constructores
        /// <summary>
        /// Map Operation Service Constructor
        /// </summary>
        /// <param name="mapOperationRepository">Map Operation</param>
        public ModbusMapOperationService(IModbusMapOperationRepository mapOperationRepository)
        {
            if (mapOperationRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _MapOperationRepository = mapOperationRepository;
        }
        #endregion

        #region methods
        /// <summary>
        /// Metodo que busca un mapa de operación por su nombre
        /// </summary>
        /// <param name="name">Map name</param>
        public ModbusMapOperation FindModbusMapOperationByName(String name)
        {
            ModbusMapOperationByNameSpecification specification = new ModbusMapOperationByNameSpecification(name);

            // ToList runs the whole name query before FirstOrDefault. The result is null when no
            // name matches, and the first in repository order when several share it.
            return _MapOperationRepository.FindMapsByName(specification).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Metodo que busca un mapa de operación por su id
        /// </summary>
        /// <param name="id">Map id</param>
        public ModbusMapOperation FindModbusMapOperationById(Int32 id)
        {
            ModbusMapOperationByIdSpecification specification = new ModbusMapOperationByIdSpecification(id);

            // Returns the repository's result for the id specification as it is.
            return _MapOperationRepository.FindModbusMapOperationById(specification);
        }

        /// <summary>
        /// Metodo que retorna la lista de los mapas de operación existentes
        /// </summary>
        public List<ModbusMapOperation> FindModbusMapOperations()
        {
            // Materialised here. An empty store gives an empty list.
            return _MapOperationRepository.FindModbusMapOperations().ToList();
        }

        /// <summary>
        /// Metodo que Actualiza una entida de modbus map Operation
        /// </summary>
        /// <param name="modbusMapOperation">Modbus map operation</param>
        public String UpdateModbusMapOperation(ModbusMapOperation modbusMapOperation)
        {
            // Returns null on success, "No Encontrado." when the Id is not stored, and otherwise
            // the exception message. A null argument fails inside the try and also comes back as a
            // message.
            try
            {
                var _UnitOfWork = this._MapOperationRepository.StoreContext;
                var _ModbusMapOperation = _MapOperationRepository.FindModbusMapOperationById(new ModbusMapOperationByIdSpecification(modbusMapOperation.Id));
                
                if (_ModbusMapOperation != null)
                {
                    // Name, Description, Operation and Read are copied onto the stored entity.
                    // Other values on the argument are ignored.
                    _ModbusMapOperation.Name = modbusMapOperation.Name;
                    _ModbusMapOperation.Description = modbusMapOperation.Description;
                    _ModbusMapOperation.Operation = modbusMapOperation.Operation;
                    _ModbusMapOperation.Read = modbusMapOperation.Read;
                    _MapOperationRepository.Modify(_ModbusMapOperation);
                    _UnitOfWork.Commit(Core.CommitOption.LocalOverwite);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch(Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// Metodo que elimina la entidad modbus map operation por su id
        /// </summary>
        /// <param name="modbusMapOperation">Modbus map operation</param>
        public String DeleteModbusMapOperation(ModbusMapOperation modbusMapOperation)
        {
            try
            {
                var _UnitOfWork = this._MapOperationRepository.StoreContext;
                // An operation that is already gone gives the not-found message instead of an
                // error.
                var _ModbusMapOperation = _MapOperationRepository.FindModbusMapOperationById(new ModbusMapOperationByIdSpecification(modbusMapOperation.Id));

                if (_ModbusMapOperation != null)
                {
                    _MapOperationRepository.Remove(_ModbusMapOperation);
                    _UnitOfWork.Commit(Core.CommitOption.LocalOverwite);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch(Exception exception)
            {
                return exception.Message;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Implementation of IDispose Pattern
        /// </summary>
        public void Dispose()
        {
            try
            {
                // SuppressFinalize follows Dispose(true) so the finalizer does not run the release
                // again.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ModbusMapOperationService()
        {
            Dispose(false);
        }

        /// <summary>
        /// When overridden in a derived class, releases all the unmanaged resources used by the object, and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Releases managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only an explicit Dispose releases the store context. The finalizer path skips
                // it.
                if (disposing)
                    if (_MapOperationRepository != null)
                        if (_MapOperationRepository.StoreContext != null)
                            this._MapOperationRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
