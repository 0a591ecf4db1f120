using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    //-----------------------------------------------------
    // Class that represent the ProducionEquipmentService
    //-----------------------------------------------------
    public class ProductionEquipmentService : IProductionEquipmentService, IDisposable
    {
        /// <summary>
        /// Its StoreContext is the unit of work committed by update and delete, and Dispose(true)
        /// disposes it.
        /// </summary>
        private IProductionEquipmentRepository _ProducionEquipmentRepository;

        //-------------------------------------
        // Constructor 
        //-------------------------------------
        public ProductionEquipmentService(IProductionEquipmentRepository productionEquipmentRepository)
        {
            // Validate that is not NULL
            if (productionEquipmentRepository == null)
            {
                string message = Resources.ExceptionDependenciesAreNotInitialized;

                // Raise an argument exception
                throw new ArgumentNullException(message);
            }

            // Save the reference
            this._ProducionEquipmentRepository = productionEquipmentRepository;
        }

        //-------------------------------------
        // Method that finds the specified ProducionEquipment.
        //-------------------------------------
        public ProductionEquipment FindProductionEquipmentByName(string name)
        {
            ProductionEquipmentByNameSpecification productionEquipmentByNameSpecification = new ProductionEquipmentByNameSpecification(name);

            // Get list of all ProducionEquipment in the system
            List<ProductionEquipment> allProducionEquipmentlist = _ProducionEquipmentRepository.FindProductionEquipmentByName(productionEquipmentByNameSpecification).ToList();

            // FirstOrDefault gives null for an unknown name, and the first listed row when several
            // equipments share the name.
            return allProducionEquipmentlist.FirstOrDefault();
        }

        public ProductionEquipment FindProductionEquipmentById(int id)
        {
            ProductionEquipmentByIdSpecification productionEquipmentByIdSpecification = new ProductionEquipmentByIdSpecification(id);

            // Get list of all ProducionEquipment in the system
            List<ProductionEquipment> allProducionEquipmentlist = _ProducionEquipmentRepository.FindProductionEquipmentById(productionEquipmentByIdSpecification).ToList();

            // An unknown id gives null, not an exception.
            return allProducionEquipmentlist.FirstOrDefault();
        }

        //-------------------------------------
        // Method that finds all ProducionEquipment.
        //-------------------------------------
        public List<ProductionEquipment> FindProductionEquipments()
        {
            // Get list of all ProducionEquipment in the system
            List<ProductionEquipment> allProducionEquipmentlist = _ProducionEquipmentRepository.FindProductionEquipments().ToList();

            return allProducionEquipmentlist;
        }

        //-------------------------------------
        // Update the ProducionEquipment having the same identity
        //-------------------------------------
        public string UpdateProductionEquipment(ProductionEquipment productionEquipment)
        {
            // The method returns null when committed and "No Encontrado." when the id is unknown.
            // Any exception, including a null argument, is returned as its message text rather
            // than thrown.
            try
            {
                // Get the unit of work
                IUnitOfWork unitOfWork = _ProducionEquipmentRepository.StoreContext;

                // Find the ProducionEquipment via identity
                ProductionEquipmentByIdSpecification productionEquipmentByIdSpecification = new ProductionEquipmentByIdSpecification(productionEquipment.Id);
                // The stored entity is reloaded by id and modified in place, and the argument is
                // never attached.
                ProductionEquipment currentProducionEquipment = _ProducionEquipmentRepository.FindProductionEquipmentById(productionEquipmentByIdSpecification).FirstOrDefault();

                // Check for null. Null will be returned if id is not found
                if (currentProducionEquipment != null)
                {
                    // Update the required attributes
                    currentProducionEquipment.Name = productionEquipment.Name;
                    // Only Name, Description, Alias and AllowGeneric come from the argument. A
                    // null or default among them overwrites the stored value, and everything else
                    // stays as stored.
                    currentProducionEquipment.Description = productionEquipment.Description;
                    currentProducionEquipment.Alias = productionEquipment.Alias;
                    currentProducionEquipment.AllowGeneric = productionEquipment.AllowGeneric;

                    // Saves all the modified items to the ObjectContext.
                    _ProducionEquipmentRepository.Modify(currentProducionEquipment);

                    // Commit the items
                    unitOfWork.Commit(CommitOption.ClientWins);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        //-------------------------------------
        // Delete the ProducionEquipment having the same identity
        //-------------------------------------
        public string DeleteProductionEquipment(ProductionEquipment productionEquipment)
        {
            try
            {
                // Get the unit of work

                IUnitOfWork unitOfWork = _ProducionEquipmentRepository.StoreContext;

                // Find the ProducionEquipment via identity
                ProductionEquipmentByIdSpecification productionEquipmentByIdSpecification = new ProductionEquipmentByIdSpecification(productionEquipment.Id);
                // Deletion uses only the argument's Id and removes the repository's tracked
                // instance for it.
                ProductionEquipment currentProducionEquipment = _ProducionEquipmentRepository.FindProductionEquipmentById(productionEquipmentByIdSpecification).FirstOrDefault();

                // Check for null. Null will be returned if id is not found
                if (currentProducionEquipment != null)
                {
                    // Delete the ProducionEquipment
                    _ProducionEquipmentRepository.Remove(currentProducionEquipment);

                    // Commits to the database all the changes asociated with a unit of work.
                    unitOfWork.Commit(CommitOption.ClientWins);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #region Implementation Disposable
        /// <summary>
        /// Dispose 
        /// </summary>        
        public void Dispose()
        {
            try
            {
                this.Dispose(true);

                // After an explicit Dispose the finalizer has no work left, so it is skipped.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ProductionEquipmentService"/> class.
        /// </summary>
        ~ProductionEquipmentService()
        {
            // With false, the managed context is not touched from the finalizer.
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Null checks on the repository and its context make Dispose a no-op when either
                // is missing.
                if (disposing && this._ProducionEquipmentRepository != null && this._ProducionEquipmentRepository.StoreContext != null)
                {
                    this._ProducionEquipmentRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
