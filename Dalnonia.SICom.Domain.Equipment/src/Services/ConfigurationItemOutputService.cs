/*
 * Reads and writes ConfigurationItemOutput records through an injected repository, whose
 * StoreContext serves as the unit of work for saves. Lookups either build a specification or pass
 * a raw id to the repository, then return the first match or a materialized list. Update and
 * delete reload the stored record by Id, change or remove it, and commit through that same
 * StoreContext. They report the outcome as a string: null on success, a fixed not-found text when
 * no record matches, or the caught exception's message. Disposing the service disposes the
 * repository's StoreContext.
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
    /// Service for ConfigurationItemOutput
    /// </summary>
    public class ConfigurationItemOutputService : IConfigurationItemOutputService, IDisposable
    {
        #region Private fields
	    /// <summary>
	    /// Set once in the constructor and not reassigned; every lookup, write and the dispose path
	    /// go through it.
	    /// </summary>
	    private IConfigurationItemOutputRepository _ConfigurationItemOutputRepository;
	    #endregion

        #region Constructors
        /// <summary>
        /// A null repository is rejected here, so the methods below use the field without their own
        /// null checks.
        /// </summary>
        public ConfigurationItemOutputService(IConfigurationItemOutputRepository configurationItemOutputRepository)
	    {
            if (configurationItemOutputRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            
            _ConfigurationItemOutputRepository = configurationItemOutputRepository;
	    }
	    #endregion

        #region IConfigurationItemOutputService Implement

        /// <summary>
        /// Finds the configurationItemOutput with the given id.
        /// </summary>
        /// <param name="id">The id.</param>
        public ConfigurationItemOutput FindConfigurationItemOutputById(int id)
        {
            ConfigurationItemOutputByIdSpecification spec = new ConfigurationItemOutputByIdSpecification(id);
            // FirstOrDefault yields null when the specification matches nothing, so callers must
            // handle a null result; if several rows match, only the first is returned.
            return _ConfigurationItemOutputRepository.FindConfigurationItemOutputsById(spec).FirstOrDefault();
        }
       
        /// <summary>
        /// Finds the configurationItemOutput by configurationItem id.
        /// </summary>
        /// <param name="configurationItemId">The id entity configurationItem.</param>
        public List<ConfigurationItemOutput> FindConfigurationItemOutputsByConfigurationItemId(int configurationItemId)
        {
            // The id goes straight to the repository without a specification, and ToList
            // materializes the query before returning, giving an empty list when nothing matches.
            return   _ConfigurationItemOutputRepository.FindConfigurationItemOutputsByConfigurationItemId(configurationItemId).ToList();
        }


        /// <summary>
        /// Finds the configurationItemOutput in ConfigurationItem.
        /// </summary>
        /// <param name="id">The id configurationItem.</param>
        public List<ConfigurationItemOutput> FindConfigurationItemOutputsByConfigurationItemSetId(int id)
        {
            // This lookup filters through a by-ConfigurationItemId specification and the
            // repository's InConfigurationItemId query, a separate path from the raw-id lookup
            // above.
            ConfigurationItemOutputByConfigurationItemIdSpecification spec = new ConfigurationItemOutputByConfigurationItemIdSpecification(id);
            return _ConfigurationItemOutputRepository.FindConfigurationItemOutputsInConfigurationItemId(spec).ToList();
        }
       

        /// <summary>
        /// Modify the specified configurationItemOutput
        /// </summary>
        /// <param name="configurationItemOutput">The configurationItemOutput.</param>
        public string UpdateConfigurationItemOutput(ConfigurationItemOutput configurationItemOutput)
        {
            // A null argument fails at the Id access inside the try and comes back as the
            // exception message rather than as a thrown exception.
            try
            {
                // The unit of work comes from the repository, so the commit below saves the same
                // context in which the record is loaded and edited.
                IUnitOfWork _storeContext = _ConfigurationItemOutputRepository.StoreContext;
                
                ConfigurationItemOutputByIdSpecification spec = new ConfigurationItemOutputByIdSpecification(configurationItemOutput.Id);
                // The stored record is reloaded and edited in place instead of attaching the
                // caller's object; for example, updating Id 7 when no such row exists returns the
                // not-found text and commits nothing.
                ConfigurationItemOutput tmp = _ConfigurationItemOutputRepository.FindConfigurationItemOutputsById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Only OutputType and the eight language texts are copied; any property not
                    // assigned here keeps its stored value.
                    tmp.OutputType = configurationItemOutput.OutputType;
                    tmp.Lang_01_Es_es = configurationItemOutput.Lang_01_Es_es;
                    tmp.Lang_02_EN_us = configurationItemOutput.Lang_02_EN_us;
                    tmp.Lang_03_TR_tr = configurationItemOutput.Lang_03_TR_tr;
                    tmp.Lang_04_FR_fr = configurationItemOutput.Lang_04_FR_fr;
                    tmp.Lang_05_DE_de = configurationItemOutput.Lang_05_DE_de;
                    tmp.Lang_06_PT_pt = configurationItemOutput.Lang_06_PT_pt;
                    tmp.Lang_07_Reserved = configurationItemOutput.Lang_07_Reserved;
                    tmp.Lang_08_Reserved = configurationItemOutput.Lang_08_Reserved;
                    _ConfigurationItemOutputRepository.Modify(tmp);
                    _storeContext.Commit(CommitOption.SaveAndCloseConnection);
                    // Null means success, so callers tell outcomes apart by testing the returned
                    // string for null.
                    return null;
                }
                else
                    return "No Encontrado. ";
            }
            catch (Exception ex)
            {
                // Failures from lookup, modify or commit are turned into their message text, so an
                // error is noticed only by checking the return value.
                return ex.Message;
            }
        }
       
        /// <summary>
        /// Deletes the specified configurationItemOutput.
        /// </summary>
        /// <param name="configurationItemOutput">The configurationItemOutput.</param>
        public string DeleteConfigurationItemOutput(ConfigurationItemOutput configurationItemOutput)
        {
            try
            {
                IUnitOfWork _storeContext = _ConfigurationItemOutputRepository.StoreContext;
                ConfigurationItemOutputByIdSpecification spec = new ConfigurationItemOutputByIdSpecification(configurationItemOutput.Id);
                ConfigurationItemOutput tmp = _ConfigurationItemOutputRepository.FindConfigurationItemOutputsById(spec).FirstOrDefault();
                if (tmp != null)
                {
                    // Delete also reloads by Id, so the caller's object needs only a matching Id;
                    // the removal is committed at once with the save-and-close option.
                    _ConfigurationItemOutputRepository.Remove(tmp);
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
                // Dispose(true) releases the StoreContext, and SuppressFinalize then keeps the
                // finalizer from running on an already disposed instance.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The finalizer passes false, which releases nothing here because the StoreContext is
        /// touched only when disposing is true.
        /// </summary>
        ~ConfigurationItemOutputService()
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
                    // Both null checks guard the disposal; if other code shares this repository,
                    // its StoreContext is disposed for that code too.
                    if (_ConfigurationItemOutputRepository != null && _ConfigurationItemOutputRepository.StoreContext != null)
                        _ConfigurationItemOutputRepository.StoreContext.Dispose();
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
