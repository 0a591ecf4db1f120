/*
 * Reads, updates and deletes ConfigurationItemVisibility entities, which carry a name, a
 * description and per-language texts, through one injected IConfigurationItemVisibilityRepository.
 * The definition set version lookup and the configuration item lookup each come in two forms: one
 * wraps the id in a specification and the other passes it raw to a separate repository method.
 * Update and delete reload the stored entity by Id, copy onto it or remove it, and commit the
 * repository's StoreContext. They return null on success, a not-found text when the Id is missing,
 * or an exception message. Dispose releases that StoreContext.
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
    public class ConfigurationItemVisibilityService : IConfigurationItemVisibilityService, IDisposable
    {
        #region vars

        /// <summary>
        /// Assigned once in the constructor and never null afterwards. Its StoreContext is the unit
        /// of work that update and delete commit and that Dispose releases.
        /// </summary>
        private IConfigurationItemVisibilityRepository _ConfigurationItemVisibilityRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// A null repository is rejected with ArgumentNullException, so every other method can use
        /// the field directly.
        /// </summary>
        public ConfigurationItemVisibilityService(IConfigurationItemVisibilityRepository configurationItemVisibilityRepository)
        {
            if (configurationItemVisibilityRepository == null)
            {
                throw new ArgumentNullException(Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _ConfigurationItemVisibilityRepository = configurationItemVisibilityRepository;
        }

        #endregion

        #region Methods
        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="definitionSetVersionId">Campo DefinitionSetVersionId</param>
        /// <returns></returns>
        public List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByDefintionVersionSetId(int definitionSetVersionId)
        {
            // Wraps the version id in
            // ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification.
            // FindConfigurationItemVisibilitiesByDefintionSetVersionId below sends the same id raw
            // to a different repository method; the two method names differ only in the order of
            // Version and Set.
            ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification Spec = new ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification(definitionSetVersionId);
            return _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesInDefinitionSetVersion(Spec).ToList();
        }

        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="definitionSetVersionId">Campo DefinitionSetVersionId</param>
        /// <returns></returns>
        public List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByDefintionSetVersionId(int definitionSetVersionId)
        {
            // ToList enumerates the repository result into a new list before returning.
            return _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesByDefinitionSetVersion(definitionSetVersionId).ToList();
        }

        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationItemId">Campo id de instancia</param>
        /// <returns></returns>
        public List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesInConfigurationItemId(int configurationItemId)
        {
            // This is the specification form of the configuration item lookup;
            // FindConfigurationItemVisibilitiesByConfigurationItemId is the raw-id form.
            ConfigurationItemVisibilityByConfigurationItemIdSpecification Spec = new ConfigurationItemVisibilityByConfigurationItemIdSpecification(configurationItemId);
            return _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesInConfigurationItemId(Spec).ToList();
        }

        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        ///<param name="configurationItemId">Campo ConfigurationItemId</param>
        /// <returns></returns>
        public List<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByConfigurationItemId(int configurationItemId)
        {
            // The raw configuration item id is passed through with no specification.
            return _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesByConfigurationItemId(configurationItemId).ToList();
        }

        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="id">Campo Id</param>
        /// <returns></returns>
        public ConfigurationItemVisibility FindConfigurationItemVisibilityById(int id)
        {
            ConfigurationItemVisibilityByIdSpecification ConfigurationItemVisibilitySpec = new ConfigurationItemVisibilityByIdSpecification(id);
            // The repository returns a sequence even for a single id. FirstOrDefault takes the
            // first match, or null when none exists.
            return _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesById(ConfigurationItemVisibilitySpec).FirstOrDefault();
        }

        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationItemVisibility">Campos a actualizar</param>
        /// <returns></returns>
        public string UpdateConfigurationItemVisibility(ConfigurationItemVisibility configurationItemVisibility)
        {
            // Any exception, including the NullReferenceException from a null argument, becomes
            // the returned message instead of propagating.
            try
            {
                var uow = _ConfigurationItemVisibilityRepository.StoreContext;
                // Reloads by Id through the same specification as
                // FindConfigurationItemVisibilityById. The argument supplies both the Id to look
                // up and the values to copy.
                var definitionSelected = _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesById(new ConfigurationItemVisibilityByIdSpecification(configurationItemVisibility.Id)).FirstOrDefault();
                if (definitionSelected != null)
                {
                    // Name, Description and the eight Lang_ fields are the only properties copied,
                    // and each is overwritten even when the incoming value is null. Other
                    // properties keep their stored values.
                    definitionSelected.Name = configurationItemVisibility.Name;
                    definitionSelected.Description = configurationItemVisibility.Description;
                    definitionSelected.Lang_01_Es_es = configurationItemVisibility.Lang_01_Es_es;
                    definitionSelected.Lang_02_EN_us = configurationItemVisibility.Lang_02_EN_us;
                    definitionSelected.Lang_03_TR_tr = configurationItemVisibility.Lang_03_TR_tr;
                    definitionSelected.Lang_04_FR_fr = configurationItemVisibility.Lang_04_FR_fr;
                    definitionSelected.Lang_05_DE_de = configurationItemVisibility.Lang_05_DE_de;
                    definitionSelected.Lang_06_PT_pt = configurationItemVisibility.Lang_06_PT_pt;
                    definitionSelected.Lang_07_Reserved = configurationItemVisibility.Lang_07_Reserved;
                    definitionSelected.Lang_08_Reserved = configurationItemVisibility.Lang_08_Reserved;


                    // The stored instance is passed to Modify and then committed through the
                    // StoreContext captured before the lookup, using
                    // CommitOption.SaveAndRefreshChanges.
                    _ConfigurationItemVisibilityRepository.Modify(definitionSelected);
                    uow.Commit(CommitOption.SaveAndRefreshChanges);
                }
                else
                {
                    // Nothing is changed when the Id is not found, and the caller receives this
                    // text instead of null.
                    return "No Encontrado. ";
                }
            }
            catch (Exception e)
            {
                // Only the message is kept, so lookup failures and commit failures look alike to
                // the caller.
                return e.Message;
            }
            // Null is the success signal.
            return null;
        }

        /// <summary>
        /// VISIBILIDAD DE ELEMENTOS DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationItemVisibility">Campos a eliminar</param>
        /// <returns></returns>
        public string DeleteConfigurationItemVisibility(ConfigurationItemVisibility configurationItemVisibility)
        {
            try
            {
                var uow = _ConfigurationItemVisibilityRepository.StoreContext;
                // Only the Id of the argument is read; the entity actually removed is the instance
                // the repository returns.
                var entityToDelete = _ConfigurationItemVisibilityRepository.FindConfigurationItemVisibilitiesById(new ConfigurationItemVisibilityByIdSpecification(configurationItemVisibility.Id)).FirstOrDefault();
                if (entityToDelete != null)
                {
                    // Removal and commit run in this order through the same repository and its
                    // context.
                    _ConfigurationItemVisibilityRepository.Remove(entityToDelete);
                    uow.Commit(CommitOption.SaveAndRefreshChanges);
                }
                else
                {
                    // A missing or already deleted Id reports this text rather than success.
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                // Turns any failure during lookup, removal or commit into its message.
                return e.Message;
            }
            return null;
        }
        #endregion


        #region memory management/Garbage Collector

        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Suppressing finalization after the managed cleanup keeps the finalizer from
                // calling Dispose(false) later.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reached only when Dispose was never called; passing false means nothing is released.
        /// </summary>
        ~ConfigurationItemVisibilityService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            try
            {
                // Releases the repository's StoreContext only on the explicit disposing path, and
                // only when both the repository and its context are non-null. The repository
                // itself is not disposed.
                if (disposing && _ConfigurationItemVisibilityRepository != null && _ConfigurationItemVisibilityRepository.StoreContext != null) _ConfigurationItemVisibilityRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }
}
