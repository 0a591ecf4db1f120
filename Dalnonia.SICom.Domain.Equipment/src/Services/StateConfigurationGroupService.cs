/*
 * Reads StateConfigurationGroup entities through their repository and updates or deletes one
 * stored group, saving through the repository's StoreContext. Lookup by Id uses a
 * StateConfigurationGroupByIdSpecification and takes the first match. Lookup by production
 * equipment version passes the raw key and materialises a list. Both write methods reload the
 * stored group by the incoming Id, change or remove that instance, then commit. They return null
 * on success and a message string otherwise, never throwing for lookup or storage failures.
 * Dispose hands the repository's StoreContext to its own Dispose, ending further use of the
 * repository.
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
    public class StateConfigurationGroupService : IStateConfigurationGroupService
    {
        /// <summary>
        /// Set only in the constructor. Its StoreContext is both the unit of work committed by
        /// updates and deletes and the resource released on dispose.
        /// </summary>
        private IStateConfigurationGroupRepository _StateConfigurationGroupRepository;

        /// <summary>
        /// Fails fast on a null repository, so no member needs to check the field again.
        /// </summary>
        public StateConfigurationGroupService(IStateConfigurationGroupRepository stateGroupRepository)
        {
            if (stateGroupRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _StateConfigurationGroupRepository = stateGroupRepository;
        }

        public StateConfigurationGroup FindStateConfigurationGroupById(int id)
        {
            var specification = new StateConfigurationGroupByIdSpecification(id);
            // FirstOrDefault gives null when no group matches the Id.
            var stateConfigurationGroup = _StateConfigurationGroupRepository.FindStateConfigurationGroupById(specification).FirstOrDefault();
            return stateConfigurationGroup;
        }

        public List<StateConfigurationGroup> FindStateConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // ToList executes the query immediately and hands back a new list.
            var stateConfigurationGroup = _StateConfigurationGroupRepository.FindStateConfigurationGroupByProductionEquipmentVersion(productionEquipmentVersionId).ToList();
            return stateConfigurationGroup;
        }

        /// <summary>
        /// Copies name, description, position, Guid and the eight language texts from the incoming
        /// group onto the stored one; other fields of the incoming object are not written. Result:
        /// null after a successful commit, the fixed not-found text for an unknown Id, or an
        /// exception's message.
        /// </summary>
        public string UpdateStateConfigurationGroup(StateConfigurationGroup stateConfigurationGroup)
        {
            try
            {
                var unitOfWork = _StateConfigurationGroupRepository.StoreContext;
                // The stored instance, not the incoming object, is what gets modified, so the
                // repository saves an entity it already holds.
                var storedStateConfigurationGroup = _StateConfigurationGroupRepository.FindStateConfigurationGroupById(new StateConfigurationGroupByIdSpecification(stateConfigurationGroup.Id)).FirstOrDefault();
                if (storedStateConfigurationGroup != null)
                {
                    storedStateConfigurationGroup.Name = stateConfigurationGroup.Name;
                    storedStateConfigurationGroup.Description = stateConfigurationGroup.Description;
                    storedStateConfigurationGroup.Position = stateConfigurationGroup.Position;
                    storedStateConfigurationGroup.Guid = stateConfigurationGroup.Guid;
                    storedStateConfigurationGroup.Lang_01_ES_es = stateConfigurationGroup.Lang_01_ES_es;
                    storedStateConfigurationGroup.Lang_02_EN_us = stateConfigurationGroup.Lang_02_EN_us;
                    storedStateConfigurationGroup.Lang_03_TR_tr = stateConfigurationGroup.Lang_03_TR_tr;
                    storedStateConfigurationGroup.Lang_04_FR_fr = stateConfigurationGroup.Lang_04_FR_fr;
                    storedStateConfigurationGroup.Lang_05_DE_de = stateConfigurationGroup.Lang_05_DE_de;
                    storedStateConfigurationGroup.Lang_06_PT_pt = stateConfigurationGroup.Lang_06_PT_pt;
                    storedStateConfigurationGroup.Lang_07_Reserved = stateConfigurationGroup.Lang_07_Reserved;
                    storedStateConfigurationGroup.Lang_08_Reserved = stateConfigurationGroup.Lang_08_Reserved;
                    // Modify only flags the change; the Commit below it on the same StoreContext
                    // saves it.
                    _StateConfigurationGroupRepository.Modify(storedStateConfigurationGroup);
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
                // A null argument or a storage error ends here as a returned message, so callers
                // must treat any non-null result as failure.
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes the stored group found by Id rather than the passed-in object, then commits. It
        /// returns null, the not-found text or an exception message, like
        /// UpdateStateConfigurationGroup.
        /// </summary>
        public string DeleteStateConfigurationGroup(StateConfigurationGroup stateConfigurationGroup)
        {
            try
            {
                var unitOfWork = _StateConfigurationGroupRepository.StoreContext;
                var storedStateConfigurationGroup = _StateConfigurationGroupRepository.FindStateConfigurationGroupById(new StateConfigurationGroupByIdSpecification(stateConfigurationGroup.Id)).FirstOrDefault();
                if (storedStateConfigurationGroup != null)
                {
                    _StateConfigurationGroupRepository.Remove(storedStateConfigurationGroup);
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
        ~StateConfigurationGroupService()
        {
            // Passes disposing as false, which skips the only branch, so the finalizer releases
            // nothing.
            Dispose(false);
        }

        /// <summary>
        /// Only an explicit Dispose() reaches the StoreContext disposal, and only when both the
        /// repository and its context are non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_StateConfigurationGroupRepository != null && _StateConfigurationGroupRepository.StoreContext != null)
                    {
                        _StateConfigurationGroupRepository.StoreContext.Dispose();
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
