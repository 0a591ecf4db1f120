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
    public class ConfigurationAtomService : IConfigurationAtomService
    {
        #region Attributes

        /// <summary>
        /// The repository also supplies StoreContext, which is the unit of work that commits go
        /// through and the object this service disposes.
        /// </summary>
        private IConfigurationAtomRepository _ConfigurationAtomRepository;
        #endregion

        #region Default & Custom Constructors

        /// <summary>
        /// Domain service constructor
        /// </summary>
        /// <param name="configurationAtomRepository">Configuration atom repository</param>
        public ConfigurationAtomService(IConfigurationAtomRepository configurationAtomRepository)
        {
            // Rejecting null here means no other member has to check the repository before using
            // it.
            if (configurationAtomRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }

            _ConfigurationAtomRepository = configurationAtomRepository;
        }

        #endregion

        /// <summary>
        /// Port for access to FindConfigurationAtomById method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public ConfigurationAtom FindConfigurationAtomById(Int32 id)
        {
            // Returns null when no atom matches the id. If several match, only the first one the
            // repository returns is kept.
            ConfigurationAtomByIdSpecification spec = new ConfigurationAtomByIdSpecification(id);
            return _ConfigurationAtomRepository.FindConfigurationAtomById(spec).FirstOrDefault<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsAtomByDefintionVersionSetId method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public List<ConfigurationAtom> FindConfigurationsAtomByDefintionVersionSetId(Int32 id)
        {
            // This is the specification-based lookup. Don't confuse it with
            // FindConfigurationsAtomByDefintionSetVersionId below, which passes the raw id to
            // different repository methods. The result is an empty list, never null, when nothing
            // matches.
            ConfigurationAtomByDefinitionSetVersionIdSpecification spec = new ConfigurationAtomByDefinitionSetVersionIdSpecification(id);
            return _ConfigurationAtomRepository.FindConfigurationsAtomInDefinitionSetVersion(spec).ToList<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsAtomByDefintionVersionSetId_Include method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public List<ConfigurationAtom> FindConfigurationsAtomByDefintionVersionSetId_Include(Int32 id)
        {
            // Uses the same specification as the plain variant but sends it to the repository's
            // _Include query.
            ConfigurationAtomByDefinitionSetVersionIdSpecification spec = new ConfigurationAtomByDefinitionSetVersionIdSpecification(id);
            return _ConfigurationAtomRepository.FindConfigurationsAtomInDefinitionSetVersion_Include(spec).ToList<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsAtomByDefintionVersionSetId_Only method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public List<ConfigurationAtom> FindConfigurationsAtomByDefintionVersionSetId_Only(Int32 id)
        {
            // Uses the same specification again but sends it to the repository's _Only query.
            ConfigurationAtomByDefinitionSetVersionIdSpecification spec = new ConfigurationAtomByDefinitionSetVersionIdSpecification(id);
            return _ConfigurationAtomRepository.FindConfigurationsAtomInDefinitionSetVersion_Only(spec).ToList<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationAtomById_Only method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public ConfigurationAtom FindConfigurationAtomById_Only(Int32 id)
        {
            // UpdateConfigurationAtom and DeleteConfigurationAtom use this same by-id query to
            // load the stored atom. Returns null when the id is unknown.
            ConfigurationAtomByIdSpecification spec = new ConfigurationAtomByIdSpecification(id);
            return _ConfigurationAtomRepository.FindConfigurationAtomById_Only(spec).FirstOrDefault<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationAtomById_Include method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public ConfigurationAtom FindConfigurationAtomById_Include(Int32 id)
        {
            ConfigurationAtomByIdSpecification spec = new ConfigurationAtomByIdSpecification(id);
            return _ConfigurationAtomRepository.FindConfigurationAtomById_Include(spec).FirstOrDefault<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationAtomByCriterion method
        /// </summary>
        /// <param name="criterion">model generic criterion</param>
        /// <returns>Result Object from query</returns>
        public ConfigurationAtom FindConfigurationAtomByCriterion(Int32 criterion)
        {
            // If several atoms share the criterion, only the first one returned is kept. Returns
            // null if none match.
            ConfigurationAtomByCriterionSpecification spec = new ConfigurationAtomByCriterionSpecification(criterion);
            return _ConfigurationAtomRepository.FindConfigurationAtomByCriterion(spec).FirstOrDefault<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsAtomByDefinitionSetVersion method
        /// </summary>
        /// <param name="definitionSetVersionId">definition set version Id</param>
        /// <returns>Result Object from query</returns>
        public List<ConfigurationAtom> FindConfigurationsAtomByDefintionSetVersionId(int definitionSetVersionId)
        {
            // Takes the id directly instead of a specification. ToList gives an empty list when
            // nothing matches.
            return _ConfigurationAtomRepository.FindConfigurationsAtomByDefinitionSetVersion(definitionSetVersionId).ToList<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsAtomByDefinitionSetVersion_Only method
        /// </summary>
        /// <param name="definitionSetVersionId">definition set version Id</param>
        /// <returns>Result Object from query</returns>
        public List<ConfigurationAtom> FindConfigurationsAtomByDefintionSetVersionId_Only(int definitionSetVersionId)
        {
            return _ConfigurationAtomRepository.FindConfigurationsAtomByDefinitionSetVersion_Only(definitionSetVersionId).ToList<ConfigurationAtom>();
        }

        /// <summary>
        /// Port for access to FindConfigurationsAtomByDefinitionSetVersion_Include method
        /// </summary>
        /// <param name="definitionSetVersionId">definition set version Id</param>
        /// <returns>Result Object from query</returns>
        public List<ConfigurationAtom> FindConfigurationsAtomByDefintionSetVersionId_Include(int definitionSetVersionId)
        {
            return _ConfigurationAtomRepository.FindConfigurationsAtomByDefinitionSetVersion_Include(definitionSetVersionId).ToList<ConfigurationAtom>();
        }

        /// <summary>
        /// Copies the editable fields of configurationAtom onto the stored atom with the same Id,
        /// then commits. Returns null on success, "No Encontrado." when no atom has that Id, or the
        /// exception message on any failure.
        /// </summary>
        public string UpdateConfigurationAtom(ConfigurationAtom configurationAtom)
        {
            // A null configurationAtom or a null DefinitionSetVersion throws inside this try. The
            // caller gets back a message, not an exception.
            try
            {
                IUnitOfWork unitOfWork = _ConfigurationAtomRepository.StoreContext;
                ConfigurationAtom entity = _ConfigurationAtomRepository.FindConfigurationAtomById_Only(new ConfigurationAtomByIdSpecification(configurationAtom.Id)).FirstOrDefault();
                // This runs before the found check, so it is called even when the result is "No
                // Encontrado.". The atom's DefinitionSetVersion is set to its result below.
                DefinitionSetVersion definitionSetVersion = _ConfigurationAtomRepository.AddDefinitionSetVersionToRepository(configurationAtom.DefinitionSetVersion.Id);

                // The argument object is never passed to the repository. Only the listed fields
                // are copied from it, and any field not listed keeps its stored value.
                if (entity != null)
                {
                    // Update Values
                    #region Set all properties

                    entity.Name = configurationAtom.Name;
                    entity.Description = configurationAtom.Description;
                    entity.Criterion = configurationAtom.Criterion;
                    entity.Position = configurationAtom.Position;
                    entity.Visibility = configurationAtom.Visibility;
                    entity.Type = configurationAtom.Type;
                    entity.Lang_01_ES_es = configurationAtom.Lang_01_ES_es;
                    entity.Lang_02_EN_us = configurationAtom.Lang_02_EN_us;
                    entity.Lang_03_TR_tr = configurationAtom.Lang_03_TR_tr;
                    entity.Lang_04_FR_fr = configurationAtom.Lang_04_FR_fr;
                    entity.IsHidden = configurationAtom.IsHidden;
                    entity.LevelAcces = configurationAtom.LevelAcces;
                    entity.Lang_05_DE_de = configurationAtom.Lang_05_DE_de;
                    entity.Lang_06_PT_pt = configurationAtom.Lang_06_PT_pt;
                    entity.Lang_07_Reserved = configurationAtom.Lang_07_Reserved;
                    entity.Lang_08_Reserved = configurationAtom.Lang_08_Reserved;
                    // Uses the instance resolved through the repository. From
                    // configurationAtom.DefinitionSetVersion, only its Id is read.
                    entity.DefinitionSetVersion = definitionSetVersion;
                    #endregion

                    // Mark the entity object as modified object for UOW
                    _ConfigurationAtomRepository.Modify(entity);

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
                // Only the top-level message is returned; the exception type, inner exceptions and
                // stack trace are dropped. Failures from Commit also end up here.
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes the stored atom whose Id matches configurationAtom.Id and ignores the other
        /// fields of the argument. Follows the same return convention as UpdateConfigurationAtom.
        /// </summary>
        public string DeleteConfigurationAtom(ConfigurationAtom configurationAtom)
        {
            try
            {
                IUnitOfWork unitOfWork = _ConfigurationAtomRepository.StoreContext;
                ConfigurationAtom entity = _ConfigurationAtomRepository.FindConfigurationAtomById_Only(new ConfigurationAtomByIdSpecification(configurationAtom.Id)).FirstOrDefault();

                // Remove only marks the atom for deletion. Nothing is deleted until the Commit
                // that follows.
                if (entity != null)
                {
                    // Mark the entity object as removed object for UOW
                    _ConfigurationAtomRepository.Remove(entity);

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
                // Runs only after Dispose(true) succeeds, so the finalizer will not call
                // Dispose(false) later. If Dispose(true) throws, the finalizer stays registered.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged, keeping its original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Destructor dispose
        /// </summary>
        ~ConfigurationAtomService()
        {
            // The finalizer passes false, so the store context is not touched on the finalizer
            // thread.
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
                // This context belongs to the repository passed in, yet it is disposed here.
                // Anything else sharing that repository or context finds it disposed as well.
                if (disposing && _ConfigurationAtomRepository != null && _ConfigurationAtomRepository.StoreContext != null)
                {
                    _ConfigurationAtomRepository.StoreContext.Dispose();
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
