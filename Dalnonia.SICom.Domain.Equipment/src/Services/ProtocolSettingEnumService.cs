/*
 * Manages protocol setting enums through an injected repository whose store context is the unit of
 * work. It finds an enum by id through a specification, or lists enums through two repository
 * calls that take no argument, one of which is named for including items. An update reloads the
 * stored enum by Id and copies only Name and Guid before committing. A delete reloads the enum and
 * removes it, and Dispose(true) disposes the store context.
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
    public class ProtocolSettingEnumService : IProtocolSettingEnumService
    {
        #region Private Members
        
        /// <summary>
        /// Assigned only by the constructor; commits and disposal both go through its StoreContext.
        /// </summary>
        private IProtocolSettingEnumRepository _ProtocolSettingEnumRepository;

        #endregion

        #region Constructors

        public ProtocolSettingEnumService(IProtocolSettingEnumRepository protocolSettingEnumRepository)
        {
            // Construction fails on a null repository with the resource message, so the members
            // below use the field without checks.
            if (protocolSettingEnumRepository == null) throw new System.ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            _ProtocolSettingEnumRepository = protocolSettingEnumRepository;
        }

        #endregion
        #region IProtocolSettingEnumService
        
        public ProtocolSettingEnum FindProtocolSettingEnumById(int id)
        {
            var protocolSettingEnumByIdSpecification = new ProtocolSettingEnumByIdSpecification(id);
            // First match for the id specification, or null when no enum has that id.
            var protocolSettingEnum = _ProtocolSettingEnumRepository.FindProtocolSettingEnumById(protocolSettingEnumByIdSpecification).FirstOrDefault();

            return protocolSettingEnum;
        }

        public List<ProtocolSettingEnum> FindProtocolSettingEnums()
        {
            // Takes no filter and copies whatever the repository returns into a new list.
            var protocolSettingEnums = _ProtocolSettingEnumRepository.FindProtocolSettingEnums().ToList();
            return protocolSettingEnums;
        }

        public List<ProtocolSettingEnum> FindProtocolSettingEnumsWithItems()
        {
            // Calls a separate repository method from FindProtocolSettingEnums; what is loaded
            // alongside each enum is decided there.
            var protocolSettingEnums = _ProtocolSettingEnumRepository.FindProtocolSettingEnumsWithItems().ToList();
            return protocolSettingEnums;
        }

        public string UpdateProtocolSettingEnum(ProtocolSettingEnum protocolSettingEnum)
        {
            // Null means committed, "No Encontrado." means no stored enum has the Id, and any
            // exception, such as one from a null argument, comes back as its message.
            try
            {
                var _IUnitOfWork = _ProtocolSettingEnumRepository.StoreContext;

                var findProtocolSettingEnum = _ProtocolSettingEnumRepository.FindProtocolSettingEnumById(new ProtocolSettingEnumByIdSpecification(protocolSettingEnum.Id)).FirstOrDefault();

                if (findProtocolSettingEnum != null)
                {
                    // Only Name and Guid are copied onto the reloaded entity; every other stored
                    // property is left as loaded.
                    findProtocolSettingEnum.Name = protocolSettingEnum.Name;
                    findProtocolSettingEnum.Guid = protocolSettingEnum.Guid;

                    // Modify must come before Commit so the change is included in the SaveChanges
                    // write.
                    _ProtocolSettingEnumRepository.Modify(findProtocolSettingEnum);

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

        public string DeleteProtocolSettingEnum(ProtocolSettingEnum protocolSettingEnum) 
        {
            // Same string contract as the update: null after removal and commit, the not-found
            // text, or the exception message.
            try
            {
                var _IUnitOfWork = _ProtocolSettingEnumRepository.StoreContext;

                var findProtocolSetting = _ProtocolSettingEnumRepository.FindProtocolSettingEnumById(new ProtocolSettingEnumByIdSpecification(protocolSettingEnum.Id)).FirstOrDefault();

                if (findProtocolSetting != null)
                {
                    _ProtocolSettingEnumRepository.Remove(findProtocolSetting);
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
                // Dispose(true) releases the store context before SuppressFinalize; a failure is
                // rethrown and skips the suppression.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~ProtocolSettingEnumService()
        {
            // Passes false, so the finalizer releases nothing.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Disposes the repository's store context, so no further updates or deletes
                    // can commit through this service.
                    if (_ProtocolSettingEnumRepository != null && _ProtocolSettingEnumRepository.StoreContext != null)
                        _ProtocolSettingEnumRepository.StoreContext.Dispose();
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
