using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary> Map Function Service. </summary>
    public class ModbusMapFunctionService : IModbusMapFunctionService, IDisposable
    {
        #region atributos
        /// <summary>
        /// Never null after construction. Its StoreContext is the unit of work committed here and
        /// released by Dispose.
        /// </summary>
        IModbusMapFunctionRepository _MapFunctionRepository;
        #endregion

        #region constructores
        /// <summary> Map Function Service Constructor </summary>
        public ModbusMapFunctionService(IModbusMapFunctionRepository mapFunctionRepository)
        {
            if (mapFunctionRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _MapFunctionRepository = mapFunctionRepository;
        }
        #endregion

        #region methods
        /// <summary> Metodo que busca una función de mapa por su nombre. </summary>
        public ModbusMapFunction FindModbusMapFunctionByName(String name)
        {
            ModbusMapFunctionByNameSpecification specification = new ModbusMapFunctionByNameSpecification(name);

            // ToList runs the whole name query before FirstOrDefault. The result is null when no
            // name matches, and the first in repository order when several share it.
            return _MapFunctionRepository.FindMapsByName(specification).ToList().FirstOrDefault();
        }

        /// <summary> Metodo que busca una función de mapa por su id. </summary>
        public ModbusMapFunction FindModbusMapFunctionById(Int32 id)
        {
            ModbusMapFunctionByIdSpecification specification = new ModbusMapFunctionByIdSpecification(id);

            // Returns the repository's result for the id specification as it is.
            return _MapFunctionRepository.FindModbusMapFunctionById(specification);
        }

        /// <summary> Metodo que retorna la lista de las funciones de mapa existentes. </summary>
        public List<ModbusMapFunction> FindModbusMapFunctions()
        {
            // Materialised here. An empty store gives an empty list.
            return _MapFunctionRepository.FindModbusMapFunctions().ToList();
        }

        /// <summary> Metodo que Actualiza una entida de modbus map function </summary>
        public String UpdateModbusMapFunction(ModbusMapFunction modbusMapFunction)
        {
            // Returns null on success, "No Encontrado." when the Id is not stored, and otherwise
            // the exception message. Exceptions, including the one from a null argument, never
            // reach the caller.
            try
            {
                var _UnitOfWork = this._MapFunctionRepository.StoreContext;
                var _ModbusMapFunction = _MapFunctionRepository.FindModbusMapFunctionById(new ModbusMapFunctionByIdSpecification(modbusMapFunction.Id));
                
                if (_ModbusMapFunction != null)
                {
                    // Only Name and Description are copied onto the stored entity. Other values on
                    // the argument are ignored.
                    _ModbusMapFunction.Name = modbusMapFunction.Name;
                    _ModbusMapFunction.Description = modbusMapFunction.Description;
                    _MapFunctionRepository.Modify(_ModbusMapFunction);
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

        /// <summary>  Metodo que elimina la entidad modbus map function por su id. </summary>
        public String DeleteModbusMapFunction(ModbusMapFunction modbusMapFunction)
        {
            try
            {
                var _UnitOfWork = this._MapFunctionRepository.StoreContext;
                // A function that is already gone gives the not-found message instead of an error.
                var _ModbusMapFunction = _MapFunctionRepository.FindModbusMapFunctionById(new ModbusMapFunctionByIdSpecification(modbusMapFunction.Id));

                if (_ModbusMapFunction != null)
                {
                    _MapFunctionRepository.Remove(_ModbusMapFunction);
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
        ~ModbusMapFunctionService()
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
                // The store context is disposed only on an explicit Dispose, never from the
                // finalizer.
                if (disposing)
                    if (_MapFunctionRepository != null)
                        if (_MapFunctionRepository.StoreContext != null)
                            this._MapFunctionRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
