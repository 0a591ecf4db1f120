/*
 * Reads and edits ConfigurationAtomSubItem records through one injected repository, which also
 * exposes the unit of work used to save changes. Each query wraps the caller's id in a
 * specification (one passes the raw id), hands it to the repository, and returns either a List or
 * a single item via FirstOrDefault. Updates and deletes reload the stored entity by Id, change or
 * remove that loaded instance, and commit through the repository's StoreContext. They report the
 * outcome as a string instead of throwing: null on success. Disposing the service disposes that
 * same StoreContext, so calls made afterwards run against a disposed context.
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
    /// All data access and every commit go through the single repository field, so the queries,
    /// Modify/Remove and Commit all share one StoreContext.
    /// </summary>
    public class ConfigurationAtomSubItemService : IConfigurationAtomSubItemService, IDisposable
    {
        #region - Fields -
        /// <summary>
        /// Assigned only in the constructor and never reassigned, so a constructed service never
        /// holds null here.
        /// </summary>
        private IConfigurationAtomSubItemRepository _ConfigurationAtomSubItemRepository;
        #endregion
        #region - Constructors -
        public ConfigurationAtomSubItemService(IConfigurationAtomSubItemRepository configurationAtomSubItemRepository)
        {
            // A null repository is rejected at construction with ArgumentNullException, so no
            // later method needs a null check on the field.
            if (configurationAtomSubItemRepository == null) { throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized); }
            _ConfigurationAtomSubItemRepository = configurationAtomSubItemRepository;
        }
        #endregion
        #region - IConfigurationAtomSubItemService - 
        /// <summary>
        /// ToList materialises the repository result, so an empty result gives an empty list rather
        /// than null.
        /// </summary>
        public List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsByDefintionVersionSetId(int definitionSetVersionId)
        {
            ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification = new ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification(definitionSetVersionId);
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemsInDefinitionSetVersion(specification).ToList();
        }
        /// <summary>
        /// Builds the same specification and calls the same repository method as
        /// FindConfigurationAtomSubItemsByDefintionVersionSetId, so both return the same items for
        /// a given id.
        /// </summary>
        public List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsInDefintionVersionSetId(int definitionSetVersionId)
        {
            ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification = new ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification(definitionSetVersionId);
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemsInDefinitionSetVersion(specification).ToList();
        }
        /// <summary>
        /// Uses the same specification as the two methods above but goes through the repository's
        /// _Only query; what that query loads differently is decided in the repository.
        /// </summary>
        public List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemsByDefintionVersionSetId_Only(int id)
        {
            ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification = new ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification(id);
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemsInDefinitionSetVersion_Only(specification).ToList();
        }
        /// <summary>
        /// FirstOrDefault gives the first match, or null when no item has this id, so callers must
        /// handle null.
        /// </summary>
        public ConfigurationAtomSubItem FindConfigurationAtomSubItemById(int id)
        {
            ConfigurationAtomSubItemByIdSpecification specсification = new ConfigurationAtomSubItemByIdSpecification(id);
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemById(specсification).FirstOrDefault();
        }
        /// <summary>
        /// Works like FindConfigurationAtomSubItemById but uses the repository's _Only lookup; it
        /// also returns null when nothing matches.
        /// </summary>
        public ConfigurationAtomSubItem FindConfigurationAtomSubItemById_Only(int id)
        {
            ConfigurationAtomSubItemByIdSpecification specсification = new ConfigurationAtomSubItemByIdSpecification(id);
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemById_Only(specсification).FirstOrDefault();
        }
        /// <summary>
        /// Unlike the other queries, this passes the raw parent id straight to the repository
        /// without building a specification.
        /// </summary>
        public List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemByConfigurationAtomItemId(int configurationAtomItemId)
        {
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemByConfigurationAtomItemId(configurationAtomItemId).ToList();
        }
        /// <summary>
        /// Filters by parent item id through a specification and returns a fresh list.
        /// </summary>
        public List<ConfigurationAtomSubItem> FindConfigurationAtomSubItemInConfigurationAtomItemId(int configurationAtomItemId)
        {
            ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification specification = new ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification(configurationAtomItemId);
            return _ConfigurationAtomSubItemRepository.FindConfigurationAtomSubItemInConfigurationAtomItemId(specification).ToList();
        }
        /// <summary>
        /// Returns null on success, the text "No Encontrado." when no stored item has the given Id,
        /// or the exception message for any failure, so callers test the string rather than
        /// catching exceptions.
        /// </summary>
        public string UpdateConfigurationAtomSubItem(ConfigurationAtomSubItem configurationAtomSubItem)
        {
            try
            {
                // The repository's StoreContext doubles as the unit of work, and Commit on it
                // saves what Modify marks below.
                IUnitOfWork unitOfWork = _ConfigurationAtomSubItemRepository.StoreContext;

                // The stored entity is reloaded by Id rather than attaching the caller's object,
                // so only the fields copied below are written and the rest of the stored row stays
                // as it was.
                ConfigurationAtomSubItem result = _ConfigurationAtomSubItemRepository
                    .FindConfigurationAtomSubItemById(new ConfigurationAtomSubItemByIdSpecification(configurationAtomSubItem.Id))
                    .FirstOrDefault();

                // A null argument never gets here: reading its Id above throws
                // NullReferenceException, and the catch below turns that into its message.
                if (result != null)
                {
                    // Copies each editable column from the caller's object onto the loaded
                    // instance. Id is not copied, and any property missing from this list keeps
                    // its stored value.
                    result.Name                 = configurationAtomSubItem.Name;
                    result.Description          = configurationAtomSubItem.Description;
                    result.Length               = configurationAtomSubItem.Length;
                    result.Min                  = configurationAtomSubItem.Min;
                    result.Max                  = configurationAtomSubItem.Max;
                    result.Decimals             = configurationAtomSubItem.Decimals;
                    result.Default              = configurationAtomSubItem.Default;
                    result.ScreenType           = configurationAtomSubItem.ScreenType;
                    result.Lang_01_ES_es        = configurationAtomSubItem.Lang_01_ES_es;
                    result.Lang_02_EN_us        = configurationAtomSubItem.Lang_02_EN_us;
                    result.Lang_03_TR_tr        = configurationAtomSubItem.Lang_03_TR_tr;
                    result.Lang_04_FR_fr        = configurationAtomSubItem.Lang_04_FR_fr;
                    result.IsHidden             = configurationAtomSubItem.IsHidden;
                    result.Position             = configurationAtomSubItem.Position;
                    result.StreamPosition       = configurationAtomSubItem.StreamPosition;
                    result.PermissionLevel      = configurationAtomSubItem.PermissionLevel;
                    result.DefaultText          = configurationAtomSubItem.DefaultText;
                    result.DefaultLong          = configurationAtomSubItem.DefaultLong;
                    result.Guid                 = configurationAtomSubItem.Guid;
                    result.Lang_05_DE_de        = configurationAtomSubItem.Lang_05_DE_de;
                    result.Lang_06_PT_pt        = configurationAtomSubItem.Lang_06_PT_pt;
                    result.Lang_07_Reserved     = configurationAtomSubItem.Lang_07_Reserved;
                    result.Lang_08_Reserved     = configurationAtomSubItem.Lang_08_Reserved;
                    result.SubGroupName         = configurationAtomSubItem.SubGroupName;
                    result.GuidMaster           = configurationAtomSubItem.GuidMaster;
                    result.Type                 = configurationAtomSubItem.Type;
                    // Modify must come before Commit so the change is part of what gets saved; an
                    // exception from a failing commit is caught below.
                    _ConfigurationAtomSubItemRepository.Modify(result);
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
                // Any failure, whether in the lookup, the copy or the commit, is reported as its
                // message string and never rethrown.
                return ex.Message;
            }
        }
        /// <summary>
        /// Follows the same lookup-then-act shape as the update: only the argument's Id is used,
        /// and the object removed is the one loaded from the repository.
        /// </summary>
        public string DeleteConfigurationAtomSubItem(ConfigurationAtomSubItem configurationAtomSubItem)
        {
            try
            {
                IUnitOfWork unitOfWork = _ConfigurationAtomSubItemRepository.StoreContext;

                ConfigurationAtomSubItem result = _ConfigurationAtomSubItemRepository
                    .FindConfigurationAtomSubItemById(new ConfigurationAtomSubItemByIdSpecification(configurationAtomSubItem.Id))
                    .FirstOrDefault();

                if (result != null)
                {
                    // The removal is saved by the Commit that follows, and the method returns null
                    // only after that commit completes.
                    _ConfigurationAtomSubItemRepository.Remove(result);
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
        /// Runs the disposing path and then calls SuppressFinalize, so the finalizer will not later
        /// run Dispose(false) for this instance.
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
        /// The finalizer passes false, so the StoreContext, a managed object, is not touched during
        /// finalization.
        /// </summary>
        ~ConfigurationAtomSubItemService()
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
                    // Both the field and its StoreContext are null-checked before disposing.
                    // Disposing here ends the unit of work that the update and delete methods
                    // commit on.
                    if (_ConfigurationAtomSubItemRepository != null && _ConfigurationAtomSubItemRepository.StoreContext != null)
                    {
                        _ConfigurationAtomSubItemRepository.StoreContext.Dispose();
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
