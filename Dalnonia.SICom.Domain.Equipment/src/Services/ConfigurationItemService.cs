/*
 * Reads and writes ConfigurationItem records through an injected repository whose StoreContext
 * acts as the unit of work. Lookups return either the first record matching an id specification or
 * a materialized list for a configuration id, reached through either a specification or a raw id.
 * Update and delete reload the stored record by Id, change or remove it, and commit through the
 * same StoreContext. Both report their outcome as a string: null on success, a fixed not-found
 * text, or the message of any caught exception. Disposing the service disposes that StoreContext.
 */
using System;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;
using System.Linq;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Service for ConfigurationItem
    /// </summary>
    public class ConfigurationItemService : IConfigurationItemService, IDisposable
    {
        #region Private fields
	    /// <summary>
	    /// Assigned only in the constructor; every lookup, write and the dispose path depend on it.
	    /// </summary>
	    private IConfigurationItemRepository _ConfigurationItemRepository;
	    #endregion

        #region Constructors
        /// <summary>
        /// Construction fails for a null repository, so the field is non-null for every later call.
        /// </summary>
        public ConfigurationItemService(IConfigurationItemRepository configurationItemRepository)
	    {
            if (configurationItemRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            
            _ConfigurationItemRepository = configurationItemRepository;
	    }
	    #endregion

        #region IConfigurationItemService Implement
        /// <summary>
        /// Finds the configurationItem by configuration id.
        /// </summary>
        /// <param name="id">The id entity configuration.</param>
        public List<ConfigurationItem> FindConfigurationItemsByConfigurationSetId(int id)
        {
            ConfigurationItemByConfigurationIdSpecification spec = new ConfigurationItemByConfigurationIdSpecification(id);
            // The configuration id is wrapped in a specification and the result is copied into a
            // list, empty when nothing matches.
            return _ConfigurationItemRepository.FindConfigurationItemsInConfiguration(spec).ToList();
        }
       
        /// <summary>
        /// Finds the configurationItem with the given id.
        /// </summary>
        /// <param name="id">The id.</param>
        public ConfigurationItem FindConfigurationItemById(int id)
        {
            ConfigurationItemByIdSpecification spec = new ConfigurationItemByIdSpecification(id);
            // Returns null when no record has this id, and only the first record if several match.
            return _ConfigurationItemRepository.FindConfigurationItemById(spec).FirstOrDefault();
        }
       
        /// <summary>
        /// Finds the configurationItem with the given configuration id.
        /// </summary>
        /// <param name="configurationId">The id.</param>
        public List<ConfigurationItem> FindConfigurationItemsByConfigurationId(int configurationId)
        {
            // This variant hands the raw configuration id to a separate repository query instead
            // of using a specification.
            return   _ConfigurationItemRepository.FindConfigurationItemsByConfigurationId(configurationId).ToList();
        }

        /// <summary>
        /// Modify the specified configurationItem
        /// </summary>
        /// <param name="configurationItem">The configurationItem.</param>
        public string UpdateConfigurationItem(ConfigurationItem configurationItem)
        {
            // A null argument throws at the Id access inside the try, so it comes back as a
            // message string.
            try
            {
                // The StoreContext is taken first so the commit persists changes made in the same
                // context that loaded the record.
                IUnitOfWork _storeContext = _ConfigurationItemRepository.StoreContext;                
                ConfigurationItemByIdSpecification spec = new ConfigurationItemByIdSpecification(configurationItem.Id);
                // Editing the reloaded entity instead of the caller's object means only the
                // properties copied below can change; an Id with no stored row yields the
                // not-found text and no commit.
                ConfigurationItem tmp = _ConfigurationItemRepository.FindConfigurationItemById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Names, position, type, visibility, gate flag, both Guid values and the eight
                    // language texts are copied; any property not assigned here keeps its stored
                    // value.
                    tmp.Name = configurationItem.Name;
                    tmp.Description = configurationItem.Description;
                    tmp.Position = configurationItem.Position;
                    tmp.ItemType = configurationItem.ItemType;
                    tmp.Visibility = configurationItem.Visibility;                    
                    tmp.Guid = configurationItem.Guid;
                    tmp.DisableSecondGate = configurationItem.DisableSecondGate;
                    tmp.Lang_01_Es_es = configurationItem.Lang_01_Es_es;
                    tmp.Lang_02_EN_us = configurationItem.Lang_02_EN_us;
                    tmp.Lang_03_TR_tr = configurationItem.Lang_03_TR_tr;
                    tmp.Lang_04_FR_fr = configurationItem.Lang_04_FR_fr;
                    tmp.Lang_05_DE_de = configurationItem.Lang_05_DE_de;
                    tmp.Lang_06_PT_pt = configurationItem.Lang_06_PT_pt;
                    tmp.Lang_07_Reserved = configurationItem.Lang_07_Reserved;
                    tmp.Lang_08_Reserved = configurationItem.Lang_08_Reserved;
                    tmp.GuidMaster = configurationItem.GuidMaster;
                    // Modify registers the edited entity, and the commit with
                    // SaveAndCloseConnection then saves it through the shared StoreContext.
                    _ConfigurationItemRepository.Modify(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    // A null return is the success signal checked by callers.
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the caller sees only the message text.
                return ex.Message;
            }
        }
       
        /// <summary>
        /// Deletes the specified configurationItem.
        /// </summary>
        /// <param name="configurationItem">The configurationItem.</param>
        public string DeleteConfigurationItem(ConfigurationItem configurationItem)
        {
            try
            {
                IUnitOfWork _storeContext = _ConfigurationItemRepository.StoreContext;
                ConfigurationItemByIdSpecification spec = new ConfigurationItemByIdSpecification(configurationItem.Id);
                ConfigurationItem tmp = _ConfigurationItemRepository.FindConfigurationItemById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // The reloaded instance is removed and committed immediately, so the caller's
                    // object needs only a valid Id.
                    _ConfigurationItemRepository.Remove(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Releases unmanaged and managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Managed cleanup runs first, then SuppressFinalize stops the finalizer for this
                // instance.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalization calls Dispose(false), which skips the StoreContext because only the
        /// disposing path touches it.
        /// </summary>
        ~ConfigurationItemService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if(disposing)
                {
                    // The StoreContext belongs to the repository, so disposing it here also
                    // affects any other code holding the same repository.
                    if (_ConfigurationItemRepository != null && _ConfigurationItemRepository.StoreContext != null)
                        _ConfigurationItemRepository.StoreContext.Dispose();
                }
            }
            catch(Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
