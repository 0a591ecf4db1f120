/*
 * Lists every Language held by an ILanguageRepository. Its Dispose disposes that repository's
 * StoreContext, while the finalizer path leaves the context alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class LanguageService:ILanguageService,IDisposable
    {
        /// <summary>
        /// Assigned once in the constructor, which rejects null with an ArgumentNullException.
        /// </summary>
        private ILanguageRepository _LanguageRepository;

        public LanguageService(ILanguageRepository languageRepository)
    	{
            if (languageRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._LanguageRepository = languageRepository;
        }

        #region ILanguageService Members

        public List<Language> FindLanguages()
        {
            // ToList enumerates GetAll immediately, so the whole set comes back as a list, which
            // is empty when there are no languages.
            return _LanguageRepository.GetAll().ToList();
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
        
        ~LanguageService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // Three nested checks must all pass before the context is disposed: disposing must
                // be true, and both the repository and its StoreContext must be non-null.
                if (disposing)
                    if (_LanguageRepository != null)
                        if (_LanguageRepository.StoreContext != null)
                            _LanguageRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            

        #endregion
        
        }
    }
}
