/*
 * Reads and writes EquipmentEventUnit records through an injected repository whose StoreContext is
 * the unit of work. A lookup by id returns the first match or null, and a lookup by equipment
 * event id returns a materialized list. Update and delete reload the stored record by Id, change
 * or remove it, and commit through that StoreContext. They return null on success, a fixed
 * not-found text, or the message of a caught exception. Disposing the service disposes the
 * repository's StoreContext.
 */
using System;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;
using System.Linq;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Service for EquipmentEventUnit
    /// </summary>
    public class EquipmentEventUnitService : IEquipmentEventUnitService, IDisposable
    {
        #region Private fields
	    /// <summary>
	    /// Set once in the constructor; all lookups, writes and disposal depend on it.
	    /// </summary>
	    private IEquipmentEventUnitRepository _EquipmentEventUnitRepository;
	    #endregion

        #region Constructors
        /// <summary>
        /// A null repository is refused here, so the field is set for every later call.
        /// </summary>
        public EquipmentEventUnitService(IEquipmentEventUnitRepository equipmentEventUnitRepository)
	    {
            if (equipmentEventUnitRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            
            _EquipmentEventUnitRepository = equipmentEventUnitRepository;
	    }
	    #endregion

        #region IEquipmentEventUnitService Implement

        /// <summary>
        /// Finds the equipmentEventUnit with the given id.
        /// </summary>
        /// <param name="id">The id.</param>
        public EquipmentEventUnit FindEquipmentEventUnitById(int id)
        {
            EquipmentEventUnitByIdSpecification spec = new EquipmentEventUnitByIdSpecification(id);
            // FirstOrDefault returns null when no unit has this id and the first one when several
            // do.
            return _EquipmentEventUnitRepository.FindEquipmentEventUnitById(spec).FirstOrDefault();
        }
       
        /// <summary>
        /// Finds the equipmentEventUnit with the given equipmentEvent id.
        /// </summary>
        /// <param name="equipmentEventId">The id.</param>
        public List<EquipmentEventUnit> FindEquipmentEventUnitsByEquipmentEventId(int equipmentEventId)
        {
            // The raw equipment event id is passed straight to the repository, and the list is
            // materialized, empty when nothing matches.
            return _EquipmentEventUnitRepository.FindEquipmentEventUnitsByEquipmentEventId(equipmentEventId).ToList();
        }

        /// <summary>
        /// Modify the specified equipmentEventUnit
        /// </summary>
        /// <param name="equipmentEventUnit">The equipmentEventUnit.</param>
        public string UpdateEquipmentEventUnit(EquipmentEventUnit equipmentEventUnit)
        {
            // A null argument fails at the Id access inside the try and comes back as a message
            // string.
            try
            {
                // The context that loads the record is the one committed below, which is why it
                // comes from the same repository.
                IUnitOfWork _storeContext = _EquipmentEventUnitRepository.StoreContext;
                
                EquipmentEventUnitByIdSpecification spec = new EquipmentEventUnitByIdSpecification(equipmentEventUnit.Id);
                // Edits go to the reloaded entity; an Id with no stored row returns the not-found
                // text without committing.
                EquipmentEventUnit tmp = _EquipmentEventUnitRepository.FindEquipmentEventUnitById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Only name, description and the eight language texts are copied; any property
                    // not assigned here keeps its stored value.
                    tmp.Name = equipmentEventUnit.Name;
                    tmp.Description = equipmentEventUnit.Description;
                    tmp.Lang_01_Es_es = equipmentEventUnit.Lang_01_Es_es;
                    tmp.Lang_02_EN_us = equipmentEventUnit.Lang_02_EN_us;
                    tmp.Lang_03_TR_tr = equipmentEventUnit.Lang_03_TR_tr;
                    tmp.Lang_04_FR_fr = equipmentEventUnit.Lang_04_FR_fr;
                    tmp.Lang_05_DE_de = equipmentEventUnit.Lang_05_DE_de;
                    tmp.Lang_06_PT_pt = equipmentEventUnit.Lang_06_PT_pt;
                    tmp.Lang_07_Reserved = equipmentEventUnit.Lang_07_Reserved;
                    tmp.Lang_08_Reserved = equipmentEventUnit.Lang_08_Reserved;
                    // Modify registers the edited entity, and the commit with
                    // SaveAndCloseConnection saves it.
                    _EquipmentEventUnitRepository.Modify(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    // Null is the success signal callers test for.
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Exceptions are turned into their message and not rethrown.
                return ex.Message;
            }
        }
       
        /// <summary>
        /// Deletes the specified equipmentEventUnit.
        /// </summary>
        /// <param name="equipmentEventUnit">The equipmentEventUnit.</param>
        public string DeleteEquipmentEventUnit(EquipmentEventUnit equipmentEventUnit)
        {
            try
            {
                IUnitOfWork _storeContext = _EquipmentEventUnitRepository.StoreContext;
                EquipmentEventUnitByIdSpecification spec = new EquipmentEventUnitByIdSpecification(equipmentEventUnit.Id);
                EquipmentEventUnit tmp = _EquipmentEventUnitRepository.FindEquipmentEventUnitById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Removal uses the reloaded instance and is committed at once, so the caller's
                    // object needs only a valid Id.
                    _EquipmentEventUnitRepository.Remove(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Releases unmanaged and managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Dispose(true) releases the StoreContext, and SuppressFinalize then keeps the
                // finalizer from running.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which releases nothing because the StoreContext is
        /// disposed only when disposing is true.
        /// </summary>
        ~EquipmentEventUnitService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if(disposing)
                {
                    // Both null checks guard the call; disposing the repository's context also
                    // affects other code holding the same repository.
                    if (_EquipmentEventUnitRepository != null && _EquipmentEventUnitRepository.StoreContext != null)
                        _EquipmentEventUnitRepository.StoreContext.Dispose();
                }
            }
            catch(Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
