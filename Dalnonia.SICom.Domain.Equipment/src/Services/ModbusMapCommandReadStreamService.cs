using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// ModbusMapCommandReadStreamService
    /// </summary>
    public class ModbusMapCommandReadStreamService : IModbusMapCommandReadStreamService, IDisposable
    {
        #region atributos
        /// <summary>
        /// Never null after construction. Its StoreContext is the unit of work committed here and
        /// released by Dispose.
        /// </summary>
        IModbusMapCommandReadStreamRepository _ModbusMapCommandReadStreamRepository;
        #endregion

        #region constructores
        /// <summary>
        /// ModbusMapCommandReadStreamService Constructor
        /// </summary>
        /// <param name="modbusMapCommandReadStreamRepository">ModbusMapCommandReadStream</param>
        public ModbusMapCommandReadStreamService(IModbusMapCommandReadStreamRepository modbusMapCommandReadStreamRepository)
        {
            if (modbusMapCommandReadStreamRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _ModbusMapCommandReadStreamRepository = modbusMapCommandReadStreamRepository;
        }
        #endregion

        #region methods
        /// <summary>
        /// Metodo que buscar el modbus map comando read stram por su ID
        /// </summary>
        /// <param name="modbusMapCommandReadStreamId">Id del modbus map comando read stram</param>
        /// <returns>ModbusMapCommandReadStream</returns>
        public ModbusMapCommandReadStream FindModbusMapCommandReadStreamById(Int32 modbusMapCommandReadStreamId)
        {
            ModbusMapCommandReadStreamByIdSpecification specification = new ModbusMapCommandReadStreamByIdSpecification(modbusMapCommandReadStreamId);

            // Returns whatever the repository yields for the specification. Unlike the by-id
            // lookups that use FirstOrDefault, there is no narrowing here.
            return _ModbusMapCommandReadStreamRepository.FindModbusMapCommandReadStreamById(specification);
        }

        /// <summary>
        /// Metodo que retorna los modbus map comando read stram de un modbus map comando
        /// </summary>
        /// <param name="modbusMapCommandId">Id del modbus map comando</param>
        /// <returns>Lista de ModbusMapCommandReadStream</returns>
        public List<ModbusMapCommandReadStream> FindModbusMapCommandReadStreamByModbusMapCommandId(Int32 modbusMapCommandId)
        {
            // Materialised here. A command with no read streams gives an empty list.
            return _ModbusMapCommandReadStreamRepository.FindModbusMapCommandReadStreamByModbusMapCommandId(modbusMapCommandId).ToList();
        }

        /// <summary>
        /// Metodo que actualiza la entidad modbus map comando read stram   
        /// </summary>
        /// <param name="modbusMapCommandReadStream">Modbus map comando read stram</param>
        public String UpdateModbusMapCommandReadStream(ModbusMapCommandReadStream modbusMapCommandReadStream)
        {
            // Returns null on success, "No Encontrado." when the stream Id is not stored, and
            // otherwise the exception message. Nothing is thrown to the caller.
            try
            {
                var _UnitOfWork = this._ModbusMapCommandReadStreamRepository.StoreContext;
                var _ModbusMapCommandReadStream = _ModbusMapCommandReadStreamRepository.FindModbusMapCommandReadStreamById(new ModbusMapCommandReadStreamByIdSpecification(modbusMapCommandReadStream.Id));
                // This runs before the not-found check, so it is called even when the stream does
                // not exist. A null ModbusMapOperation on the argument throws here and comes back
                // as a message.
                var _ModbusMapOperation = _ModbusMapCommandReadStreamRepository.AddModbusMapOperationToRepository(modbusMapCommandReadStream.ModbusMapOperation.Id);

                if (_ModbusMapCommandReadStream != null)
                {
                    _ModbusMapCommandReadStream.Name = modbusMapCommandReadStream.Name;
                    _ModbusMapCommandReadStream.Description = modbusMapCommandReadStream.Description;
                    // Both byte positions are copied as given. Their order and range are not
                    // checked here.
                    _ModbusMapCommandReadStream.FirstBytePosition = modbusMapCommandReadStream.FirstBytePosition;
                    _ModbusMapCommandReadStream.LastBytePosition = modbusMapCommandReadStream.LastBytePosition;
                    // The operation assigned is the one the repository returned for that Id, not
                    // the instance carried by the argument.
                    _ModbusMapCommandReadStream.ModbusMapOperation = _ModbusMapOperation;

                    _ModbusMapCommandReadStreamRepository.Modify(_ModbusMapCommandReadStream);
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
        /// Metodo que elimina la entidad modbus map comando read stram por su ID
        /// </summary>
        /// <param name="modbusMapCommandReadStream">Modbus map comando read stram</param>
        public String DeleteModbusMapCommandReadStream(ModbusMapCommandReadStream modbusMapCommandReadStream)
        {
            try
            {
                var _UnitOfWork = this._ModbusMapCommandReadStreamRepository.StoreContext;
                // A stream that is already gone gives the not-found message instead of an error.
                var _ModbusMapCommandReadStream = _ModbusMapCommandReadStreamRepository.FindModbusMapCommandReadStreamById(new ModbusMapCommandReadStreamByIdSpecification(modbusMapCommandReadStream.Id));

                if (_ModbusMapCommandReadStream != null)
                {
                    _ModbusMapCommandReadStreamRepository.Remove(_ModbusMapCommandReadStream);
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
        ~ModbusMapCommandReadStreamService()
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
                    if (_ModbusMapCommandReadStreamRepository != null)
                        if (_ModbusMapCommandReadStreamRepository.StoreContext != null)
                            this._ModbusMapCommandReadStreamRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
