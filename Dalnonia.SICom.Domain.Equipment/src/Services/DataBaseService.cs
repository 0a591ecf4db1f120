/*
 * Wraps an IDataBaseRepository to look up DataBase records by id or name and to write back a few
 * of their fields. Reads return the first match, or null when nothing matches. UpdateDataBase
 * loads the stored record by id, copies LastGeneration, Status and Version onto it, marks it
 * modified and commits through the repository's StoreContext. It reports the outcome as a string
 * rather than throwing. Dispose releases that same StoreContext, so the service ends the context's
 * lifetime.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class DataBaseService : IDataBaseService, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never reassigned. Its StoreContext is both the unit of
        /// work that updates commit and the object that Dispose disposes.
        /// </summary>
        private IDataBaseRepository _DataBaseRepository;

        public DataBaseService(IDataBaseRepository dataBaseRepository)
    	{
            if (dataBaseRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._DataBaseRepository = dataBaseRepository;


        }

        #region IDataBaseService Members

        public DataBase FindDataBase(int id)
        {
            var specification = new DataBaseByIdSpecification(id);
            var dataBase = _DataBaseRepository.FindDataBase(specification); 
            // FirstOrDefault yields null when the specification matches nothing, so callers must
            // check for null rather than expect an exception.
            return dataBase.FirstOrDefault();
        }

        public DataBase FindDataBaseByName(string name)
        {
            return _DataBaseRepository.FindDataBaseByName(name).FirstOrDefault();
        }

        /// <summary>
        /// Returns null on success, the fixed not-found message when no record has dataBase.Id, or
        /// the exception message if anything throws, including when dataBase is null.
        /// </summary>
        public String UpdateDataBase(DataBase dataBase)
        {
            try
            {
                IUnitOfWork context = _DataBaseRepository.StoreContext;

                var dataBaseEntity = _DataBaseRepository.FindDataBase(new DataBaseByIdSpecification(dataBase.Id)).FirstOrDefault();

                if (dataBaseEntity != null)
                {
                    dataBaseEntity.LastGeneration = dataBase.LastGeneration;
                    dataBaseEntity.Status = dataBase.Status;
                    dataBaseEntity.Version = dataBase.Version;

                    _DataBaseRepository.Modify(dataBaseEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Tell the garbage collector not to call the finalizer 
                // when all resources have been freed.
                GC.SuppressFinalize(this);

            }
            catch (Exception)
            {

                throw;
            }
        }
        
        ~DataBaseService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // The finalizer passes false, so only an explicit Dispose call disposes the
                // StoreContext.
                if (disposing)
                    if (_DataBaseRepository != null)
                        if (_DataBaseRepository.StoreContext != null)
                            _DataBaseRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }

        #endregion
        
        }
    }
}
