/*
 * Provides lookup, update and delete of measure configuration groups over an injected repository
 * that also exposes the store context used as the unit of work. A lookup by id goes through a
 * specification, and a lookup by production equipment version id passes the raw id. Update and
 * delete always reload the stored group by the incoming Id before changing or removing it, then
 * commit with SaveChanges. Both return null on success, a fixed not-found text or an exception
 * message, so callers must check the string rather than catch. Dispose(true) disposes the
 * repository's store context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class MeasureConfigurationGroupService : IMeasureConfigurationGroupService
    {
        #region Private Members
        
        /// <summary>
        /// Assigned only in the constructor. Every commit and the final dispose go through its
        /// StoreContext.
        /// </summary>
        private IMeasureConfigurationGroupRepository _MeasureConfigurationGroupRepository;

        #endregion

        #region Constructors

        public MeasureConfigurationGroupService(IMeasureConfigurationGroupRepository MeasureGroupRepository)
        {
            // Construction fails on a null repository with the resource message, so later members
            // may use the field directly.
            if (MeasureGroupRepository == null) throw new System.ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            _MeasureConfigurationGroupRepository = MeasureGroupRepository;
        }

        #endregion
        #region IMeasureConfigurationGroupService
        
        /// <summary>
        /// Takes the first group matching the id specification; returns null when there is none.
        /// </summary>
        public MeasureConfigurationGroup FindMeasureConfigurationGroupById(int id)
        {
            var MeasureConfigurationGroupByIdSpecification = new MeasureConfigurationGroupByIdSpecification(id);
            var group = _MeasureConfigurationGroupRepository.FindMeasureConfigurationGroupById(MeasureConfigurationGroupByIdSpecification).FirstOrDefault();

            return group;
        }

        public List<MeasureConfigurationGroup> FindMeasureConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // The production equipment version id goes to the repository without a specification;
            // the results are copied into a new list, which is empty on no match.
            var group = _MeasureConfigurationGroupRepository.FindMeasureConfigurationGroupByProductionEquipmentVersion(productionEquipmentVersionId).ToList();
            return group;
        }

        public string UpdateMeasureConfigurationGroup(MeasureConfigurationGroup MeasureConfigurationGroup)
        {
            // Nothing thrown here reaches the caller. Null means saved, "No Encontrado." means no
            // stored group has that Id, and any exception, including a null argument whose Id is
            // read inside the try, returns its message.
            try
            {
                var _IUnitOfWork = _MeasureConfigurationGroupRepository.StoreContext;

                // Updating the reloaded entity, not the argument, means only the fields copied
                // below change and the stored Id and other properties stay as loaded.
                var findMeasureConfigurationGroup = _MeasureConfigurationGroupRepository.FindMeasureConfigurationGroupById(new MeasureConfigurationGroupByIdSpecification(MeasureConfigurationGroup.Id)).FirstOrDefault();

                if (findMeasureConfigurationGroup != null)
                {

                    findMeasureConfigurationGroup.Name = MeasureConfigurationGroup.Name;
                    findMeasureConfigurationGroup.Description = MeasureConfigurationGroup.Description;
                    findMeasureConfigurationGroup.Position = MeasureConfigurationGroup.Position;
                    findMeasureConfigurationGroup.Guid = MeasureConfigurationGroup.Guid;
                    findMeasureConfigurationGroup.Lang_01_ES_es = MeasureConfigurationGroup.Lang_01_ES_es;
                    findMeasureConfigurationGroup.Lang_02_EN_us = MeasureConfigurationGroup.Lang_02_EN_us;
                    findMeasureConfigurationGroup.Lang_03_TR_tr = MeasureConfigurationGroup.Lang_03_TR_tr;
                    findMeasureConfigurationGroup.Lang_04_FR_fr = MeasureConfigurationGroup.Lang_04_FR_fr;
                    findMeasureConfigurationGroup.Lang_05_DE_de = MeasureConfigurationGroup.Lang_05_DE_de;
                    findMeasureConfigurationGroup.Lang_06_PT_pt = MeasureConfigurationGroup.Lang_06_PT_pt;
                    findMeasureConfigurationGroup.Lang_07_Reserved = MeasureConfigurationGroup.Lang_07_Reserved;
                    findMeasureConfigurationGroup.Lang_08_Reserved = MeasureConfigurationGroup.Lang_08_Reserved;

                    // Modify must run before Commit so the copied values are included when the
                    // store context saves.
                    _MeasureConfigurationGroupRepository.Modify(findMeasureConfigurationGroup);

                    _IUnitOfWork.Commit(CommitOption.SaveChanges);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        public string DeleteMeasureConfigurationGroup(MeasureConfigurationGroup MeasureConfigurationGroup)
        {
            // Same string contract as the update: null when the stored group was removed and
            // committed, "No Encontrado." when the Id has no match, or the exception message.
            try
            {
                var _IUnitOfWork = _MeasureConfigurationGroupRepository.StoreContext;
                
                var findMeasureConfigurationGroup = _MeasureConfigurationGroupRepository.FindMeasureConfigurationGroupById(new MeasureConfigurationGroupByIdSpecification(MeasureConfigurationGroup.Id)).FirstOrDefault();

                if (findMeasureConfigurationGroup != null)
                {
                    // The entity removed is the one loaded from the repository, not the argument,
                    // so only the argument's Id is used.
                    _MeasureConfigurationGroupRepository.Remove(findMeasureConfigurationGroup);
                    _IUnitOfWork.Commit(CommitOption.SaveChanges);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }

        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            try
            {
                // Dispose(true) releases the store context; SuppressFinalize follows only if that
                // call succeeds.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~MeasureConfigurationGroupService()
        {
            // Passes false, so the finalizer disposes nothing.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Both the repository and its StoreContext are checked for null before the
                    // context is disposed. After this, the service cannot commit further changes.
                    if (_MeasureConfigurationGroupRepository != null && _MeasureConfigurationGroupRepository.StoreContext != null)
                        _MeasureConfigurationGroupRepository.StoreContext.Dispose();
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
