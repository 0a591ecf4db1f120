/*
 * Reads and writes EquipmentEvent records through an injected repository whose StoreContext is the
 * unit of work. Lookups go by event id through a specification, or by definition set version or
 * state id directly. An update resolves the related DefinitionSetVersion and optional State
 * through the repository by their Ids, then copies scalar fields and those resolved references
 * onto the reloaded record before committing. Update and delete return null on success, a fixed
 * not-found text, or a caught exception's message. Disposing the service disposes the repository's
 * StoreContext.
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
    /// Service for EquipmentEvent
    /// </summary>
    public class EquipmentEventService : IEquipmentEventService, IDisposable
    {
        #region Private fields
	    /// <summary>
	    /// Assigned only in the constructor and used by every method, including disposal.
	    /// </summary>
	    private IEquipmentEventRepository _EquipmentEventRepository;
	    #endregion

        #region Constructors
        /// <summary>
        /// Rejecting a null repository here lets the other methods skip null checks on the field.
        /// </summary>
        public EquipmentEventService(IEquipmentEventRepository equipmentEventRepository)
	    {
            if (equipmentEventRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            
            _EquipmentEventRepository = equipmentEventRepository;
	    }
	    #endregion

        #region IEquipmentEventService Implement

        /// <summary>
        /// Finds the equipmentEvent with the given id.
        /// </summary>
        /// <param name="id">The id.</param>
        public EquipmentEvent FindEquipmentEventById(int id)
        {
            EquipmentEventByIdSpecification spec = new EquipmentEventByIdSpecification(id);
            // Yields null when no event has this id, and the first one when several do.
            return _EquipmentEventRepository.FindEquipmentEventById(spec).FirstOrDefault();
        }
       
        /// <summary>
        /// Finds the equipmentEvent with the given definitionSetVersion id.
        /// </summary>
        /// <param name="definitionSetVersionId">The id.</param>
        public List<EquipmentEvent> FindEquipmentEventsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // The raw definition set version id goes to the repository, and the result is
            // materialized, empty when nothing matches.
            return _EquipmentEventRepository.FindEquipmentEventsByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }
       
        /// <summary>
        /// Finds the equipmentEvent with the given state id.
        /// </summary>
        /// <param name="stateId">The id.</param>
        public List<EquipmentEvent> FindEquipmentEventsByStateId(int stateId)
        {
            // Same shape as the lookup above, keyed by state id.
            return _EquipmentEventRepository.FindEquipmentEventsByStateId(stateId).ToList();
        }

        /// <summary>
        /// Modify the specified equipmentEvent
        /// </summary>
        /// <param name="equipmentEvent">The equipmentEvent.</param>
        public string UpdateEquipmentEvent(EquipmentEvent equipmentEvent)
        {
            // Every failure in the block, including a null argument or a null DefinitionSetVersion
            // on it, is returned as an exception message.
            try
            {
                IUnitOfWork _storeContext = _EquipmentEventRepository.StoreContext;
                
                EquipmentEventByIdSpecification spec = new EquipmentEventByIdSpecification(equipmentEvent.Id);
                // The stored event is reloaded so that edits apply to the tracked entity rather
                // than to the caller's object.
                EquipmentEvent tmp = _EquipmentEventRepository.FindEquipmentEventById(spec).FirstOrDefault();
                
                // The DefinitionSetVersion is resolved from the argument's Id before the existence
                // check, so this call runs even when no stored event matches.
                DefinitionSetVersion DefinitionSetVersion = this._EquipmentEventRepository.AddDefinitionSetVersion(equipmentEvent.DefinitionSetVersion.Id);
                // State stays null when the incoming event has no State, so assigning it below
                // clears the stored State instead of keeping the old one.
                State State = null;
                if(equipmentEvent.State != null)
                {
                    State = _EquipmentEventRepository.AddStateToRepository(equipmentEvent.State.Id);
                }
                // With no stored event for this Id, the not-found text is returned and nothing is
                // committed.
                if (tmp != null)
                {
                    tmp.Name = equipmentEvent.Name;
                    tmp.Description = equipmentEvent.Description;
                    tmp.EventId = equipmentEvent.EventId;
                    // Both State and DefinitionSetVersion take the repository-resolved instances,
                    // so only the Ids on the argument's related objects are used.
                    tmp.State = State;
                    tmp.Lang_01_Es_es = equipmentEvent.Lang_01_Es_es;
                    tmp.Lang_02_EN_us = equipmentEvent.Lang_02_EN_us;
                    tmp.Lang_03_TR_tr = equipmentEvent.Lang_03_TR_tr;
                    tmp.Lang_04_FR_fr = equipmentEvent.Lang_04_FR_fr;
                    tmp.Lang_05_DE_de = equipmentEvent.Lang_05_DE_de;
                    tmp.Lang_06_PT_pt = equipmentEvent.Lang_06_PT_pt;
                    tmp.Lang_07_Reserved = equipmentEvent.Lang_07_Reserved;
                    tmp.Lang_08_Reserved = equipmentEvent.Lang_08_Reserved;
                    // Any property not assigned in this block keeps its stored value.
                    tmp.GuidMaster = equipmentEvent.GuidMaster;
                    tmp.ProfileId = equipmentEvent.ProfileId;
                    tmp.DefinitionSetVersion = DefinitionSetVersion;
                    // Modify registers the change, and the commit with SaveAndCloseConnection then
                    // persists it through the shared StoreContext.
                    _EquipmentEventRepository.Modify(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Callers detect failure only by a non-null return, since the exception is not
                // rethrown.
                return ex.Message;
            }
        }
       
        /// <summary>
        /// Deletes the specified equipmentEvent.
        /// </summary>
        /// <param name="equipmentEvent">The equipmentEvent.</param>
        public string DeleteEquipmentEvent(EquipmentEvent equipmentEvent)
        {
            try
            {
                IUnitOfWork _storeContext = _EquipmentEventRepository.StoreContext;
                EquipmentEventByIdSpecification spec = new EquipmentEventByIdSpecification(equipmentEvent.Id);
                EquipmentEvent tmp = _EquipmentEventRepository.FindEquipmentEventById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // The reloaded instance is removed and committed immediately; the caller's
                    // object needs only a matching Id.
                    _EquipmentEventRepository.Remove(tmp);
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
                // Releases the StoreContext, then keeps the finalizer from running for this
                // instance.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalization passes false, so the StoreContext is left alone on this path.
        /// </summary>
        ~EquipmentEventService()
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
                    // The StoreContext is owned through the repository, so disposing it here
                    // affects any other code sharing that repository.
                    if (_EquipmentEventRepository != null && _EquipmentEventRepository.StoreContext != null)
                        _EquipmentEventRepository.StoreContext.Dispose();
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
