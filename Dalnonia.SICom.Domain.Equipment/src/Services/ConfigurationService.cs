namespace Dalnonia.SICom.Domain.Equipment.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Properties;

    /// <summary>
    /// Domain service for read/write data from store context
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        #region Attributes

        /// <summary>
        /// The repository's StoreContext is both the unit of work for commits and what Dispose
        /// releases.
        /// </summary>
        private IConfigurationRepository _ConfigurationRepository;

        #endregion

        #region Default & Custom Constructors

        /// <summary>
        /// Domain service constructor
        /// </summary>
        /// <param name="configurationRepository">Configuration repository</param>
        public ConfigurationService(IConfigurationRepository configurationRepository)
        {
            if (configurationRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }

            _ConfigurationRepository = configurationRepository;
        }

        #endregion

        #region Methods for to extend the Unit of Work behavior

        /// <summary>
        /// Port for access to FindConfigurationsByDefintionVersionSetId method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public List<Configuration> FindConfigurationsByDefintionVersionSetId(Int32 id)
        {
            // This is the specification-based lookup. FindConfigurationsByDefinitionSetVersionId
            // below takes the raw id and calls a different repository method. Returns an empty
            // list when nothing matches.
            ConfigurationByDefinitionSetVersionIdSpecification spec = new ConfigurationByDefinitionSetVersionIdSpecification(id);
            return _ConfigurationRepository.FindConfigurationsInDefinitionSetVersion(spec).ToList<Configuration>();
        }


        #endregion

        /// <summary>
        /// Port for access to FindConfigurationById method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public Configuration FindConfigurationById(Int32 id)
        {
            // Returns null when no configuration has this id.
            ConfigurationByIdSpecification spec = new ConfigurationByIdSpecification(id);
            return _ConfigurationRepository.FindConfigurationById(spec).FirstOrDefault<Configuration>();
        }

        /// <summary>
        /// Port for access to FindConfigurationByCriterion method
        /// </summary>
        /// <param name="criterion">model generic criterion</param>
        /// <returns>Result Object from query</returns>
        public Configuration FindConfigurationByCriterion(Int32 criterion)
        {
            // If several configurations share the criterion, only the first one returned is kept.
            // Returns null if none match.
            ConfigurationByCriterionSpecification spec = new ConfigurationByCriterionSpecification(criterion);
            return _ConfigurationRepository.FindConfigurationByCriterion(spec).FirstOrDefault<Configuration>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsByDefinitionSetVersionId method
        /// </summary>
        /// <param name="definitionSetVersionId">definition set version Id</param>
        /// <returns>Result Object from query</returns>
        public List<Configuration> FindConfigurationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _ConfigurationRepository.FindConfigurationsByDefinitionSetVersionId(definitionSetVersionId).ToList<Configuration>();
        }

        /// <summary>
        /// Copies the editable fields onto the stored configuration with the same Id, then commits.
        /// Returns null on success, "No Encontrado." when the Id is unknown, or the exception
        /// message on failure, including when the argument is null.
        /// </summary>
        public string UpdateConfiguration(Configuration configuration)
        {
            try
            {
                IUnitOfWork unitOfWork = _ConfigurationRepository.StoreContext;
                // Only configuration.Id is used to find the row. The argument object itself is
                // never handed to the repository.
                Configuration entity = _ConfigurationRepository.FindConfigurationById(new ConfigurationByIdSpecification(configuration.Id)).FirstOrDefault();

                // Fields not assigned below keep their stored values. DefinitionSetVersion is one
                // of them, so an update never moves a configuration to another definition set
                // version.
                if (entity != null)
                {
                    // Update Values
                    entity.Name = configuration.Name;
                    entity.Description = configuration.Description;
                    entity.Criterion = configuration.Criterion;
                    entity.Main = configuration.Main;
                    entity.Position = configuration.Position;
                    entity.Visibility = configuration.Visibility;
                    entity.Type = configuration.Type;
                    entity.LevelAcces = configuration.LevelAcces;
                    entity.Lang_01_Es_es = configuration.Lang_01_Es_es;
                    entity.Lang_02_EN_us = configuration.Lang_02_EN_us;
                    entity.Lang_03_TR_tr = configuration.Lang_03_TR_tr;
                    entity.Lang_04_FR_fr = configuration.Lang_04_FR_fr;
                    entity.Lang_05_DE_de = configuration.Lang_05_DE_de;
                    entity.Lang_06_PT_pt = configuration.Lang_06_PT_pt;
                    entity.Lang_07_Reserved = configuration.Lang_07_Reserved;
                    entity.Lang_08_Reserved = configuration.Lang_08_Reserved;

                    // Mark the entity object as modified object for UOW
                    _ConfigurationRepository.Modify(entity);

                    // Save changes from the current bussiness transaction
                    unitOfWork.Commit(CommitOption.SaveOnlyCurrentTransaction);

                    // return null
                    return null;
                }
                else
                {
                    // not found
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Only the top-level message is returned; the exception type and inner exceptions
                // are dropped. Failures from Commit also end up here.
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes the stored configuration whose Id matches and ignores the other fields of the
        /// argument. Follows the same return convention as UpdateConfiguration.
        /// </summary>
        public string DeleteConfiguration(Configuration configuration)
        {
            try
            {
                IUnitOfWork unitOfWork = _ConfigurationRepository.StoreContext;
                Configuration entity = _ConfigurationRepository.FindConfigurationById(new ConfigurationByIdSpecification(configuration.Id)).FirstOrDefault();

                if (entity != null)
                {
                    // Mark the entity object as removed object for UOW
                    _ConfigurationRepository.Remove(entity);

                    // Save changes from the current bussiness transaction
                    unitOfWork.Commit(CommitOption.SaveOnlyCurrentTransaction);

                    // return null
                    return null;
                }
                else
                {
                    // not found
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #region Cleanup Code
        /// <summary>
        /// Dispose unmanaged resources managed where not same this class
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Call the dispose method
                Dispose(true);
                // Stops the finalizer from running once managed cleanup is done. This line is not
                // reached if Dispose(true) throws.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Destructor dispose
        /// </summary>
        ~ConfigurationService()
        {
            // Passes false so the finalizer never touches the store context.
            Dispose(false);
        }

        /// <summary>
        /// Overient method of dispose
        /// </summary>
        /// <param name="disposing">not managed object</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing && _ConfigurationRepository != null && _ConfigurationRepository.StoreContext != null)
                {
                    // Disposes the context owned by the injected repository, which is shared with
                    // anything else holding that repository.
                    _ConfigurationRepository.StoreContext.Dispose();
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
