/*
 * Reads, updates and deletes ConfigurationAtomItem entities through a single
 * IConfigurationAtomItemRepository injected at construction. Lookups either hand a raw id or
 * command name to the repository or first wrap the id in a specification, then turn the result
 * into a list with ToList or take the first match with FirstOrDefault. Update and delete both
 * reload the stored entity by Id, change or remove it, and commit the repository's StoreContext.
 * They report the outcome as a string that is null on success. Dispose releases that same
 * StoreContext, which update and delete commit through.
 */
using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using System.Linq;
using System.Linq.Expressions;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// service 
    /// </summary>
    public class ConfigurationAtomItemService : IConfigurationAtomItemService, IDisposable
    {
        #region vars

        /// <summary>
        /// The only dependency, set once by the constructor and never null after it returns. Its
        /// StoreContext is the unit of work that update and delete commit and that Dispose
        /// releases.
        /// </summary>
        private IConfigurationAtomItemRepository _ConfigurationAtomItemRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Rejects a null repository with ArgumentNullException before any state is set. Because of
        /// this, the query and update methods can dereference the field without their own check.
        /// </summary>
        public ConfigurationAtomItemService(IConfigurationAtomItemRepository configurationAtomItemRepository)
        {
            if (configurationAtomItemRepository == null)
            {
                throw new ArgumentNullException(Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _ConfigurationAtomItemRepository = configurationAtomItemRepository;
        }

        #endregion

        #region Methods

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="id">Campo Id</param>
        /// <returns></returns>
        public ConfigurationAtomItem FindConfigurationAtomItemById(int id)
        {
            // The id is wrapped in ConfigurationAtomItemByIdSpecification, the same specification
            // that update and delete use to reload an item, so all three resolve an id the same
            // way.
            ConfigurationAtomItemByIdSpecification ConfigurationAtomItemSpec = new ConfigurationAtomItemByIdSpecification(id);
            // FirstOrDefault yields null when nothing matches, so callers must handle a null
            // return. If several items matched, only the first in the repository's order is
            // returned.
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemById(ConfigurationAtomItemSpec).FirstOrDefault();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN POR CONFIGURATIONATOM ID
        /// </summary>
        ///<param name="configurationAtomId">Campo ConfigurationAtomID</param>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItemByConfigurationAtomId(int configurationAtomId)
        {
            // Passes the raw id straight to the repository instead of a specification, unlike
            // FindConfigurationAtomItemInConfigurationAtomId. ToList enumerates the result into a
            // new list before returning.
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemByConfigurationAtomId(configurationAtomId).ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN POR ID DE INSTANCIA
        /// </summary>
        /// <param name="configurationAtomId">Campo ConfigurationAtomID</param>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItemInConfigurationAtomId(int configurationAtomId)
        {
            // Takes the same configuration atom id as the By variant above, but wraps it in
            // ConfigurationAtomItemByConfigurationAtomIdSpecification and sends it to a different
            // repository method.
            ConfigurationAtomItemByConfigurationAtomIdSpecification ConfigurationAtomItemSpec = new ConfigurationAtomItemByConfigurationAtomIdSpecification(configurationAtomId);
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemInConfigurationAtomId(ConfigurationAtomItemSpec).ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN POR ESTADOS ID
        /// </summary>
        ///<param name="stateId">Campo StateId</param>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItemByStateId(int stateId)
        {
            // The raw state id is passed directly; the specification-based counterpart is
            // FindConfigurationAtomItemInStateId below.
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemByStateId(stateId).ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN POR ID DE ESTADOS
        /// </summary>
        /// <param name="stateId">Campo StateId</param>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItemInStateId(int stateId)
        {
            ConfigurationAtomItemByStateIdSpecification ConfigurationAtomItemSpec = new ConfigurationAtomItemByStateIdSpecification(stateId);
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemInStateId(ConfigurationAtomItemSpec).ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItems()
        {
            // Returns every item the repository yields, with no filter, enumerated into one list.
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItems().ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN POR CAMPO COMANDO LECTURA
        /// </summary>
        /// <param name="commandName">Campo CommandName</param>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItemsByReadCommandName(string commandName)
        {
            // The command name is passed through unchecked, so the repository decides how a null
            // or empty name matches.
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemsByReadCommandName(commandName).ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN POR COMANDO ESCRITURA
        /// </summary>
        /// <param name="commandName">Campo CommandName</param>
        /// <returns></returns>
        public List<ConfigurationAtomItem> FindConfigurationAtomItemsByWriteCommandName(string commandName)
        {
            // Mirrors the read-command lookup, but against the write-command query.
            return _ConfigurationAtomItemRepository.FindConfigurationAtomItemsByWriteCommandName(commandName).ToList();
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationAtomItem">Campos a actualizar</param>
        /// <returns></returns>
        public string UpdateConfigurationAtomItem(ConfigurationAtomItem configurationAtomItem)
        {
            // Any exception from the lookup, the copying or the commit is caught below and turned
            // into its message, so this method reports failures through its return value instead
            // of throwing. A null argument also ends up there, as the NullReferenceException
            // raised when reading its Id.
            try
            {
                // Captured before the lookup, so the commit below goes through the repository's
                // own context and covers the Modify call made through that repository.
                var uow = _ConfigurationAtomItemRepository.StoreContext;
                // Only the Id of the argument is used to find the row. The argument object itself
                // is never attached or saved; only its values are copied onto the stored instance.
                var definitionSelected = _ConfigurationAtomItemRepository.FindConfigurationAtomItemById(new ConfigurationAtomItemByIdSpecification(configurationAtomItem.Id)).FirstOrDefault();
                if (definitionSelected != null)
                {
                    // Each listed property is overwritten unconditionally, even with null or
                    // default values, so a caller must send a fully populated item. Properties not
                    // listed here keep their stored values, and any new entity property has to be
                    // added to this list before it can be updated.
                    definitionSelected.Name = configurationAtomItem.Name;
                    definitionSelected.Description = configurationAtomItem.Description;
                    definitionSelected.Position = configurationAtomItem.Position;
                    definitionSelected.Visibility = configurationAtomItem.Visibility;
                    definitionSelected.Guid = configurationAtomItem.Guid;
                    definitionSelected.CommandNameRead = configurationAtomItem.CommandNameRead;
                    definitionSelected.Address = configurationAtomItem.Address;
                    definitionSelected.CommandNameWrite = configurationAtomItem.CommandNameWrite;
                    definitionSelected.CommandNameConfirm = configurationAtomItem.CommandNameConfirm;
                    definitionSelected.Lang_01_ES_es = configurationAtomItem.Lang_01_ES_es;
                    definitionSelected.Lang_02_EN_us = configurationAtomItem.Lang_02_EN_us;
                    definitionSelected.Lang_03_TR_tr = configurationAtomItem.Lang_03_TR_tr;
                    definitionSelected.Lang_04_FR_fr = configurationAtomItem.Lang_04_FR_fr;
                    definitionSelected.IsHidden = configurationAtomItem.IsHidden;
                    definitionSelected.Type = configurationAtomItem.Type;
                    definitionSelected.DefaultCustomName = configurationAtomItem.DefaultCustomName;
                    definitionSelected.DefaultStateOne =  configurationAtomItem.DefaultStateOne;
                    definitionSelected.DefaultStateTwo =  configurationAtomItem.DefaultStateTwo;
                    definitionSelected.DefaultStateThree =  configurationAtomItem.DefaultStateThree;
                    definitionSelected.DefaultStateFour = configurationAtomItem.DefaultStateFour;
                    definitionSelected.DefaultBitOne = configurationAtomItem.DefaultBitOne;
                    definitionSelected.DefaultBitTwo = configurationAtomItem.DefaultBitTwo;
                    definitionSelected.DefaultBitThree = configurationAtomItem.DefaultBitThree;
                    definitionSelected.DefaultBitFour = configurationAtomItem.DefaultBitFour;
                    definitionSelected.DefaultLogicGate = configurationAtomItem.DefaultLogicGate;
                    definitionSelected.DefaultOperation = configurationAtomItem.DefaultOperation;
                    definitionSelected.DefaultPeriod = configurationAtomItem.DefaultPeriod;
                    definitionSelected.DefaultTimeUp = configurationAtomItem.DefaultTimeUp;
                    definitionSelected.IndexPosition = configurationAtomItem.IndexPosition;
                    definitionSelected.DefaultLDPCurentLevel = configurationAtomItem.DefaultLDPCurentLevel;
                    definitionSelected.DefaultLDPInterval = configurationAtomItem.DefaultLDPInterval;                    
                    definitionSelected.Lang_05_DE_de = configurationAtomItem.Lang_05_DE_de;
                    definitionSelected.Lang_06_PT_pt = configurationAtomItem.Lang_06_PT_pt;
                    definitionSelected.Lang_07_Reserved = configurationAtomItem.Lang_07_Reserved;
                    definitionSelected.Lang_08_Reserved = configurationAtomItem.Lang_08_Reserved;
                    definitionSelected.DefaultNotValueInputLogic1 = configurationAtomItem.DefaultNotValueInputLogic1;
                    definitionSelected.DefaultNotValueInputLogic2 = configurationAtomItem.DefaultNotValueInputLogic2;
                    definitionSelected.DefaultNotValueInputLogic3 = configurationAtomItem.DefaultNotValueInputLogic3;
                    definitionSelected.DefaultNotValueInputLogic4 = configurationAtomItem.DefaultNotValueInputLogic4;
                    definitionSelected.GuidMaster = configurationAtomItem.GuidMaster;
                    definitionSelected.CustomName = configurationAtomItem.CustomName;
                    definitionSelected.IsLockOperation = configurationAtomItem.IsLockOperation;

                    // Modify is called on the changed stored instance before the commit, and the
                    // commit that follows is what persists the copied values.
                    _ConfigurationAtomItemRepository.Modify(definitionSelected);
                    // Commits through the unit of work captured above, using
                    // CommitOption.SaveAndRefreshChanges.
                    uow.Commit(CommitOption.SaveAndRefreshChanges);
                }
                else
                {
                    // A missing id is not an exception: the method returns this fixed text and
                    // leaves the store untouched.
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                // Only the message survives; the exception type and stack are dropped, so callers
                // cannot tell a lookup failure from a commit failure.
                return e.Message;
            }
            // Null signals success, so callers tell success from failure only by testing the
            // returned string for null.
            return null;
        }

        /// <summary>
        /// ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationAtomItem">Campo a eliminar</param>
        /// <returns></returns>
        public string DeleteConfigurationAtomItem(ConfigurationAtomItem configurationAtomItem)
        {
            // Follows the same pattern as UpdateConfigurationAtomItem: reload by Id, act on the
            // stored instance, commit, then return null, the not-found text or an exception
            // message.
            try
            {
                var uow = _ConfigurationAtomItemRepository.StoreContext;
                // Only the Id of the argument matters; any other values it carries are ignored.
                var entityToDelete = _ConfigurationAtomItemRepository.FindConfigurationAtomItemById(new ConfigurationAtomItemByIdSpecification(configurationAtomItem.Id)).FirstOrDefault();
                if (entityToDelete != null)
                {
                    // The reloaded instance, not the caller's object, is passed to Remove, so the
                    // removal acts on what the repository loaded.
                    _ConfigurationAtomItemRepository.Remove(entityToDelete);
                    uow.Commit(CommitOption.SaveAndRefreshChanges);
                }
                else
                {
                    // Deleting an id that is already gone yields this text instead of succeeding
                    // silently, so a repeated delete reports not found.
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return null;
        }

        #endregion


        #region memory management/Garbage Collector

        /// <summary>
        /// Disposes managed state first, then suppresses finalization so the finalizer does not run
        /// for an object that has already been cleaned up.
        /// </summary>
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

        /// <summary>
        /// Runs only if Dispose was never called. It passes false, so it touches no managed
        /// objects, which may already have been finalized.
        /// </summary>
        ~ConfigurationAtomItemService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the disposing path releases anything, and what it releases is the repository's
        /// StoreContext rather than the repository itself.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            try
            {
                // Both null checks skip the dispose call when the repository or its context is
                // missing.
                if (disposing && _ConfigurationAtomItemRepository != null && _ConfigurationAtomItemRepository.StoreContext != null) _ConfigurationAtomItemRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }
}
