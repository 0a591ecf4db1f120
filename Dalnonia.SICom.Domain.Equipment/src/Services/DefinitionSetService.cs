using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Definition Set Service
    /// </summary>
    public class DefinitionSetService : IDefinitionSetService, IDisposable
    {
        #region atributos
        /// <summary>
        /// The only dependency. The constructor guarantees it is not null, and its StoreContext is
        /// both the unit of work that update and delete commit through and the object Dispose
        /// releases.
        /// </summary>
        IDefinitionSetRepository _DefinitionSetRepository;
        #endregion

        #region constructores
        /// <summary>
        /// Definition Set Service Constructor
        /// </summary>
        public DefinitionSetService(IDefinitionSetRepository definitionSetRepository)
        {
            // Fails at construction with the resource message, so no service exists without a
            // repository.
            if (definitionSetRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _DefinitionSetRepository = definitionSetRepository;
        }
        #endregion

        #region methods
        /// <summary>
        /// Metodo que busca todos los conjuntos de definicion
        /// </summary>
        public List<DefinitionSet> FindDefinitionSet()
        {
            // ToList runs the query here rather than when the caller enumerates. An empty store
            // gives an empty list.
            return _DefinitionSetRepository.GetAll().ToList();
        }

        /// <summary>
        /// Metodo que busca un conjunto de definicion cn un id 
        /// </summary>
        /// <param name="id">id del conjunto de definicion</param>
        public DefinitionSet FindDefinitionSetById(int id)
        {
            return _DefinitionSetRepository.FindDefinitionSetById(id);
        }

        /// <summary>
        /// Metodo que actualiza el conjunto de definicion
        /// </summary>
        /// <param name="definitionSet">conjunto de definicion</param>
        public String UpdateDefinitionSet(DefinitionSet definitionSet)
        {
            // Returns null on success, "No Encontrado." when no stored set has the Id, and
            // otherwise the exception message. Nothing is thrown to the caller, and a null
            // argument also ends up here as a message.
            try
            {
                var _UnitOfWork = this._DefinitionSetRepository.StoreContext;
                var _DefinitionSet = _DefinitionSetRepository.FindDefinitionSetById(definitionSet.Id);
                if (_DefinitionSet!=null)
                {
                    // Only Name and Description are copied onto the stored entity. Any other
                    // values on the argument are ignored.
                    _DefinitionSet.Name = definitionSet.Name;
                    _DefinitionSet.Description= definitionSet.Description;
                    _DefinitionSetRepository.Modify(_DefinitionSet);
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
        /// Metodo que elimina el conjunto de definicion
        /// </summary>
        /// <param name="definitionSet">conjunto de definicion</param>
        public String DeleteDefinitionSet(DefinitionSet definitionSet)
        {
            try
            {
                var _UnitOfWork = this._DefinitionSetRepository.StoreContext;
                var _DefinitionSet = _DefinitionSetRepository.FindDefinitionSetById(definitionSet.Id);

                // A set that is already gone gives the not-found message instead of an error.
                if (_DefinitionSet != null)
                {
                    _DefinitionSetRepository.Remove(_DefinitionSet);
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
                // SuppressFinalize follows Dispose(true) so the finalizer does not dispose a
                // second time.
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
        ~DefinitionSetService()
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
                // The store context is disposed only on an explicit Dispose. The finalizer path
                // (disposing false) leaves it alone.
                if (disposing)
                    if (_DefinitionSetRepository != null)
                        if (_DefinitionSetRepository.StoreContext != null)
                            this._DefinitionSetRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
