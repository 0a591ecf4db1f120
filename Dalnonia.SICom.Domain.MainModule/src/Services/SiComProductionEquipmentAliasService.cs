/*
 * Wraps a production equipment alias repository to list aliases, find them by name or id, and edit
 * or delete one by id. Lookups build a specification object, pass it to the matching repository
 * method and copy the result into a list, taking the first item when a single alias is wanted.
 * Update and delete fetch the stored alias whose Id matches the argument, change it through the
 * repository, then commit through the repository's StoreContext. They return null on success, "No
 * Encontrado." when no alias has that id, or the exception message on failure. Disposing the
 * service disposes that StoreContext.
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
    /// This service define the business logic for ProductionEquipmentAlias.
    /// </summary>  
	public class SiComProductionEquipmentAliasService: ISiComProductionEquipmentAliasService
    {
        #region SiComProductionEquipmentAliasService

		/// <summary>
		/// This constructor creates a new instance with a repository.
        /// <param name="productionEquipmentAliasRepository">Repository, interface ISiComProductionEquipmentAliasRepository.</param>
        /// </summary>  
        public SiComProductionEquipmentAliasService(ISiComProductionEquipmentAliasRepository productionEquipmentAliasRepository)
        {
          // A null repository fails construction at once, so every later call can use the field
          // directly.
          if (productionEquipmentAliasRepository == null)
    			throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

          this._ProducionEquipmentAliasRepository = productionEquipmentAliasRepository;
        }    
        #endregion

        #region ISiComProductionEquipmentAliasService Members

    	/// <summary>
    	/// This method gets the Production Equipment Aliases.
    	/// <returns>SiComProductionEquipmentAliases</returns>
    	/// </summary>  
        public List<SiComProductionEquipmentAlias> FindProductionEquipmentAliases()
        {
            // The list comes from the repository's FindProductionEquipmentAliases method, not from
            // GetAll, and is the same source the update and delete lookups read.
            return _ProducionEquipmentAliasRepository.FindProductionEquipmentAliases().ToList();    			    		
        }

        public List<SiComProductionEquipmentAlias> FindProductionEquipmentAliasExceptionByName(string name)
        {
            var specProductionEquipmentAliasByName = new SiComProductionEquipmentAliasByNameSpecification(name);

            // Every match of the name specification is returned, not just the first; no match
            // gives an empty list.
            return _ProducionEquipmentAliasRepository.FindProductionEquipmentAliasExceptionByName(specProductionEquipmentAliasByName).ToList();
        }

        /// <summary>
        /// This method gets the Production Equipment Alias by ID.
        /// <param name="id">int.</param>
		/// <returns>SiComProductionEquipmentAlias</returns>
		/// </summary> 	
        public SiComProductionEquipmentAlias FindProductionEquipmentAliasById(int id)
        {		
            var specProductionEquipmentAliasById = new SiComProductionEquipmentAliasByIdSpecification(id);

            // The matches are put in a list and the first is returned, or null when the id is not
            // found.
            return _ProducionEquipmentAliasRepository.FindProductionEquipmentAliasById(specProductionEquipmentAliasById).ToList().FirstOrDefault();    			    		
        }

		/// <summary>
		/// This method update a Production Equipment Alias.
		/// <param name="siComProductionEquipmentAlias">SiComProductionEquipmentAlias.</param>
		/// <returns>Message</returns>
		/// </summary> 	
        public string UpdateProductionEquipmentAlias(SiComProductionEquipmentAlias siComProductionEquipmentAlias)
        {
            try
            {
                // The repository's StoreContext is used as the unit of work, so Commit below saves
                // the changes this repository registers.
                IUnitOfWork unitOfWork = this._ProducionEquipmentAliasRepository.StoreContext;

                // The row is located by the argument's Id alone; with duplicate ids the first
                // match is the one changed.
                SiComProductionEquipmentAlias entitiesSave = _ProducionEquipmentAliasRepository.FindProductionEquipmentAliases()
                          .Where(x => x.Id == siComProductionEquipmentAlias.Id).FirstOrDefault(); 

                if (entitiesSave != null)
                {
                    // Only Name and Alias are copied. For example, an argument with Id 7, Name "A"
                    // and Alias "B" sets those two fields on stored alias 7 and leaves its other
                    // fields as they were.
                    entitiesSave.Name = siComProductionEquipmentAlias.Name;
                    entitiesSave.Alias = siComProductionEquipmentAlias.Alias;

                    _ProducionEquipmentAliasRepository.Modify(entitiesSave);

                    // Commit comes after Modify so the edited alias is included in the save.
                    unitOfWork.Commit(CommitOption.SaveOnly);

                    return null;
                }
                else
                {
                    // No alias has that id, so nothing is modified or committed.
                    return "No Encontrado.";
                }
            }
            catch(Exception e)
            {
                // Any exception raised during lookup, Modify or Commit is returned as its message
                // text instead of being thrown.
                return e.Message ;
            }		
        }

		/// <summary>
		/// This method remove a Production Equipment Alias.
        /// <param name="siComProductionEquipmentAlias">SiComProductionEquipmentAlias.</param>
        /// <returns>Message</returns>
		/// </summary> 	
        public string DeleteProductionEquipmentAlias(SiComProductionEquipmentAlias siComProductionEquipmentAlias)
        {
            try
            {
                IUnitOfWork unitOfWork = this._ProducionEquipmentAliasRepository.StoreContext;

                SiComProductionEquipmentAlias entitiesSave = _ProducionEquipmentAliasRepository.FindProductionEquipmentAliases()
                          .Where(x => x.Id == siComProductionEquipmentAlias.Id).FirstOrDefault();

                if (entitiesSave != null)
                {

                    // The tracked instance from the lookup is removed, not the argument itself,
                    // and then the same commit saves the deletion.
                    _ProducionEquipmentAliasRepository.Remove(entitiesSave);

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
                return e.Message ;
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

        ~SiComProductionEquipmentAliasService()
        {
            // With false, Dispose(bool) skips its only action, so finalization disposes nothing.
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
                    // The StoreContext is disposed only on an explicit Dispose and only when both
                    // it and the repository are non-null.
                    if (this._ProducionEquipmentAliasRepository != null && this._ProducionEquipmentAliasRepository.StoreContext != null)
                        this._ProducionEquipmentAliasRepository.StoreContext.Dispose();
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
        /// This field is assigned only in the constructor, and its StoreContext serves as the unit
        /// of work for every save.
        /// </summary>
        private ISiComProductionEquipmentAliasRepository _ProducionEquipmentAliasRepository;
        #endregion
    }
}
