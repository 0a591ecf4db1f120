/*
 * Reads StateItem entities through a state item repository and updates or deletes one stored item,
 * saving through the repository's StoreContext. Two lookups by state exist: one through a
 * StateItemByStateIdSpecification, the other passing the raw state Id to a separate repository
 * method. Lookup by Id takes the first match through a StateItemByIdSpecification. Update and
 * delete reload the stored item by the incoming Id, change or remove it, and commit, reporting
 * null on success or a message string otherwise. Disposing the service disposes the repository's
 * StoreContext.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

#endregion

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class StateItemService : IStateItemService
    {
        /// <summary>
        /// Set only in the constructor. Its StoreContext is committed by the write methods and
        /// disposed with the service.
        /// </summary>
        private IStateItemRepository _StateItemRepository;

        /// <summary>
        /// Rejects a null repository so that later members can rely on the field.
        /// </summary>
        public StateItemService(IStateItemRepository stateItemRepository)
        {
            if (stateItemRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._StateItemRepository = stateItemRepository;
        }

        /// <summary>
        /// Goes through the specification and FindStateItemInState; FindStatesItemsByStateId below
        /// reaches a different repository method with the raw Id. ToList runs the query now and
        /// hands back a new list.
        /// </summary>
        public List<StateItem> FindStatesItemsByStateSetId(int id)
        {
            var specification = new StateItemByStateIdSpecification(id);
            var statesItems = _StateItemRepository.FindStateItemInState(specification).ToList();
            return statesItems;
        }

        public StateItem FindStateItemById(int id)
        {
            var specification = new StateItemByIdSpecification(id);
            // FirstOrDefault yields null when no item has this Id.
            var stateItem = _StateItemRepository.FindStateItemById(specification).FirstOrDefault();
            return stateItem;
        }

        public List<StateItem> FindStatesItemsByStateId(int stateId)
        {
            var statesItems = _StateItemRepository.FindStatesItemsByStateId(stateId).ToList();
            return statesItems;
        }

        /// <summary>
        /// Copies name, description, position, bit, Guid, both default flags, the eight language
        /// texts and GuidMaster onto the stored item loaded by Id. Example: for an existing Id it
        /// commits and returns null; for an unknown Id it returns the fixed not-found text; a
        /// thrown exception becomes its message.
        /// </summary>
        public string UpdateStateItem(StateItem stateItem)
        {
            try
            {
                var unitOfWork = _StateItemRepository.StoreContext;
                var storedStateItem = _StateItemRepository.FindStateItemById(new StateItemByIdSpecification(stateItem.Id)).FirstOrDefault();
                if (storedStateItem != null)
                {
                    storedStateItem.Name = stateItem.Name;
                    storedStateItem.Description = stateItem.Description;
                    storedStateItem.Position = stateItem.Position;
                    storedStateItem.Bit = stateItem.Bit;
                    storedStateItem.Guid = stateItem.Guid;
                    storedStateItem.DefaultFlagUp = stateItem.DefaultFlagUp;
                    storedStateItem.DefaultFlagDown = stateItem.DefaultFlagDown;
                    storedStateItem.Lang_01_Es_es = stateItem.Lang_01_Es_es;
                    storedStateItem.Lang_02_EN_us = stateItem.Lang_02_EN_us;
                    storedStateItem.Lang_03_TR_tr = stateItem.Lang_03_TR_tr;
                    storedStateItem.Lang_04_FR_fr = stateItem.Lang_04_FR_fr;
                    storedStateItem.Lang_05_DE_de = stateItem.Lang_05_DE_de;
                    storedStateItem.Lang_06_PT_pt = stateItem.Lang_06_PT_pt;
                    storedStateItem.Lang_07_Reserved = stateItem.Lang_07_Reserved;
                    storedStateItem.Lang_08_Reserved = stateItem.Lang_08_Reserved;
                    storedStateItem.GuidMaster = stateItem.GuidMaster;
                    // Modify marks the stored item as changed; nothing is saved until the Commit
                    // on the next line.
                    _StateItemRepository.Modify(storedStateItem);
                    unitOfWork.Commit(CommitOption.SaveChanges);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Errors become the return value, so callers must check for a non-null string to
                // detect failure.
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes the stored item found by Id, not the passed-in instance, then commits, with the
        /// same null, not-found or exception-message result as UpdateStateItem.
        /// </summary>
        public string DeleteStateItem(StateItem stateItem)
        {
            try
            {
                var unitOfWork = _StateItemRepository.StoreContext;
                var storedStateItem = _StateItemRepository.FindStateItemById(new StateItemByIdSpecification(stateItem.Id)).FirstOrDefault();
                if (storedStateItem != null)
                {
                    _StateItemRepository.Remove(storedStateItem);
                    unitOfWork.Commit(CommitOption.SaveChanges);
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

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Destructor 
        ~StateItemService()
        {
            // Runs with disposing false, which skips the only branch, so nothing is released here.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the repository's StoreContext only when called from Dispose(), and only if both
        /// the repository and its context are non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_StateItemRepository != null && _StateItemRepository.StoreContext != null)
                    {
                        _StateItemRepository.StoreContext.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
