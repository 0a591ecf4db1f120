using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary> Logic Gate Mistached Service. </summary>
    public class LogicGateMistachedService : ILogicGateMistachedService, IDisposable
    {
		#region atributos
        /// <summary>
        /// Never null after construction. Its StoreContext is the unit of work committed by update
        /// and delete and released by Dispose.
        /// </summary>
        ILogicGateMistachedRepository _LogicGateMistachedRepository;
        #endregion

        #region constructores
        /// <summary> Logic Gate Mistached Service Constructor </summary>
        public LogicGateMistachedService(ILogicGateMistachedRepository logicGateMistachedRepository)
        {
            if (logicGateMistachedRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _LogicGateMistachedRepository = logicGateMistachedRepository;
        }
        #endregion

        #region methods
        /// <summary> Find Logic Gate Mistached By Id </summary>
        public LogicGateMistached FindLogicGateMistachedById(Int32 id)
        {
            LogicGateMistachedByIdSpecification specification = new LogicGateMistachedByIdSpecification(id);

            // FirstOrDefault gives null when nothing matches, and the first in repository order if
            // several do.
            return _LogicGateMistachedRepository.FindLogicGateMistachedById(specification).FirstOrDefault();
        }

        /// <summary> Find Logic Gate Mistacheds By Logic Gate Id </summary>
        public List<LogicGateMistached> FindLogicGateMistachedsByLogicGateId(Int32 logicGateId)
        {
            // Materialised here. An unknown logic gate id gives an empty list.
            return _LogicGateMistachedRepository.FindLogicGateMistachedsByLogicGateId(logicGateId).ToList();
        }

        /// <summary> Find all Logic Gate Mistacheds </summary>
        public List<LogicGateMistached> FindLogicGateMistacheds()
        {
            return _LogicGateMistachedRepository.FindLogicGateMistacheds().ToList();
        }

        public String UpdateLogicGateMistached(LogicGateMistached logicGateMistached)
        {
            // Returns null on success, "No Encontrado." when the Id is not stored, and otherwise
            // the exception message. A null argument fails inside the try and also comes back as a
            // message.
            try
            {
                var _UnitOfWork = this._LogicGateMistachedRepository.StoreContext;
                // The record is reloaded by the argument's Id, so Modify receives the stored
                // instance, not the argument. Both gates are copied from the argument onto it.
                var _LogicGateMistached = _LogicGateMistachedRepository.FindLogicGateMistachedById(new LogicGateMistachedByIdSpecification(logicGateMistached.Id)).FirstOrDefault();
               
                if (_LogicGateMistached != null)
                {
                    _LogicGateMistached.LogicGate = logicGateMistached.LogicGate;
                    _LogicGateMistached.SubOperation = logicGateMistached.SubOperation;
					_LogicGateMistachedRepository.Modify(_LogicGateMistached);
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
        /// Metodo que elimina la compuerta logica no coincidente
        /// </summary>
        /// <param name="logicGateMistached">compuerta logica no coincidente</param>
        public String DeleteLogicGateMistached(LogicGateMistached logicGateMistached)
        {
            try
            {
                var _UnitOfWork = this._LogicGateMistachedRepository.StoreContext;
                // Same lookup as in update. A missing record gives the not-found message instead
                // of an error.
                var _LogicGateMistached = _LogicGateMistachedRepository.FindLogicGateMistachedById(new LogicGateMistachedByIdSpecification(logicGateMistached.Id)).FirstOrDefault();

                if (_LogicGateMistached != null)
                {
                    _LogicGateMistachedRepository.Remove(_LogicGateMistached);
                    _UnitOfWork.Commit(Core.CommitOption.LocalOverwite);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary> Implementation of IDispose Pattern </summary>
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

        /// <summary> Destructor </summary>
        ~LogicGateMistachedService()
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
                    if (_LogicGateMistachedRepository != null)
                        if (_LogicGateMistachedRepository.StoreContext != null)
                            this._LogicGateMistachedRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
