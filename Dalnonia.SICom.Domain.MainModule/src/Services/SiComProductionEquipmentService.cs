/*
 * Wraps a production equipment repository to list equipment or their names, find equipment by
 * name, by name and flavour, or by id, and edit or delete one by id. Each lookup builds a
 * specification, passes it to the repository and copies the result into a list, taking the first
 * item when one entity is wanted. Update and delete fetch the stored equipment with the argument's
 * Id, change it through the repository, and commit through the repository's StoreContext. They
 * return null on success, "No Encontrado." when the id is absent, or an exception message.
 * Disposing the service disposes that StoreContext.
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
    /// This service define the business logic for ProductionEquipment.
    /// </summary>  
	public class SiComProductionEquipmentService: ISiComProductionEquipmentService
    {
        #region SiComProductionEquipmentService

		/// <summary>
		/// This constructor creates a new instance with a repository.
        /// <param name="productionEquipmentRepository">Repository, interface ISiComProductionEquipmentRepository.</param>
        /// </summary>  
        public SiComProductionEquipmentService(ISiComProductionEquipmentRepository productionEquipmentRepository)
        {
          // Construction fails on a null repository, so the field is always set for the other
          // members.
          if (productionEquipmentRepository == null)
    			throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

          this._ProducionEquipmentRepository = productionEquipmentRepository;
        }    
        #endregion

        #region ISiComProductionEquipmentService Members

    	/// <summary>
    	/// This method gets the Production Equipment names.
    	/// <returns>Names</returns>
    	/// </summary>  
        public List<string> FindProductionEquipmentsName()
        {
            // Only the names come back, copied from the repository's name query into a new list.
            return _ProducionEquipmentRepository.FindProductionEquipmentsName().ToList();    			    		
        }

        public List<SiComProductionEquipment> FindProductionEquipments()
        {
            // This returns the same repository query that update and delete search when they look
            // up an id.
            return _ProducionEquipmentRepository.FindProductionEquipments().ToList();
        }

        /// <summary>
        /// This method gets the Production Equipment by Name.
        /// <param name="name">String.</param>
		/// <returns>SiComProductionEquipment</returns>
		/// </summary> 	
        public SiComProductionEquipment FindProductionEquipmentByName(string name)
        {		
            var specProductionEquipmentByName = new SiComProductionEquipmentByNameSpecification(name);

            // All equipment matching the name specification are listed and the first is returned;
            // no match returns null.
            return _ProducionEquipmentRepository.FindProductionEquipmentByName(specProductionEquipmentByName).ToList().FirstOrDefault();    			    		
        }

        public SiComProductionEquipment FindProductionEquipmentByNameAndFlavour(string name, Guid flavour)
        {
            var specProductionEquipmentByName = new SiComProductionEquipmentByNameSpecification(name);

            // The name specification runs in the repository, and the Flavour guid filter is then
            // applied to its result. For example, two equipment named "X" with different flavours
            // give back only the one whose Flavour equals the argument, or null if neither does.
            return _ProducionEquipmentRepository.FindProductionEquipmentByName(specProductionEquipmentByName).
                                                          Where(x => x.Flavour == flavour).ToList().FirstOrDefault();
        }

        /// <summary>
        /// This method gets the Production Equipment by ID.
        /// <param name="id">int.</param>
		/// <returns>SiComProductionEquipment</returns>
		/// </summary> 	
        public SiComProductionEquipment FindProductionEquipmentById(int id)
        {		
            var specProductionEquipmentById = new SiComProductionEquipmentByIdSpecification(id);

            // The id matches are put in a list and the first is returned, or null when the id does
            // not exist.
            return _ProducionEquipmentRepository.FindProductionEquipmentById(specProductionEquipmentById).ToList().FirstOrDefault();    			    		
        }

		/// <summary>
		/// This method update a Production Equipment.
		/// <param name="siComProductionEquipment">SiComProductionEquipment.</param>
		/// <returns>Message</returns>
		/// </summary> 	
        public string UpdateProductionEquipment(SiComProductionEquipment siComProductionEquipment)
        {
            try
            {
                // The repository's StoreContext is the unit of work, so Commit saves what Modify
                // registers on this repository.
                IUnitOfWork unitOfWork = this._ProducionEquipmentRepository.StoreContext;

                // Only the argument's Id is used to find the stored row; if several rows share the
                // id, the first one is updated.
                SiComProductionEquipment entitiesSave = _ProducionEquipmentRepository.FindProductionEquipments()
                          .Where(x => x.Id == siComProductionEquipment.Id).FirstOrDefault(); 

                if (entitiesSave != null)
                {
                    // Seven fields are copied: Name, Description, Alias, AllowSelectVersion,
                    // DataBaseVersion, Enabled and CheckAlias. Id and any other fields on the
                    // stored entity are left unchanged.
                    entitiesSave.Name = siComProductionEquipment.Name;
                    entitiesSave.Description = siComProductionEquipment.Description;
                    entitiesSave.Alias = siComProductionEquipment.Alias;
                    entitiesSave.AllowSelectVersion = siComProductionEquipment.AllowSelectVersion;
                    entitiesSave.DataBaseVersion = siComProductionEquipment.DataBaseVersion;
                    entitiesSave.Enabled = siComProductionEquipment.Enabled;
                    entitiesSave.CheckAlias = siComProductionEquipment.CheckAlias;

                    // Modify must come before Commit so the updated entity is included in the
                    // save.
                    _ProducionEquipmentRepository.Modify(entitiesSave);

                    unitOfWork.Commit(CommitOption.SaveOnly);

                    // Null means the change was committed, so callers test the return value for
                    // null rather than expecting an exception.
                    return null;
                }
                else
                {
                    // Nothing is changed or committed when no equipment has the id.
                    return "No Encontrado.";
                }
            }
            catch(Exception e)
            {
                // Any failure during lookup, Modify or Commit is returned as the exception
                // message, which makes the result non-null.
                return e.Message ;
            }		
        }

		/// <summary>
		/// This method remove a Production Equipment.
        /// <param name="siComProductionEquipment">SiComProductionEquipment.</param>
        /// <returns>Message</returns>
		/// </summary> 	
        public string DeleteProductionEquipment(SiComProductionEquipment siComProductionEquipment)
        {
            try
            {
                IUnitOfWork unitOfWork = this._ProducionEquipmentRepository.StoreContext;

                SiComProductionEquipment entitiesSave = _ProducionEquipmentRepository.FindProductionEquipments()
                          .Where(x => x.Id == siComProductionEquipment.Id).FirstOrDefault();

                if (entitiesSave != null)
                {

                    // Remove receives the instance found by id, not the caller's object, and the
                    // commit below saves the deletion.
                    _ProducionEquipmentRepository.Remove(entitiesSave);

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

        ~SiComProductionEquipmentService()
        {
            // The finalizer passes false, so the StoreContext disposal branch is skipped during
            // finalization.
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
                    // Runs only from an explicit Dispose; the StoreContext is disposed when both
                    // it and the repository are non-null, which ends this service's ability to
                    // commit.
                    if (this._ProducionEquipmentRepository != null && this._ProducionEquipmentRepository.StoreContext != null)
                        this._ProducionEquipmentRepository.StoreContext.Dispose();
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
        /// This field is assigned once in the constructor, and its StoreContext is the unit of work
        /// for all saves.
        /// </summary>
        private ISiComProductionEquipmentRepository _ProducionEquipmentRepository;
        #endregion
    }
}
