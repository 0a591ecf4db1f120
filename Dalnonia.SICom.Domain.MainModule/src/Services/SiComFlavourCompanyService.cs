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
    /// This service define the business logic for FlavourCompany.
    /// </summary>  
	public class SiComFlavourCompanyService: ISiComFlavourCompanyService
    {
        #region SiComFlavourCompanyService

		/// <summary>
		/// This constructor creates a new instance with a repository.
        /// <param name="sicomFlavourRepository">Repository, interface ISiComFlavourCompanyRepository.</param>
        /// </summary>  
        public SiComFlavourCompanyService(ISiComFlavourCompanyRepository sicomFlavourRepository)
        {
          // A null repository is rejected here, so no other member has to check the field for
          // null.
          if (sicomFlavourRepository == null)
    			throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

          this._SiComFlavourRepository = sicomFlavourRepository;
        }    
        #endregion

        #region ISiComFlavourCompanyService Members

    	/// <summary>
    	/// This method gets the flavours.
    	/// <returns>SiComFlavourCompanies</returns>
    	/// </summary>  
        public List<SiComFlavourCompany> FindFlavours()
        {
            return _SiComFlavourRepository.GetAll().ToList();
        }

		/// <summary>
		/// This method gets the flavour by id.
        /// <param name="id">int.</param>
		/// <returns>SiComFlavourCompany</returns>
		/// </summary> 	
        public SiComFlavourCompany FindFlavourById(int id)
        {
            var specFlavourById = new SiComFlavourCompanyByIdSpecification(id);

            // The query is materialised before the first row is taken; the result is null when no
            // flavour has that id.
            return _SiComFlavourRepository.FindFlavourById(specFlavourById).ToList().FirstOrDefault();
        }

		/// <summary>
		/// This method gets the flavour by guid.
        /// <param name="guid">Guid.</param>
		/// <returns>SiComFlavourCompany</returns>
		/// </summary> 	
        public SiComFlavourCompany FindFlavourByGuid(Guid guid)
        {
            var specFlavourByGuid = new SiComFlavourCompanyByGuidSpecification(guid);

            // This is a lookup by Guid rather than by the integer Id; the result is null when
            // nothing matches, and only the first row is kept if several do.
            return _SiComFlavourRepository.FindFlavourByGuid(specFlavourByGuid).ToList().FirstOrDefault();
        }

		/// <summary>
		/// This method update a flavour company.
		/// <param name="siComFlavourCompany">SiComFlavourCompany.</param>
		/// <returns>Message</returns>
		/// </summary> 	
        public string UpdateFlavourCompany(SiComFlavourCompany siComFlavourCompany)
        {
            try
            {
                // The unit of work is the repository's store context, so the Modify call and the
                // commit below act on the same context.
                IUnitOfWork unitOfWork = this._SiComFlavourRepository.StoreContext;

                // Only the Id of the argument locates the stored row; Flavour and CompanyName are
                // then copied onto it, and all other fields of the argument are ignored.
                SiComFlavourCompany entitiesSave = _SiComFlavourRepository.FindFlavours()
                          .Where(x => x.Id == siComFlavourCompany.Id).FirstOrDefault();

                if (entitiesSave != null)
                {
                    entitiesSave.Flavour = siComFlavourCompany.Flavour;
                    entitiesSave.CompanyName = siComFlavourCompany.CompanyName;

                    _SiComFlavourRepository.Modify(entitiesSave);

                    unitOfWork.Commit(CommitOption.SaveOnly);

                    // A null return means success; callers must test for null.
                    return null;
                }
                else
                {
                    // When no row has the id, nothing is changed or committed and this fixed text
                    // is returned.
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

		/// <summary>
		/// This method remove a flavour company.
        /// <param name="siComFlavourCompany">SiComFlavourCompany.</param>
        /// <returns>Message</returns>
		/// </summary> 	
        public string DeleteFlavourCompany(SiComFlavourCompany siComFlavourCompany)
        {
            try
            {
                IUnitOfWork unitOfWork = this._SiComFlavourRepository.StoreContext;

                // Only the Id of the argument is used; the stored row found here is the one
                // removed.
                SiComFlavourCompany entitiesSave = _SiComFlavourRepository.FindFlavours()
                          .Where(x => x.Id == siComFlavourCompany.Id).FirstOrDefault();

                if (entitiesSave != null)
                {
                    _SiComFlavourRepository.Remove(entitiesSave);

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
                // Unlike the update, this appends a fixed suffix to the exception message, so
                // callers comparing message text get different strings for update and delete
                // failures.
                return e.Message + "Error capa de dominio";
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

        ~SiComFlavourCompanyService()
        {
            // With disposing false nothing is released, so the finalizer never touches the managed
            // context.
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
                    // Disposing the service disposes the repository's store context, which is
                    // shared by anything else holding the same repository.
                    if (this._SiComFlavourRepository != null && this._SiComFlavourRepository.StoreContext != null)
                        this._SiComFlavourRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Private members.

        private ISiComFlavourCompanyRepository _SiComFlavourRepository;
        #endregion
    }
}
