/*
 * Looks up, updates and deletes ConfigurationInformation entities through one injected
 * IConfigurationInformationRepository. Lookups by definition set version come in two forms: one
 * wraps the id in a specification and the other passes it raw. Results are enumerated into lists
 * or reduced with FirstOrDefault. Update and delete reload the stored entity by Id, change or
 * remove it, commit the repository's StoreContext, and report null, a not-found text or an
 * exception message. Dispose releases that StoreContext.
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
    public class ConfigurationInformationService : IConfigurationInformationService, IDisposable
    {
        #region vars

        /// <summary>
        /// Set once by the constructor and never null after it. Its StoreContext is committed by
        /// update and delete and disposed by Dispose.
        /// </summary>
        private IConfigurationInformationRepository _ConfigurationInformationRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Throws ArgumentNullException for a null repository, so no instance ever exists without
        /// one.
        /// </summary>
        public ConfigurationInformationService(IConfigurationInformationRepository configurationInformationRepository)
        {
            if (configurationInformationRepository == null)
            {
                throw new ArgumentNullException(Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _ConfigurationInformationRepository = configurationInformationRepository;
        }

        #endregion

        #region Methods

        /// <summary>
        /// INFORMACIÓN DE CONFIGURACIÓN
        /// </summary>
        /// <param name="id">id de instancia</param>
        /// <returns></returns>
        public List<ConfigurationInformation> FindConfigurationInformationsByDefintionVersionSetId(int id)
        {
            // Despite the parameter name, the id is a definition set version id, and it is wrapped
            // in ConfigurationInformationByDefinitionSetVersionIdSpecification.
            // FindConfigurationInformationsByDefinitionSetVersionId below takes the same kind of
            // id without a specification.
            ConfigurationInformationByDefinitionSetVersionIdSpecification Spec = new ConfigurationInformationByDefinitionSetVersionIdSpecification(id);
            return _ConfigurationInformationRepository.FindConfigurationInformationsInDefinitionSetVersion(Spec).ToList();
        }

        /// <summary>
        /// INFORMACIÓN DE CONFIGURACIÓN
        /// </summary>
        /// <param name="id">Campo Id</param>
        /// <returns></returns>
        public ConfigurationInformation FindConfigurationInformationById(int id)
        {
            ConfigurationInformationByIdSpecification ConfigurationInformationSpec = new ConfigurationInformationByIdSpecification(id);
            // Returns null when no entity has this id. Update and delete reload through the same
            // specification.
            return _ConfigurationInformationRepository.FindConfigurationInformationById(ConfigurationInformationSpec).FirstOrDefault();
        }

        /// <summary>
        /// INFORMACIÓN DE CONFIGURACIÓN
        /// </summary>
        ///<param name="definitionSetVersionId">Campo DefinitionSetVersionId</param>
        /// <returns></returns>
        public List<ConfigurationInformation> FindConfigurationInformationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // The raw id is passed straight to the repository, and ToList produces a new list that
            // the caller owns.
            return _ConfigurationInformationRepository.FindConfigurationInformationsByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        /// <summary>
        /// INFORMACIÓN DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationInformation">Campos a actualizar</param>
        /// <returns></returns>
        public string UpdateConfigurationInformation(ConfigurationInformation configurationInformation)
        {
            // Failures, including a null argument whose Id cannot be read, are caught and returned
            // as the exception message instead of being thrown.
            try
            {
                var uow = _ConfigurationInformationRepository.StoreContext;
                // Only the Id of the argument selects the row. Its values are then copied onto the
                // stored instance, and that instance is what gets modified and committed.
                var definitionSelected = _ConfigurationInformationRepository.FindConfigurationInformationById(new ConfigurationInformationByIdSpecification(configurationInformation.Id)).FirstOrDefault();
                if (definitionSelected != null)
                {
                    // Only these four properties can be updated. Everything else on the stored
                    // entity, Id included, keeps its value, so widening the update means adding
                    // assignments here.
                    definitionSelected.InitPosition = configurationInformation.InitPosition;
                    definitionSelected.Size = configurationInformation.Size;
                    definitionSelected.FirstCriterionPosition = configurationInformation.FirstCriterionPosition;
                    definitionSelected.BusinessType = configurationInformation.BusinessType;

                    // Modify comes before the commit, which writes the change through the
                    // StoreContext captured above using CommitOption.SaveAndRefreshChanges.
                    _ConfigurationInformationRepository.Modify(definitionSelected);
                    uow.Commit(CommitOption.SaveAndRefreshChanges);
                }
                else
                {
                    // When the Id is not found, the method returns this text and commits nothing.
                    return "No Encontrado.";
                }
            }
            catch (Exception e)
            {
                // Only the message is returned, so a lookup failure and a commit failure look the
                // same to the caller.
                return e.Message;
            }
            // Null means the change was committed.
            return null;
        }

        /// <summary>
        /// INFORMACIÓN DE CONFIGURACIÓN
        /// </summary>
        /// <param name="configurationInformation">Campos a eliminar</param>
        /// <returns></returns>
        public string DeleteConfigurationInformation(ConfigurationInformation configurationInformation)
        {
            try
            {
                var uow = _ConfigurationInformationRepository.StoreContext;
                // The stored instance found by Id is removed rather than the object passed in, so
                // only the argument's Id needs to be set.
                var entityToDelete = _ConfigurationInformationRepository.FindConfigurationInformationById(new ConfigurationInformationByIdSpecification(configurationInformation.Id)).FirstOrDefault();
                if (entityToDelete != null)
                {
                    _ConfigurationInformationRepository.Remove(entityToDelete);
                    uow.Commit(CommitOption.SaveAndRefreshChanges);
                }
                else
                {
                    // A second delete of the same Id lands here and reports not found.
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

        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Stops the finalizer from running after explicit disposal.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls Dispose(false), which releases nothing, since only the disposing path touches the
        /// StoreContext.
        /// </summary>
        ~ConfigurationInformationService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            try
            {
                // Disposes only the repository's StoreContext, and only on explicit disposal. The
                // null checks skip it when the repository or its context is missing.
                if (disposing && _ConfigurationInformationRepository != null && _ConfigurationInformationRepository.StoreContext != null) _ConfigurationInformationRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }
}
