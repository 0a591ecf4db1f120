using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    //-----------------------------------------------------
    // Class that represent the SettingService
    //-----------------------------------------------------
    public class SettingService : ISettingService, IDisposable
    {
        /// <summary>
        /// Its StoreContext is the unit of work committed by update and delete, and Dispose(true)
        /// disposes it.
        /// </summary>
        private ISettingRepository _SettingRepository;

        //-------------------------------------
        // Constructor 
        //-------------------------------------
        public SettingService(ISettingRepository settingRepository)
        {
            // Validate that is not NULL
            if (settingRepository == null)
            {
                string message = Resources.ExceptionDependenciesAreNotInitialized;

                // Raise an argument exception
                throw new ArgumentNullException(message);
            }

            // Save the reference
            this._SettingRepository = settingRepository;
        }

        /// <summary>
        /// Método que devuelve una lista de Settings dado el
        ///  Id de la versión de Definitoon Set Version del la version del Perfil de la 
        ///imagen que el aplicativo esta utilizando. 
        /// </summary>
        /// <param name="id">DataProfileVersion's id.</param>
        /// <returns> List of Setting.</returns>
        public List<Setting> FindSettingsByDefintionVersionSetId(int id)
        {
            SettingByDefinitionSetVersionIdSpecification specification = new SettingByDefinitionSetVersionIdSpecification(id);
            IList<Setting> settings = this._SettingRepository.FindSettingsInDefinitionSetVersion(specification).ToList();
            // ToList already produces a List, so this cast always succeeds.
            return (List<Setting>)settings;
        }

        /// <summary>
        /// Método que devuelve una Setting Dado su id.
        /// </summary>
        /// <param name="id">Setting's id.</param>
        /// <returns> Setting.</returns>
        public Setting FindSettingById(int id)
        {
            SettingByIdSpecification settingByIdSpecification = new SettingByIdSpecification(id);
            // FirstOrDefault gives null for an unknown id.
            return this._SettingRepository.FindSettingById(settingByIdSpecification).FirstOrDefault();
        }

        public Setting FindSettingByIdWhithChild(int id)
        {
            SettingByIdSpecification settingByIdSpecification = new SettingByIdSpecification(id);
            return this._SettingRepository.FindSettingByIdWithChild(settingByIdSpecification).FirstOrDefault();
        }

        public List<Setting> FindSettingsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // ToList fills the list now, and no match gives an empty list, never null.
            return this._SettingRepository.FindSettingsByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        //-------------------------------------
        // Update the Setting having the same identity
        //-------------------------------------
        public string UpdateSetting(Setting setting)
        {
            // The method returns null when committed and "No Encontrado." when the id is unknown.
            // Any exception, a null argument included, is returned as its message text rather than
            // thrown.
            try
            {
                // Get the unit of work
                IUnitOfWork unitOfWork = _SettingRepository.StoreContext;
                // It stays null unless the argument carries a SettingGroup, so updating with no
                // group clears the stored group link.
                SettingGroup settingGroup = null;
                // Find the Setting via identity
                SettingByIdSpecification settingIdSpecification = new SettingByIdSpecification(setting.Id);
                // The stored setting is reloaded by id and changed in place, and the argument is
                // never attached.
                Setting currentSetting = _SettingRepository.FindSettingById(settingIdSpecification).FirstOrDefault();
                // A DefinitionSetVersion is required: a null one on the argument throws here,
                // before the not-found check, and the catch returns that as the error text. The
                // stored setting gets the instance returned for the id, not the argument's object.
                DefinitionSetVersion definitionSetVersion = _SettingRepository.AddDefinitionSetVersionToRepository(setting.DefinitionSetVersion.Id);
                if (setting.SettingGroup != null)
                {
                    // Only the group's id is read from the argument, and the instance assigned
                    // below comes from the repository.
                    settingGroup = _SettingRepository.AddSettingGroupToRepository(setting.SettingGroup.Id);
                }

                // Check for null. Null will be returned if id is not found
                if (currentSetting != null)
                {
                    // Update the required attributes
                    currentSetting.Name = setting.Name;
                    // Values are copied as given, so a null or default on the argument overwrites
                    // the stored value. Guid and GuidMaster are replaced too.
                    currentSetting.Description = setting.Description;
                    currentSetting.Position = setting.Position;
                    currentSetting.Criterion = setting.Criterion;
                    currentSetting.Main = setting.Main;
                    currentSetting.General = setting.General;
                    currentSetting.Guid = setting.Guid;
                    currentSetting.Helper = setting.Helper;
                    currentSetting.FeaturePosition = setting.FeaturePosition;
                    currentSetting.ModbusAdress = setting.ModbusAdress;
                    currentSetting.ModbusMapCommandNameRead = setting.ModbusMapCommandNameRead;
                    currentSetting.Lang_01_Es_es = setting.Lang_01_Es_es;
                    currentSetting.Lang_02_EN_us = setting.Lang_02_EN_us;
                    currentSetting.Lang_03_TR_tr = setting.Lang_03_TR_tr;
                    currentSetting.Lang_04_FR_fr = setting.Lang_04_FR_fr;
                    currentSetting.Lang_05_DE_de = setting.Lang_05_DE_de;
                    currentSetting.Lang_06_PT_pt = setting.Lang_06_PT_pt;
                    currentSetting.Lang_07_Reserved = setting.Lang_07_Reserved;
                    currentSetting.Lang_08_Reserved = setting.Lang_08_Reserved;
                    currentSetting.GuidMaster = setting.GuidMaster;
                    currentSetting.ProfileId = setting.ProfileId;

                    currentSetting.DefinitionSetVersion = definitionSetVersion;
                    // This is assigned even when null, which removes an existing group link.
                    currentSetting.SettingGroup = settingGroup;

                    // Saves all the modified items to the ObjectContext.
                    _SettingRepository.Modify(currentSetting);

                    // Commit the items
                    unitOfWork.Commit(CommitOption.ClientWins);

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

        //-------------------------------------
        // Delete the Setting having the same identity
        //-------------------------------------
        public string DeleteSetting(Setting setting)
        {
            try
            {
                // Get the unit of work
                IUnitOfWork unitOfWork = _SettingRepository.StoreContext;

                // Find the Setting via identity
                SettingByIdSpecification settingIdSpecification = new SettingByIdSpecification(setting.Id);
                // Deletion uses only the argument's Id and removes the tracked instance for it.
                Setting currentSetting = _SettingRepository.FindSettingById(settingIdSpecification).FirstOrDefault();

                // Check for null. Null will be returned if id is not found
                if (currentSetting != null)
                {
                    // Delete the Setting
                    _SettingRepository.Remove(currentSetting);

                    // Commits to the database all the changes asociated with a unit of work.
                    unitOfWork.Commit(CommitOption.ClientWins);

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

        #region Implementation Disposable
        /// <summary>
        /// Dispose 
        /// </summary>        
        public void Dispose()
        {
            try
            {
                this.Dispose(true);

                // After an explicit Dispose the finalizer has no work left, so it is skipped.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SettingService"/> class.
        /// </summary>
        ~SettingService()
        {
            // With false, the managed context is not touched from the finalizer.
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Null checks on the repository and its context make Dispose a no-op when either
                // is missing. The context is the one every commit here uses, so no update or
                // delete should follow.
                if (disposing && this._SettingRepository != null && this._SettingRepository.StoreContext != null)
                {
                    this._SettingRepository.StoreContext.Dispose();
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
