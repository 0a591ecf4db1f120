/*
 * Wraps a language repository so callers can list languages, fetch one by id, and edit or delete
 * one by id, using the repository's StoreContext as the unit of work that saves changes. Reads
 * return a list or a single entity and write nothing. Update and delete look up the stored row by
 * the id of the entity passed in, change it through the repository, then commit. They report the
 * outcome as a string: null on success, "No Encontrado." when no row has that id, or the exception
 * message on failure. Disposing the service disposes the repository's StoreContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Contracts;
using Dalnonia.SICom.Domain.MainModule.Properties;


namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// This service define the business logic for Language.
    /// </summary>  
	public class SiComLanguageService: ISiComLanguageService
    {
        #region SiComLanguageService

		/// <summary>
		/// This constructor creates a new instance with a repository.
        /// <param name="languageRepository">Repository, interface ISiComLanguageRepository.</param>
        /// </summary>  
        public SiComLanguageService(ISiComLanguageRepository languageRepository)
        {
          // A null repository is rejected here, so the other members can use the field without
          // checking it first.
          if (languageRepository == null)
    			throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

          this._LanguageRepository = languageRepository;
        }    
        #endregion

        #region ISiComLanguageService Members

    	/// <summary>
    	/// This method gets the languages.
    	/// <returns>SiComLanguages</returns>
    	/// </summary>  
        public List<SiComLanguage> FindLanguages()
        {
            // The repository result is copied into a new list for the caller; an empty store gives
            // an empty list, not null.
            return _LanguageRepository.GetAll().ToList();    			    		
        }    
    	    
		/// <summary>
		/// This method gets the language by id.
        /// <param name="id">int.</param>
		/// <returns>SiComLanguage</returns>
		/// </summary> 	
        public SiComLanguage FindLanguageById(int id)
        {		
            var specLanguageById = new SiComLanguageByIdSpecification(id);

            // Every match of the id specification is put in a list and the first is returned; when
            // none match the result is null.
            return _LanguageRepository.FindLanguageById(specLanguageById).ToList().FirstOrDefault();    			    		
        }

		/// <summary>
		/// This method update a language.
		/// <param name="siComLanguage">SiComLanguage.</param>
		/// <returns>Message</returns>
		/// </summary> 	
        public string UpdateLanguage(SiComLanguage siComLanguage)
        {
            try
            {
                // The unit of work is the repository's own StoreContext, so the commit below saves
                // what this repository has marked.
                IUnitOfWork unitOfWork = this._LanguageRepository.StoreContext;

                // Only the Id of the argument is used for the lookup; if several rows share that
                // id, the first one is edited.
                SiComLanguage entitiesSave = _LanguageRepository.FindLanguages()
                          .Where(x => x.Id == siComLanguage.Id).FirstOrDefault(); 

                if (entitiesSave != null)
                {

                    // Only Name and Culture are copied onto the stored entity, and any other
                    // values on the argument are ignored. For example, passing Id 3 with a new
                    // Name changes the Name and Culture of row 3 and nothing else.
                    entitiesSave.Name = siComLanguage.Name;
                    entitiesSave.Culture = siComLanguage.Culture;

                    // Modify runs before Commit so the edited entity is part of what the unit of
                    // work saves.
                    _LanguageRepository.Modify(entitiesSave);

                    unitOfWork.Commit(CommitOption.SaveOnly);

                    // Null signals success, so callers check the returned string instead of
                    // catching exceptions.
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch(Exception e)
            {
                // An exception from the lookup, Modify or Commit becomes its message string, so a
                // failure reaches the caller as a non-null return.
                return e.Message ;
            }		
        }

		/// <summary>
		/// This method remove a Language.
        /// <param name="siComLanguage">SiComLanguage.</param>
        /// <returns>Message</returns>
		/// </summary> 	
        public string DeleteLanguage(SiComLanguage siComLanguage)
        {
            try
            {
                IUnitOfWork unitOfWork = this._LanguageRepository.StoreContext;

                SiComLanguage entitiesSave = _LanguageRepository.FindLanguages()
                          .Where(x => x.Id == siComLanguage.Id).FirstOrDefault();

                if (entitiesSave != null)
                {

                    // Remove is given the instance found above, not the argument, and the same
                    // commit follows; results use the same null / "No Encontrado." / message
                    // convention as UpdateLanguage.
                    _LanguageRepository.Remove(entitiesSave);

                    unitOfWork.Commit(CommitOption.SaveOnly);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        #endregion   

        #region IDisposable Members

		/// <summary>
		/// This method confirm dispose the class.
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
        /// The finalizer passes false, which skips the branch that disposes the StoreContext, so
        /// the finalizer itself releases nothing.
        /// </summary>
        ~SiComLanguageService()
        {
            this.Dispose(false);
        }

		/// <summary>
		/// This method heredity or sub class force the disposing.
        /// <param name="disposing">bool. True dispose, otherwise False. </param>
		/// </summary> 	
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // This runs only from an explicit Dispose call. The context is disposed only
                    // when both the repository and its StoreContext are non-null, and after that
                    // the service has no working unit of work for updates or deletes.
                    if (this._LanguageRepository != null && this._LanguageRepository.StoreContext != null)
                        this._LanguageRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Private members.

        /// <summary>
        /// This field is set once in the constructor and never reassigned; its StoreContext is this
        /// service's unit of work.
        /// </summary>
        private ISiComLanguageRepository _LanguageRepository;
        #endregion
    }
}
