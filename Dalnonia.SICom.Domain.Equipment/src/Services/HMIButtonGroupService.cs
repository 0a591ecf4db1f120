/*
 * Provides lookup, update and delete of HMI button groups on top of an injected repository, which
 * also hands out the store context used as the unit of work. Lookups wrap an id in a specification
 * or pass a production equipment version id straight through. Updates and deletes first reload the
 * stored group by Id, change or remove it, then commit with the SaveChanges option. They report
 * the outcome as a string instead of throwing: null means success. Disposing the service disposes
 * the repository's store context.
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
    public class HMIButtonGroupService : IHMIButtonGroupService
    {
        #region Private Members
        
        /// <summary>
        /// Set once by the constructor. Its StoreContext serves both as the unit of work for
        /// commits and as the object released in Dispose(true).
        /// </summary>
        private IHMIButtonGroupRepository _HMIButtonGroupRepository;

        #endregion

        #region Constructors

        public HMIButtonGroupService(IHMIButtonGroupRepository buttonGroupRepository)
        {
            // A null repository is rejected at construction with the resource message, so the
            // other members use the field without checking it.
            if (buttonGroupRepository == null) throw new System.ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            _HMIButtonGroupRepository = buttonGroupRepository;
        }

        #endregion
        #region IHMIButtonGroupService
        
        /// <summary>
        /// Wraps the id in a specification and takes the first match, or null when no group
        /// matches.
        /// </summary>
        public HMIButtonGroup FindButtonGroupById(int id)
        {
            var HMIButtonGroupByIdSpecification = new HMIButtonGroupByIdSpecification(id);
            var group = _HMIButtonGroupRepository.FindHMIButtonGroupById(HMIButtonGroupByIdSpecification).FirstOrDefault();

            return group;
        }

        public List<HMIButtonGroup> FindButtonGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // Passes the raw id to the repository without a specification and copies the results
            // into a new list, which is empty when nothing matches.
            var group = _HMIButtonGroupRepository.FindHMIButtonGroupByProductionEquipmentVersion(productionEquipmentVersionId).ToList();
            return group;
        }

        public string UpdateButtonGroup(HMIButtonGroup buttonGroup)
        {
            // Errors come back as the return value. Null means the change was committed, "No
            // Encontrado." means no stored group has the given Id, and any exception comes back as
            // its message. That includes one from a null argument, since buttonGroup.Id is read
            // inside the try.
            try
            {
                var _IUnitOfWork = _HMIButtonGroupRepository.StoreContext;

                // The stored entity is loaded and edited rather than the passed object being
                // saved, so only the fields copied below change; Id and anything not listed keep
                // their stored values.
                var findButtonGroup = _HMIButtonGroupRepository.FindHMIButtonGroupById(new HMIButtonGroupByIdSpecification(buttonGroup.Id)).FirstOrDefault();

                if (findButtonGroup != null)
                {

                    findButtonGroup.Name = buttonGroup.Name;
                    findButtonGroup.Description = buttonGroup.Description;
                    findButtonGroup.Position = buttonGroup.Position;
                    findButtonGroup.Guid = buttonGroup.Guid;
                    findButtonGroup.Lang_01_Es_es = buttonGroup.Lang_01_Es_es;
                    findButtonGroup.Lang_02_EN_us = buttonGroup.Lang_02_EN_us;
                    findButtonGroup.Lang_03_TR_tr = buttonGroup.Lang_03_TR_tr;
                    findButtonGroup.Lang_04_FR_fr = buttonGroup.Lang_04_FR_fr;
                    findButtonGroup.Lang_05_DE_de = buttonGroup.Lang_05_DE_de;
                    findButtonGroup.Lang_06_PT_pt = buttonGroup.Lang_06_PT_pt;
                    findButtonGroup.Lang_07_Reserved = buttonGroup.Lang_07_Reserved;
                    findButtonGroup.Lang_08_Reserved = buttonGroup.Lang_08_Reserved;

                    // Modify marks the loaded entity as changed before Commit writes through the
                    // same store context; swapping the two steps would commit without this change.
                    _HMIButtonGroupRepository.Modify(findButtonGroup);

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

        public string DeleteButtonGroup(HMIButtonGroup buttonGroup)
        {
            // Same result contract as the update: null when removed and committed, "No
            // Encontrado." when the Id has no stored group, otherwise the exception message.
            try
            {
                var _IUnitOfWork = _HMIButtonGroupRepository.StoreContext;
                
                var findButtonGroup = _HMIButtonGroupRepository.FindHMIButtonGroupById(new HMIButtonGroupByIdSpecification(buttonGroup.Id)).FirstOrDefault();

                if (findButtonGroup != null)
                {
                    _HMIButtonGroupRepository.Remove(findButtonGroup);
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
                // SuppressFinalize runs only after Dispose(true) returns, so a failure while
                // disposing leaves the finalizer registered.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~HMIButtonGroupService()
        {
            // The finalizer passes false, which releases nothing, because the store context is a
            // managed object reached through the repository.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Disposes the repository's store context, so this service cannot commit after
                    // Dispose even though it still holds the repository.
                    if (_HMIButtonGroupRepository != null && _HMIButtonGroupRepository.StoreContext != null)
                        _HMIButtonGroupRepository.StoreContext.Dispose();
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
