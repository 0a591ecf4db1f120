/*
 * Reads SettingGroup entities through a setting group repository and updates or deletes one stored
 * group, committing through the repository's StoreContext. A lookup by Id goes through a
 * SettingGroupByIdSpecification and gives null when nothing matches. The per-version lookup passes
 * its raw key and returns a new list. Update and delete reload the stored group by the incoming Id
 * before touching it, and report their result as a string instead of throwing: null for success.
 * Disposing the service also disposes the repository's StoreContext.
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
    public class SettingGroupService : ISettingGroupService
    {
        /// <summary>
        /// Assigned only in the constructor. Its StoreContext supplies the commit for updates and
        /// deletes and is disposed with the service.
        /// </summary>
        private ISettingGroupRepository _SettingGroupRepository;

        /// <summary>
        /// A null repository fails here, so later members can use the field without a check.
        /// </summary>
        public SettingGroupService(ISettingGroupRepository settingGroupRepository)
        {
            if (settingGroupRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._SettingGroupRepository = settingGroupRepository;
        }

        public SettingGroup FindSettingGroupById(int id)
        {
            var specification = new SettingGroupByIdSpecification(id);
            // Null when no group has this Id.
            var settingGroup = _SettingGroupRepository.FindSettingGroupById(specification).FirstOrDefault();
            return settingGroup;
        }

        /// <summary>
        /// ToList runs the repository query at call time and hands back a new list.
        /// </summary>
        public List<SettingGroup> FindSettingGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            var settingGroups = _SettingGroupRepository.FindSettingGroupByProductionEquipmentVersion(productionEquipmentVersionId).ToList();
            return settingGroups;
        }

        /// <summary>
        /// Loads the stored group by the incoming Id and copies name, description, position and the
        /// eight language texts onto it; any other field of the incoming object is ignored.
        /// Example: if Id 5 exists, the call commits and returns null; if it does not, it returns
        /// the fixed not-found text; a thrown exception becomes its message.
        /// </summary>
        public string UpdateSettingGroup(SettingGroup settingGroup)
        {
            try
            {
                var unitOfWork = _SettingGroupRepository.StoreContext;
                var storedSettingGroup = _SettingGroupRepository.FindSettingGroupById(new SettingGroupByIdSpecification(settingGroup.Id)).FirstOrDefault();
                if (storedSettingGroup != null)
                {
                    storedSettingGroup.Name = settingGroup.Name;
                    storedSettingGroup.Description = settingGroup.Description;
                    storedSettingGroup.Position = settingGroup.Position;
                    storedSettingGroup.Lang_01_Es_es = settingGroup.Lang_01_Es_es;
                    storedSettingGroup.Lang_02_EN_us = settingGroup.Lang_02_EN_us;
                    storedSettingGroup.Lang_03_TR_tr = settingGroup.Lang_03_TR_tr;
                    storedSettingGroup.Lang_04_FR_fr = settingGroup.Lang_04_FR_fr;
                    storedSettingGroup.Lang_05_DE_de = settingGroup.Lang_05_DE_de;
                    storedSettingGroup.Lang_06_PT_pt = settingGroup.Lang_06_PT_pt;
                    storedSettingGroup.Lang_07_Reserved = settingGroup.Lang_07_Reserved;
                    storedSettingGroup.Lang_08_Reserved = settingGroup.Lang_08_Reserved;
                    // Modify marks the stored entity as changed; the following Commit on the same
                    // StoreContext is what saves it.
                    _SettingGroupRepository.Modify(storedSettingGroup);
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
                // Failures become return values, so a non-null string is the only sign the call
                // did not succeed.
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes the stored group found by Id, not the passed-in instance, and then commits. It
        /// returns null, the not-found text or an exception message, as UpdateSettingGroup does.
        /// </summary>
        public string DeleteSettingGroup(SettingGroup settingGroup)
        {
            try
            {
                var unitOfWork = _SettingGroupRepository.StoreContext;
                var storedSettingGroup = _SettingGroupRepository.FindSettingGroupById(new SettingGroupByIdSpecification(settingGroup.Id)).FirstOrDefault();
                if (storedSettingGroup != null)
                {
                    _SettingGroupRepository.Remove(storedSettingGroup);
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
        ~SettingGroupService()
        {
            // Runs with disposing false, so the method does nothing and the finalizer releases no
            // resources.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the repository's StoreContext only on an explicit Dispose() call, and only when
        /// both the repository and its context are non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_SettingGroupRepository != null && _SettingGroupRepository.StoreContext != null)
                    {
                        _SettingGroupRepository.StoreContext.Dispose();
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
