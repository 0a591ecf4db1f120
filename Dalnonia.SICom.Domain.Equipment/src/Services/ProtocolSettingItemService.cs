/*
 * Reads and edits ProtocolSettingItem records through one injected repository that also supplies
 * the unit of work and resolves related ProtocolSettingEnum entities. Lookups wrap the id in a
 * specification and return one item via FirstOrDefault or a List via ToList. Update reloads the
 * stored item by Id, resolves its enum through the repository, copies the caller's values onto the
 * loaded instance and commits through the repository's StoreContext. Delete removes the loaded
 * instance the same way. Both return null, "No Encontrado." or an exception message instead of
 * throwing, and Dispose(true) disposes the shared StoreContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Queries, Modify/Remove, enum resolution and Commit all go through the single repository
    /// field and therefore share one StoreContext.
    /// </summary>
    public class ProtocolSettingItemService : IProtocolSettingItemService, IDisposable
    {
        #region - Fields -
        private IProtocolSettingItemRepository _ProtocolSettingItemRepository;
        #endregion
        #region - Constructors -
        public ProtocolSettingItemService(IProtocolSettingItemRepository protocolSettingItemRepository)
        {
            // A null repository fails at construction with ArgumentNullException, so the field is
            // never null afterwards.
            if (protocolSettingItemRepository == null) { throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized); }
            _ProtocolSettingItemRepository = protocolSettingItemRepository;
        }
        #endregion
        #region - IProtocolSettingItemService - 
        /// <summary>
        /// Returns null when no item has this id.
        /// </summary>
        public ProtocolSettingItem FindProtocolSettingItemById(int id)
        {
            ProtocolSettingItemByIdSpecification specсification = new ProtocolSettingItemByIdSpecification(id);
            return _ProtocolSettingItemRepository.FindProtocolSettingItemById(specсification).FirstOrDefault();
        }
        /// <summary>
        /// Returns every item of the given protocol setting as a list, which is empty when none
        /// match.
        /// </summary>
        public List<ProtocolSettingItem> FindProtocolSettingItemsByProtocolSettingId(int protocolSettingId)
        {
            ProtocolSettingItemByProtocolSettingIdSpecification specсification = new ProtocolSettingItemByProtocolSettingIdSpecification(protocolSettingId);
            return _ProtocolSettingItemRepository.FindProtocolSettingItemsByProtocolSettingId(specсification).ToList();
        }
        /// <summary>
        /// Returns null on success, "No Encontrado." when the Id is not stored, or the message of
        /// any exception raised in the lookup, enum resolution, copy or commit.
        /// </summary>
        public string UpdateProtocolSettingItem(ProtocolSettingItem protocolSettingItem)
        {
            try
            {
                // The repository's StoreContext is the unit of work whose Commit saves the Modify
                // below.
                IUnitOfWork unitOfWork = _ProtocolSettingItemRepository.StoreContext;

                // The stored item is reloaded by Id so that only the fields copied below change.
                ProtocolSettingItem result = _ProtocolSettingItemRepository
                    .FindProtocolSettingItemById(new ProtocolSettingItemByIdSpecification(protocolSettingItem.Id))
                    .FirstOrDefault();

                // The related enum is resolved through the repository from its Id rather than
                // taken from the caller's object. This runs before the existence check, so it also
                // happens when the item is not found.
                ProtocolSettingEnum protocolSettingEnum = null;
                // When the caller's item has no enum, protocolSettingEnum stays null and the
                // assignment below clears the stored item's enum.
                if (protocolSettingItem.ProtocolSettingEnum != null)
                {
                    protocolSettingEnum = _ProtocolSettingItemRepository.AddProtocolSettingEnumToRepository(protocolSettingItem.ProtocolSettingEnum.Id);
                }

                if (result != null)
                {
                    // Copies the scalar settings. The enum reference is set from the
                    // repository-resolved instance, not from the argument, and Id is not copied.
                    result.Name = protocolSettingItem.Name;
                    result.Description = protocolSettingItem.Description;
                    result.EntityKeyField = protocolSettingItem.EntityKeyField;
                    result.EnumChild = protocolSettingItem.EnumChild;
                    result.EnumEntity = protocolSettingItem.EnumEntity;
                    result.EnumEntityRelation = protocolSettingItem.EnumEntityRelation;
                    result.EnumEntityRelationPositions = protocolSettingItem.EnumEntityRelationPositions;
                    result.EnumNullable = protocolSettingItem.EnumNullable;
                    result.Guid = protocolSettingItem.Guid;
                    result.IntBytes = protocolSettingItem.IntBytes;
                    result.IsEnumRel = protocolSettingItem.IsEnumRel;
                    result.MaxIntSigned = protocolSettingItem.MaxIntSigned;
                    result.MaxIntUnSigned = protocolSettingItem.MaxIntUnSigned;
                    result.MinIntSigned = protocolSettingItem.MinIntSigned;
                    result.MinIntUnSigned = protocolSettingItem.MinIntUnSigned;
                    result.Position = protocolSettingItem.Position;
                    result.PositionStream = protocolSettingItem.PositionStream;
                    result.ProtocolSettingEnum = protocolSettingEnum;
                    result.Type = protocolSettingItem.Type;
                    result.Visible = protocolSettingItem.Visible;
                    // Modify must come before Commit so the copied values and the enum link are
                    // saved together; a commit failure is caught below.
                    _ProtocolSettingItemRepository.Modify(result);
                    unitOfWork.Commit(CommitOption.RollbackOnException);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported as its message and never rethrown.
                return ex.Message;
            }
        }
        /// <summary>
        /// Only the argument's Id is used; the instance removed is the one the repository loaded,
        /// and the Commit that follows saves the removal.
        /// </summary>
        public string DeleteProtocolSettingItem(ProtocolSettingItem protocolSettingItem)
        {
            try
            {
                IUnitOfWork unitOfWork = _ProtocolSettingItemRepository.StoreContext;

                ProtocolSettingItem result = _ProtocolSettingItemRepository
                    .FindProtocolSettingItemById(new ProtocolSettingItemByIdSpecification(protocolSettingItem.Id))
                    .FirstOrDefault();

                if (result != null)
                {
                    _ProtocolSettingItemRepository.Remove(result);
                    unitOfWork.Commit(CommitOption.RollbackOnException);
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
        #endregion

        #region - IDisposable - 
        /// <summary>
        /// Disposes the StoreContext via Dispose(true), then calls SuppressFinalize so the
        /// finalizer will not run.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Este código se agrega para implementar correctamente el patrón de función eliminable.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The finalizer passes false, so the StoreContext is not touched during finalization.
        /// </summary>
        ~ProtocolSettingItemService()
        {
            Dispose(false);
        }
        // Nota para los implementadores:
        //  La implementación de Dispose(bool) debe ser a prueba de errores. Es decir, Dispose(bool) no debe arrojar excepciones en ninguna circunstancia.
        //  Se deben incluir todos los recursos no administrados en la función de liberación de funciones, o bien en la de búsqueda de finalizador,
        //  que a su vez pasa a ser una copia de seguridad para garantizar que se liberen los recursos aunque el elemento sea recogido como elemento residual.
        //  GC.SuppressFinalize se puede llamar desde esta función.
        // Para más información, consulte <a href="http://msdn.microsoft.com/library/system.idisposable.aspx">Implementar una función de liberación de una interfaz IDisposable</a>..
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Null-checks before disposing the context that the update and delete methods
                    // commit on.
                    if (_ProtocolSettingItemRepository != null && _ProtocolSettingItemRepository.StoreContext != null)
                    {
                        _ProtocolSettingItemRepository.StoreContext.Dispose();
                    }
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
