/*
 * Wraps a translation repository to find translations by name, by id, by production equipment id,
 * or all at once, and to edit or delete one by id. Lookups create a specification and pass it to
 * the matching repository method; the results are copied into lists, and the first item is taken
 * when one entity is wanted. Update and delete look up the stored translation with the argument's
 * Id in the repository's FindTranslations result, change it, and commit through the repository's
 * StoreContext. They return null, "No Encontrado." or an exception message. Disposing the service
 * disposes that StoreContext.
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
    /// This service define the business logic for Translation.
    /// </summary>  
	public class SiComTranslationService: ISiComTranslationService
    {
        #region SiComTranslationService

		/// <summary>
		/// This constructor creates a new instance with a repository.
        /// <param name="translationRepository">Repository, interface ISiComTranslationRepository.</param>
        /// </summary>  
        public SiComTranslationService(ISiComTranslationRepository translationRepository)
        {
          if (translationRepository == null)
    			throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

          // A null repository is rejected here, so no other member has to check the field before
          // using it.
          this._TranslationRepository = translationRepository;
        }    

        #endregion

        #region ISiComTranslationService Members

		/// <summary>
		/// This method gets the Translations By Name.
        /// <param name="name">String.</param>
		/// <returns>SiComTranslations</returns>
		/// </summary> 	
        public List<SiComTranslation> FindTranslationsByName(string name)
        {
            var specTranslationByName = new SiComTranslationByNameSpecification(name);

            // Every translation matching the name specification is returned; no match gives an
            // empty list, not null.
            return _TranslationRepository.FindTranslationsByName(specTranslationByName).ToList();    			    		
        }

        /// <summary>
        /// This method gets the Translation By Id.
        /// <param name="id">int.</param>
        /// <returns>SiComTranslation</returns>
        /// </summary> 	
        public SiComTranslation FindTranslationById(int id)
        {
            var specTranslationById = new SiComTranslationByIdSpecification(id);

            // Matches are put in a list and the first is returned, or null when no translation has
            // the id.
            return _TranslationRepository.FindTranslationById(specTranslationById).ToList().FirstOrDefault();    			    		
        }

        /// <summary>
        /// This method gets the Translations By Production Equipment Id.
        /// </summary>
        /// <param name="productEquipmentId">int.</param>
        /// <returns>SiComTranslations</returns>
        public List<SiComTranslation> FindTranslationsByProductEquipmentId(int productEquipmentId)
        {
            var spec = new SiComTranslationByProductEquipmentIdSpecification(productEquipmentId);

            // This returns every translation that the specification links to the given equipment
            // id, as a possibly empty list.
            return _TranslationRepository.FindTranslationsByProductEquipmentId(spec).ToList();
        }

        public List<SiComTranslation> FindTranslations()
        {
            // This reads from GetAll, while update and delete search the repository's
            // FindTranslations method.
            return _TranslationRepository.GetAll().ToList();
        }

        #endregion

        #region Update, Remove.
        public string UpdateTranslation(SiComTranslation siComTranslation)
        {
            try
            {
                // The repository's StoreContext is the unit of work whose Commit saves the change
                // made below.
                IUnitOfWork unitOfWork = this._TranslationRepository.StoreContext;

                // Only the argument's Id is matched; with duplicate ids the first stored
                // translation is the one changed.
                SiComTranslation entitiesSave = _TranslationRepository.FindTranslations()
                          .Where(x => x.Id == siComTranslation.Id).FirstOrDefault();

                if (entitiesSave != null)
                {
                    // Only Original and Translated are copied. For example, an argument with Id 12
                    // and new text changes those two fields of translation 12 and nothing else.
                    entitiesSave.Original = siComTranslation.Original;
                    entitiesSave.Translated = siComTranslation.Translated;

                    _TranslationRepository.Modify(entitiesSave);

                    // Commit follows Modify so the edited translation is part of the save; a null
                    // return then reports success.
                    unitOfWork.Commit(CommitOption.SaveOnly);

                    return null;
                }
                else
                {
                    // No translation has the id, so nothing is modified or committed.
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                // Any exception from lookup, Modify or Commit is returned as its message instead
                // of propagating.
                return e.Message;
            }
        }


        public string DeleteTranslation(SiComTranslation siComTranslation)
        {
            try
            {
                IUnitOfWork unitOfWork = this._TranslationRepository.StoreContext;

                SiComTranslation entitiesSave = _TranslationRepository.FindTranslations()
                          .Where(x => x.Id == siComTranslation.Id).FirstOrDefault();

                if (entitiesSave != null)
                {

                    // The instance found by id is removed, not the argument, and the commit below
                    // saves the deletion.
                    _TranslationRepository.Remove(entitiesSave);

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

        ~SiComTranslationService()
        {
            // Passing false skips the only branch that does work, so finalization releases
            // nothing.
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
                    // The StoreContext is disposed only through an explicit Dispose and only when
                    // both it and the repository are non-null; the service cannot commit
                    // afterwards.
                    if (this._TranslationRepository != null && this._TranslationRepository.StoreContext != null)
                        this._TranslationRepository.StoreContext.Dispose();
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
        /// This field is set once in the constructor, and its StoreContext is the unit of work
        /// behind every commit here.
        /// </summary>
        private ISiComTranslationRepository _TranslationRepository;
        #endregion
    }
}
