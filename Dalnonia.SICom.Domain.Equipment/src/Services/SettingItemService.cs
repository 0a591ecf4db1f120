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
    // Class that represent the SettingItemService
    //-----------------------------------------------------
    public class SettingItemService : ISettingItemService, IDisposable
    {
        /// <summary>
        /// Its StoreContext is the unit of work committed by update and delete, and Dispose(true)
        /// disposes it.
        /// </summary>
        private ISettingItemRepository _SettingItemRepository;

        //-------------------------------------
        // Constructor 
        //-------------------------------------
        public SettingItemService(ISettingItemRepository settingItemRepository)
        {
            // Validate that is not NULL
            if (settingItemRepository == null)
            {
                string message = Resources.ExceptionDependenciesAreNotInitialized;

                // Raise an argument exception
                throw new ArgumentNullException(message);
            }

            // Save the reference
            this._SettingItemRepository = settingItemRepository;
        }

        public SettingItem FindSettingItemByGuid(Guid guidValue)
        {
            SettingItemByGuidSpecification SettingItemSpecification = new SettingItemByGuidSpecification(guidValue);

            // Get list of all SettingItem in the system
            List<SettingItem> allSettingItemlist = this._SettingItemRepository.FindSettingItemByGuid(SettingItemSpecification).ToList();

            // When several items carry the same Guid, only the first the repository lists is
            // returned. With no match, the result is null.
            return allSettingItemlist.FirstOrDefault();
        }

        public SettingItem FindSettingItemById(int id)
        {
            SettingItemByIdSpecification SettingItemSpecification = new SettingItemByIdSpecification(id);

            // Get list of all SettingItem in the system
            List<SettingItem> allSettingItemlist = this._SettingItemRepository.FindSettingItemById(SettingItemSpecification).ToList();

            return allSettingItemlist.FirstOrDefault();
        }

        public List<SettingItem> FindSettingItemsBySettingId(int settingId)
        {
            // ToList fills the list now, and no match gives an empty list, never null.
            return this._SettingItemRepository.FindSettingItemsBySettingId(settingId).ToList();
        }

        //-------------------------------------
        // Update the SettingItem having the same identity
        //-------------------------------------
        public string UpdateSettingItem(SettingItem settingItem)
        {
            // The method returns null when committed and "No Encontrado." when the id is unknown.
            // Any exception, a null argument included, is returned as its message text rather than
            // thrown.
            try
            {
                // Get the unit of work
                IUnitOfWork unitOfWork = _SettingItemRepository.StoreContext;

                // Find the SettingItem via identity
                SettingItemByIdSpecification SettingItemIdSpecification = new SettingItemByIdSpecification(settingItem.Id);
                // The stored item is reloaded by id and changed in place. Only the values copied
                // below are taken from the argument.
                SettingItem currentSettingItem = _SettingItemRepository.FindSettingItemById(SettingItemIdSpecification).FirstOrDefault();

                // Check for null. Null will be returned if id is not found
                if (currentSettingItem != null)
                {
                    // Update the required attributes
                    currentSettingItem.Name = settingItem.Name;
                    currentSettingItem.Description = settingItem.Description;
                    currentSettingItem.Position = settingItem.Position;
                    currentSettingItem.CommandNameRead = settingItem.CommandNameRead;
                    currentSettingItem.CommandNameConfirmation = settingItem.CommandNameConfirmation;
                    currentSettingItem.ModbusAdress = settingItem.ModbusAdress;
                    currentSettingItem.ModbusAdressConfirmation = settingItem.ModbusAdressConfirmation;
                    currentSettingItem.CommandNameWrite = settingItem.CommandNameWrite;
                    // Guid and GuidMaster are overwritten as well, so lookups by Guid after this
                    // update must use the new value.
                    currentSettingItem.Guid = settingItem.Guid;
                    currentSettingItem.CurveToken = settingItem.CurveToken;
                    currentSettingItem.CurveUsed = settingItem.CurveUsed;
                    // All eight language columns are copied, the reserved ones included, so a
                    // column left null on the argument clears the stored text.
                    currentSettingItem.Lang_01_Es_es = settingItem.Lang_01_Es_es;
                    currentSettingItem.Lang_02_EN_us = settingItem.Lang_02_EN_us;
                    currentSettingItem.Lang_03_TR_tr = settingItem.Lang_03_TR_tr;
                    currentSettingItem.Lang_04_FR_fr = settingItem.Lang_04_FR_fr;
                    currentSettingItem.Lang_05_DE_de = settingItem.Lang_05_DE_de;
                    currentSettingItem.Lang_06_PT_pt = settingItem.Lang_06_PT_pt;
                    currentSettingItem.Lang_07_Reserved = settingItem.Lang_07_Reserved;
                    currentSettingItem.Lang_08_Reserved = settingItem.Lang_08_Reserved;
                    // The flags are copied as given, so an argument built with defaults resets
                    // IsReadAlone and IsLocked to false.
                    currentSettingItem.IsReadAlone = settingItem.IsReadAlone;
                    currentSettingItem.IsLocked = settingItem.IsLocked;
                    currentSettingItem.InfoType = settingItem.InfoType;
                    currentSettingItem.GuidMaster = settingItem.GuidMaster;
                    currentSettingItem.ProfileId = settingItem.ProfileId;
                    // Saves all the modified items to the ObjectContext.
                    _SettingItemRepository.Modify(currentSettingItem);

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
        // Delete the SettingItem having the same identity
        //-------------------------------------
        public string DeleteSettingItem(SettingItem settingItem)
        {
            try
            {
                // Get the unit of work
                IUnitOfWork unitOfWork = _SettingItemRepository.StoreContext;

                // Find the SettingItem via identity
                SettingItemByIdSpecification SettingItemIdSpecification = new SettingItemByIdSpecification(settingItem.Id);
                // Deletion is keyed only on the argument's Id. The tracked instance for that id is
                // what gets removed.
                SettingItem currentSettingItem = _SettingItemRepository.FindSettingItemById(SettingItemIdSpecification).FirstOrDefault();

                // Check for null. Null will be returned if id is not found
                if (currentSettingItem != null)
                {
                    // Delete the SettingItem
                    _SettingItemRepository.Remove(currentSettingItem);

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

        /// <summary>
        /// Método que devuelve una lista de SettingItems dado el
        ///  Id de la versión del Equipo del la version del Perfil de la 
        ///imagen que el aplicativo esta utilizando. 
        /// </summary>
        /// <param name="id">DataProfileVersion's id.</param>
        /// <returns> List of SettingItem.</returns>
        public List<SettingItem> FindSettingItemsByDefintionVersionSetId(int id)
        {
            // ToList already produces a List, so the cast on return always succeeds.
            IList<SettingItem> SettingItems = this._SettingItemRepository.FindSettingItemsInDefinitionSetVersion(new SettingItemByDefinitionSetVersionIdSpecification(id)).ToList();
            return (List<SettingItem>)SettingItems;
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
        /// Finalizes an instance of the <see cref="SettingItemService"/> class.
        /// </summary>
        ~SettingItemService()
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
                // is missing.
                if (disposing && this._SettingItemRepository != null && this._SettingItemRepository.StoreContext != null)
                {
                    this._SettingItemRepository.StoreContext.Dispose();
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
