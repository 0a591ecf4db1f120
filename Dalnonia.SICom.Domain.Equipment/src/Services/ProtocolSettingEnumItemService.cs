/*
 * Handles the items of a protocol setting enum through an injected repository that also exposes
 * the store context used to commit. Items are found by their own id or by the id of their parent
 * enum, both through specifications. Updates reload the stored item by Id, copy its names,
 * language texts, value, position, visibility and enum-child fields, then commit. Deletes reload
 * the item by Id, remove it, then commit. Both return null on success and a text otherwise, and
 * disposing the service disposes the store context.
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
    public class ProtocolSettingEnumItemService : IProtocolSettingEnumItemService
    {
        #region Private Members
        
        /// <summary>
        /// Set once in the constructor; its StoreContext is the unit of work for commits and is
        /// disposed in Dispose(true).
        /// </summary>
        private IProtocolSettingEnumItemRepository _ProtocolSettingEnumItemRepository;

        #endregion

        #region Constructors

        public ProtocolSettingEnumItemService(IProtocolSettingEnumItemRepository protocolSettingItemRepository)
        {
            // A null repository is rejected at construction with the resource message, so the
            // members below never null-check the field.
            if (protocolSettingItemRepository == null) throw new System.ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            _ProtocolSettingEnumItemRepository = protocolSettingItemRepository;
        }

        #endregion
        #region IProtocolSettingItemService
        /// <summary>
        /// Returns the first item matching the id specification, or null when no item has that id.
        /// </summary>
        public ProtocolSettingEnumItem FindProtocolSettingEnumItemById(int id)
        {
            var ProtocolSettingEnumItemByIdSpecification = new ProtocolSettingEnumItemByIdSpecification(id);
            var group = _ProtocolSettingEnumItemRepository.FindProtocolSettingEnumItemById(ProtocolSettingEnumItemByIdSpecification).FirstOrDefault();

            return group;
        }

        /// <summary>
        /// Selects items by their parent enum's id through a specification and returns them as a
        /// new list, empty when the enum has no items.
        /// </summary>
        public List<ProtocolSettingEnumItem> FindProtocolSettingEnumItemsByProtocolSettingEnumId(int protocolSettingEnumId)
        {
            var ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification = new ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification(protocolSettingEnumId);
            var group = _ProtocolSettingEnumItemRepository.FindProtocolSettingEnumItemsByProtocolSettingEnumId(ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification);

            return group.ToList();
        }

        public string UpdateProtocolSettingEnumItem(ProtocolSettingEnumItem protocolSettingEnumItem)
        {
            // Returns null when the item was found and committed, "No Encontrado." when no stored
            // item has the Id, and the exception message for any failure inside the try, including
            // a null argument.
            try
            {
                IUnitOfWork _IUnitOfWork = _ProtocolSettingEnumItemRepository.StoreContext;

                // The stored item is reloaded and edited instead of saving the argument, so
                // properties not assigned below keep their stored values.
                ProtocolSettingEnumItem findProtocolSettingEnum = _ProtocolSettingEnumItemRepository.FindProtocolSettingEnumItemById(new ProtocolSettingEnumItemByIdSpecification(protocolSettingEnumItem.Id)).FirstOrDefault();

                if (findProtocolSettingEnum != null)
                {

                    findProtocolSettingEnum.Name = protocolSettingEnumItem.Name;
                    // Unlike the group services, the item update also carries EnumChild and
                    // EnumChildDefault, and further down Position, Value and Visible.
                    findProtocolSettingEnum.EnumChild = protocolSettingEnumItem.EnumChild;
                    findProtocolSettingEnum.EnumChildDefault = protocolSettingEnumItem.EnumChildDefault;
                    findProtocolSettingEnum.Guid = protocolSettingEnumItem.Guid;
                    findProtocolSettingEnum.Lang_01_Es_es = protocolSettingEnumItem.Lang_01_Es_es;
                    findProtocolSettingEnum.Lang_02_EN_us = protocolSettingEnumItem.Lang_02_EN_us;
                    findProtocolSettingEnum.Lang_03_TR_tr = protocolSettingEnumItem.Lang_03_TR_tr;
                    findProtocolSettingEnum.Lang_04_FR_fr = protocolSettingEnumItem.Lang_04_FR_fr;
                    findProtocolSettingEnum.Lang_05_DE_de = protocolSettingEnumItem.Lang_05_DE_de;
                    findProtocolSettingEnum.Lang_06_PT_pt = protocolSettingEnumItem.Lang_06_PT_pt;
                    findProtocolSettingEnum.Lang_07_Reserved = protocolSettingEnumItem.Lang_07_Reserved;
                    findProtocolSettingEnum.Lang_08_Reserved = protocolSettingEnumItem.Lang_08_Reserved;
                    findProtocolSettingEnum.Position = protocolSettingEnumItem.Position;
                    findProtocolSettingEnum.Value = protocolSettingEnumItem.Value;
                    findProtocolSettingEnum.Visible = protocolSettingEnumItem.Visible;

                    // Modify precedes Commit so the copied values are part of the SaveChanges
                    // write.
                    _ProtocolSettingEnumItemRepository.Modify(findProtocolSettingEnum);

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

        public string DeleteProtocolSettingEnumItem(ProtocolSettingEnumItem protocolSettingItem) 
        {
            // Null after the stored item is removed and committed, "No Encontrado." when the Id
            // has no match, otherwise the exception message.
            try
            {
                var _IUnitOfWork = _ProtocolSettingEnumItemRepository.StoreContext;

                var findProtocolSettingItem = _ProtocolSettingEnumItemRepository.FindProtocolSettingEnumItemById(new ProtocolSettingEnumItemByIdSpecification(protocolSettingItem.Id)).FirstOrDefault();

                if (findProtocolSettingItem != null)
                {
                    // Only the argument's Id is used; the object removed is the one loaded from
                    // the repository.
                    _ProtocolSettingEnumItemRepository.Remove(findProtocolSettingItem);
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
                // SuppressFinalize runs after Dispose(true) succeeds; any exception is rethrown
                // unchanged.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~ProtocolSettingEnumItemService()
        {
            // The finalizer passes false, which disposes nothing.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Disposes the store context reached through the repository, ending this
                    // service's ability to commit.
                    if (_ProtocolSettingEnumItemRepository != null && _ProtocolSettingEnumItemRepository.StoreContext != null)
                        _ProtocolSettingEnumItemRepository.StoreContext.Dispose();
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
