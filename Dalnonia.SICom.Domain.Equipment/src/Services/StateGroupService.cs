/*
 * Reads StateGroup entities through a state group repository and updates or deletes one stored
 * group, committing through the repository's StoreContext. The finders cover lookup by Id through
 * a specification, every group, groups for a production equipment version, and groups for a
 * command name; list results are materialised with ToList. Update and delete first reload the
 * stored group by the incoming Id. They return null on success, a fixed not-found text, or an
 * exception message, rather than throwing. Disposing the service disposes the repository's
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
    public class StateGroupService : IStateGroupService
    {
        /// <summary>
        /// Assigned once in the constructor. Its StoreContext is the unit of work committed by the
        /// write methods and released on dispose.
        /// </summary>
        private IStateGroupRepository _StateGroupRepository;

        /// <summary>
        /// A null repository is rejected here, so the other members use the field unchecked.
        /// </summary>
        public StateGroupService(IStateGroupRepository stateGroupRepository)
        {
            if (stateGroupRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._StateGroupRepository = stateGroupRepository;
        }

        public StateGroup FindStateGroupById(int id)
        {
            var specification = new StateGroupByIdSpecification(id);
            // Null when no group has this Id.
            var stateGroup = _StateGroupRepository.FindStateGroupById(specification).FirstOrDefault();
            return stateGroup;
        }

        public List<StateGroup> FindStateGroup()
        {
            // Returns whatever the repository's unfiltered FindStateGroup yields, copied into a
            // new list.
            var stateGroups = _StateGroupRepository.FindStateGroup().ToList();
            return stateGroups;
        }

        public List<StateGroup> FindStateGroupFilter(int productionEquipmentVersionId)
        {
            var stateGroups = _StateGroupRepository.FindStateGroupFilter(productionEquipmentVersionId).ToList();
            return stateGroups;
        }

        /// <summary>
        /// Matching on the command name is done entirely by the repository; this method only
        /// materialises the result.
        /// </summary>
        public List<StateGroup> FindStateGroupsByCommandName(string commandName)
        {
            var stateGroups = _StateGroupRepository.FindStateGroupsByCommandName(commandName).ToList();
            return stateGroups;
        }

        /// <summary>
        /// Only the Id of stateGroup is used for lookup, and only the five fields below are
        /// copied.
        /// </summary>
        public string UpdateStateGroup(StateGroup stateGroup)
        {
            // Any exception, including one from a null stateGroup, is caught below and returned as
            // its message.
            try
            {
                var unitOfWork = _StateGroupRepository.StoreContext;
                var storedStateGroup = _StateGroupRepository.FindStateGroupById(new StateGroupByIdSpecification(stateGroup.Id)).FirstOrDefault();
                if (storedStateGroup != null)
                {
                    storedStateGroup.Name = stateGroup.Name;
                    storedStateGroup.Description = stateGroup.Description;
                    storedStateGroup.Position = stateGroup.Position;
                    storedStateGroup.ModbusAddres = stateGroup.ModbusAddres;
                    storedStateGroup.CommandName = stateGroup.CommandName;
                    // Modify marks the stored group as changed; the Commit that follows saves it.
                    _StateGroupRepository.Modify(storedStateGroup);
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
                // A non-null return always means the change was not applied as requested.
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes the stored group found by Id, not the passed-in instance, then commits. The
        /// return values match UpdateStateGroup: null, the not-found text, or an exception message.
        /// </summary>
        public string DeleteStateGroup(StateGroup stateGroup)
        {
            try
            {
                var unitOfWork = _StateGroupRepository.StoreContext;
                var storedStateGroup = _StateGroupRepository.FindStateGroupById(new StateGroupByIdSpecification(stateGroup.Id)).FirstOrDefault();
                if (storedStateGroup != null)
                {
                    _StateGroupRepository.Remove(storedStateGroup);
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
        ~StateGroupService()
        {
            // With disposing false nothing is done, so the finalizer releases no resources.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the repository's StoreContext only on an explicit Dispose(), and only when both
        /// the repository and its context are non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_StateGroupRepository != null && _StateGroupRepository.StoreContext != null)
                    {
                        _StateGroupRepository.StoreContext.Dispose();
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
