/*
 * Reads and writes EquipmentEventAssociation records through an injected repository whose
 * StoreContext serves as the unit of work. A lookup by id returns the first match or null, and a
 * lookup by equipment event id returns a materialized list. Update and delete reload the stored
 * record by Id, apply the change, and commit through that StoreContext. They return null on
 * success, a fixed not-found text when no record matches, or the message of any caught exception.
 * Disposing the service disposes the repository's StoreContext.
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
    /// Service for EquipmentEventAssociation
    /// </summary>
    public class EquipmentEventAssociationService : IEquipmentEventAssociationService, IDisposable
    {
        #region Private fields
	    /// <summary>
	    /// Set once by the constructor; lookups, writes and disposal all go through it.
	    /// </summary>
	    private IEquipmentEventAssociationRepository _EquipmentEventAssociationRepository;
	    #endregion

        #region Constructors
        /// <summary>
        /// A null repository is rejected here, so later methods rely on the field being set.
        /// </summary>
        public EquipmentEventAssociationService(IEquipmentEventAssociationRepository equipmentEventAssociationRepository)
	    {
            if (equipmentEventAssociationRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            
            _EquipmentEventAssociationRepository = equipmentEventAssociationRepository;
	    }
	    #endregion

        #region IEquipmentEventAssociationService Implement

        /// <summary>
        /// Finds the equipmentEventAssociation with the given id.
        /// </summary>
        /// <param name="id">The id.</param>
        public EquipmentEventAssociation FindEquipmentEventAssociationById(int id)
        {
            EquipmentEventAssociationByIdSpecification spec = new EquipmentEventAssociationByIdSpecification(id);
            // The id is wrapped in a specification, and FirstOrDefault gives null when nothing
            // matches or the first row when several do.
            return _EquipmentEventAssociationRepository.FindEquipmentEventAssociationById(spec).FirstOrDefault();
        }
       
        /// <summary>
        /// Finds the equipmentEventAssociation with the given equipmentEvent id.
        /// </summary>
        /// <param name="equipmentEventId">The id.</param>
        public List<EquipmentEventAssociation> FindEquipmentEventAssociationsByEquipmentEventId(int equipmentEventId)
        {
            // The equipment event id goes to the repository directly, and ToList materializes the
            // result, empty when nothing matches.
            return _EquipmentEventAssociationRepository.FindEquipmentEventAssociationsByEquipmentEventId(equipmentEventId).ToList();
        }

        /// <summary>
        /// Modify the specified equipmentEventAssociation
        /// </summary>
        /// <param name="equipmentEventAssociation">The equipmentEventAssociation.</param>
        public string UpdateEquipmentEventAssociation(EquipmentEventAssociation equipmentEventAssociation)
        {
            // A null argument fails at the Id access within the try and is returned as a message
            // instead of propagating.
            try
            {
                // The commit below must run on the same StoreContext that tracks the reloaded
                // record, so the context is fetched from the repository here.
                IUnitOfWork _storeContext = _EquipmentEventAssociationRepository.StoreContext;
                
                EquipmentEventAssociationByIdSpecification spec = new EquipmentEventAssociationByIdSpecification(equipmentEventAssociation.Id);
                // Changes are applied to the reloaded entity, not the caller's instance; an Id
                // with no stored row returns the not-found text and commits nothing.
                EquipmentEventAssociation tmp = _EquipmentEventAssociationRepository.FindEquipmentEventAssociationById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Name, description, Decimals, Divider and the eight language texts are
                    // copied; any property not assigned here keeps its stored value.
                    tmp.Name = equipmentEventAssociation.Name;
                    tmp.Description = equipmentEventAssociation.Description;
                    tmp.Decimals = equipmentEventAssociation.Decimals;
                    tmp.Divider = equipmentEventAssociation.Divider;
                    tmp.Lang_01_Es_es = equipmentEventAssociation.Lang_01_Es_es;
                    tmp.Lang_02_EN_us = equipmentEventAssociation.Lang_02_EN_us;
                    tmp.Lang_03_TR_tr = equipmentEventAssociation.Lang_03_TR_tr;
                    tmp.Lang_04_FR_fr = equipmentEventAssociation.Lang_04_FR_fr;
                    tmp.Lang_05_DE_de = equipmentEventAssociation.Lang_05_DE_de;
                    tmp.Lang_06_PT_pt = equipmentEventAssociation.Lang_06_PT_pt;
                    tmp.Lang_07_Reserved = equipmentEventAssociation.Lang_07_Reserved;
                    tmp.Lang_08_Reserved = equipmentEventAssociation.Lang_08_Reserved;
                    // Modify registers the change, and the commit with SaveAndCloseConnection then
                    // persists it through the shared context.
                    _EquipmentEventAssociationRepository.Modify(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    // Callers treat a null result as success.
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Exceptions from lookup, modify or commit surface only as this message string.
                return ex.Message;
            }
        }
       
        /// <summary>
        /// Deletes the specified equipmentEventAssociation.
        /// </summary>
        /// <param name="equipmentEventAssociation">The equipmentEventAssociation.</param>
        public string DeleteEquipmentEventAssociation(EquipmentEventAssociation equipmentEventAssociation)
        {
            try
            {
                IUnitOfWork _storeContext = _EquipmentEventAssociationRepository.StoreContext;
                EquipmentEventAssociationByIdSpecification spec = new EquipmentEventAssociationByIdSpecification(equipmentEventAssociation.Id);
                EquipmentEventAssociation tmp = _EquipmentEventAssociationRepository.FindEquipmentEventAssociationById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Deletion removes the reloaded instance and commits straight away, so the
                    // caller's object needs only a correct Id.
                    _EquipmentEventAssociationRepository.Remove(tmp);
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
                // Dispose(true) frees the StoreContext, then SuppressFinalize removes this
                // instance from finalization.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which does nothing here because the StoreContext is
        /// released only on the disposing path.
        /// </summary>
        ~EquipmentEventAssociationService()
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
                    // Both checks guard the disposal; since the context belongs to the repository,
                    // any other holder of that repository loses it as well.
                    if (_EquipmentEventAssociationRepository != null && _EquipmentEventAssociationRepository.StoreContext != null)
                        _EquipmentEventAssociationRepository.StoreContext.Dispose();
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
