/*
 * Reads and edits ConfigurationAtomSubItemUnit records through one injected repository that also
 * supplies the unit of work for saving. Each query either wraps the id in a specification or
 * passes it raw, then returns a List via ToList or one item via FirstOrDefault. Update and delete
 * reload the stored unit by Id, act on that loaded instance, commit through the repository's
 * StoreContext, and return null, "No Encontrado." or an exception message instead of throwing.
 * Dispose(true) disposes that shared StoreContext.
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
    /// Every query, Modify/Remove and Commit goes through the single repository field, so they all
    /// share one StoreContext.
    /// </summary>
    public class ConfigurationAtomSubItemUnitService : IConfigurationAtomSubItemUnitService, IDisposable
    {
        #region - Fields -
        /// <summary>
        /// Assigned only in the constructor, so it is never null once the service is constructed.
        /// </summary>
        private IConfigurationAtomSubItemUnitRepository _ConfigurationAtomSubItemUnitRepository;
        #endregion
        #region - Constructors -
        public ConfigurationAtomSubItemUnitService(IConfigurationAtomSubItemUnitRepository configurationAtomSubItemRepository)
        {
            // A null repository fails at construction with ArgumentNullException, so no method
            // needs to check the field.
            if (configurationAtomSubItemRepository == null) { throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized); }
            _ConfigurationAtomSubItemUnitRepository = configurationAtomSubItemRepository;
        }
        #endregion
        #region - IConfigurationAtomSubItemUnitService - 
        /// <summary>
        /// Builds a specification from the sub-item id and materialises the matches; an empty
        /// repository result gives an empty list.
        /// </summary>
        public List<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitsInConfigurationAtomSubItem(int id)
        {
            ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification specification = new ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification(id);
            return _ConfigurationAtomSubItemUnitRepository.FindConfigurationAtomSubItemUnitsInConfigurationAtomSubItem(specification).ToList();
        }
        /// <summary>
        /// Passes the sub-item id straight to the repository without a specification and returns
        /// the results as a list.
        /// </summary>
        public List<ConfigurationAtomSubItemUnit> FindConfigurationAtomSubItemUnitsByConfigurationAtomSubItem(int id)
        {
            return _ConfigurationAtomSubItemUnitRepository.FindConfigurationAtomSubItemUnitsByConfigurationAtomSubItem(id).ToList();
        }
        /// <summary>
        /// FirstOrDefault returns null when no unit has this id.
        /// </summary>
        public ConfigurationAtomSubItemUnit FindConfigurationAtomSubItemUnitById(int id)
        {
            ConfigurationAtomSubItemUnitByIdSpecification specсification = new ConfigurationAtomSubItemUnitByIdSpecification(id);
            return _ConfigurationAtomSubItemUnitRepository.FindConfigurationAtomSubItemUnitById(specсification).FirstOrDefault();
        }
        /// <summary>
        /// Works like FindConfigurationAtomSubItemUnitById but uses the repository's _Only lookup;
        /// it also returns null when nothing matches.
        /// </summary>
        public ConfigurationAtomSubItemUnit FindConfigurationAtomSubItemUnitById_Only(int id)
        {
            ConfigurationAtomSubItemUnitByIdSpecification specсification = new ConfigurationAtomSubItemUnitByIdSpecification(id);
            return _ConfigurationAtomSubItemUnitRepository.FindConfigurationAtomSubItemUnitById_Only(specсification).FirstOrDefault();
        }
        /// <summary>
        /// Returns null on success, "No Encontrado." when the Id is not stored, or the message of
        /// any exception, including the NullReferenceException thrown for a null argument.
        /// </summary>
        public string UpdateConfigurationAtomSubItemUnit(ConfigurationAtomSubItemUnit configurationAtomSubItemUnit)
        {
            try
            {
                // The repository's StoreContext serves as the unit of work whose Commit saves the
                // Modify below.
                IUnitOfWork unitOfWork = _ConfigurationAtomSubItemUnitRepository.StoreContext;

                // The stored entity is reloaded by Id so that only the copied fields change; the
                // caller's object is used purely as a source of values.
                ConfigurationAtomSubItemUnit result = _ConfigurationAtomSubItemUnitRepository
                    .FindConfigurationAtomSubItemUnitById(new ConfigurationAtomSubItemUnitByIdSpecification(configurationAtomSubItemUnit.Id))
                    .FirstOrDefault();

                if (result != null)
                {
                    // Copies the unit text and all eight language columns. Id and any property not
                    // listed keep their stored values.
                    result.Unit = configurationAtomSubItemUnit.Unit;
                    result.Lang_01_ES_es = configurationAtomSubItemUnit.Lang_01_ES_es;
                    result.Lang_02_EN_us = configurationAtomSubItemUnit.Lang_02_EN_us;
                    result.Lang_03_TR_tr = configurationAtomSubItemUnit.Lang_03_TR_tr;
                    result.Lang_04_FR_fr = configurationAtomSubItemUnit.Lang_04_FR_fr;
                    result.Lang_05_DE_de = configurationAtomSubItemUnit.Lang_05_DE_de;
                    result.Lang_06_PT_pt = configurationAtomSubItemUnit.Lang_06_PT_pt;
                    result.Lang_07_Reserved = configurationAtomSubItemUnit.Lang_07_Reserved;
                    result.Lang_08_Reserved = configurationAtomSubItemUnit.Lang_08_Reserved;
                    // Modify must come before Commit so the copied values are part of the save; a
                    // commit failure is caught below and returned as text.
                    _ConfigurationAtomSubItemUnitRepository.Modify(result);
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
        /// <summary>
        /// Only the argument's Id is used; the instance removed is the one the repository loaded,
        /// and the Commit that follows saves the removal.
        /// </summary>
        public string DeleteConfigurationAtomSubItemUnit(ConfigurationAtomSubItemUnit configurationAtomSubItemUnit)
        {
            try
            {
                IUnitOfWork unitOfWork = _ConfigurationAtomSubItemUnitRepository.StoreContext;

                ConfigurationAtomSubItemUnit result = _ConfigurationAtomSubItemUnitRepository
                    .FindConfigurationAtomSubItemUnitById(new ConfigurationAtomSubItemUnitByIdSpecification(configurationAtomSubItemUnit.Id))
                    .FirstOrDefault();

                if (result != null)
                {
                    _ConfigurationAtomSubItemUnitRepository.Remove(result);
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
        /// finalizer does not run for this instance.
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
        /// The finalizer passes false, so the StoreContext is left untouched during finalization.
        /// </summary>
        ~ConfigurationAtomSubItemUnitService()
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
                    // Null-checks before disposing; this ends the unit of work used by
                    // UpdateConfigurationAtomSubItemUnit and DeleteConfigurationAtomSubItemUnit.
                    if (_ConfigurationAtomSubItemUnitRepository != null && _ConfigurationAtomSubItemUnitRepository.StoreContext != null)
                    {
                        _ConfigurationAtomSubItemUnitRepository.StoreContext.Dispose();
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
