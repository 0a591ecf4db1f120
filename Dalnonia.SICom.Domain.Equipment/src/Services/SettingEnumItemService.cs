/*
 * Reads setting enum items, either all of them, one by Id, or those of one setting enum (by two
 * different repository routes), and updates or deletes one item by Id. Writes reload the stored
 * item, change or remove it through the repository and commit on the repository's store context.
 * They report the outcome as a string instead of throwing. Disposing the service disposes that
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class SettingEnumItemService : ISettingEnumItemService, IDisposable
    {
        private ISettingEnumItemRepository _SettingEnumItemRepository;

        public SettingEnumItemService(ISettingEnumItemRepository settingEnumItemRepository)
        {
            if (settingEnumItemRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _SettingEnumItemRepository = settingEnumItemRepository;
        }


        /// <summary>
        /// Uses the repository's generic GetAll rather than a dedicated query, and copies the
        /// result into a new list.
        /// </summary>
        public List<SettingEnumItem> FindSettingEnumItems()
        {
            return _SettingEnumItemRepository.GetAll().ToList();
        }

        /// <summary>
        /// Builds a specification from the Id and passes it to FindSettingEnumItemsInSettingEnum;
        /// the sibling FindSettingEnumItemsBySettingEnumId instead hands the raw Id to a different
        /// repository method.
        /// </summary>
        public List<SettingEnumItem> FindSettingEnumItemsBySettingEnumSetId(int id)
        {
            var specification = new SettingEnumItemBySettingEnumIdSpecification(id);

            return _SettingEnumItemRepository.FindSettingEnumItemsInSettingEnum(specification).ToList();
        }

        /// <summary>
        /// FirstOrDefault gives null when the specification matches nothing.
        /// </summary>
        public SettingEnumItem FindSettingEnumItemById(int id)
        {
            var specification = new SettingEnumItemByIdSpecification(id);

            return _SettingEnumItemRepository.FindSettingEnumItemById(specification).FirstOrDefault();
        }

        /// <summary>
        /// The Id goes to the repository unchanged, without a specification object.
        /// </summary>
        public List<SettingEnumItem> FindSettingEnumItemsBySettingEnumId(int settingEnumId)
        {
            return _SettingEnumItemRepository.FindSettingEnumItemsBySettingEnumId(settingEnumId).ToList();
        }

        /// <summary>
        /// Returns null on success, "No Encontrado." when no stored item has the incoming Id, or
        /// the exception's message, which also covers a null argument. Fourteen fields are copied:
        /// Name, Value, Position, CurveItemToken, ItemValue, the eight Lang_ texts and GuidMaster.
        /// A null in the argument overwrites the stored value, while fields outside this list keep
        /// their stored values.
        /// </summary>
        public string UpdateSettingEnumItem(SettingEnumItem settingEnumItem)
        {
            try
            {
                var repoContext = _SettingEnumItemRepository.StoreContext;
                var currentSettingEnumItem = _SettingEnumItemRepository.FindSettingEnumItemById(new SettingEnumItemByIdSpecification(settingEnumItem.Id)).FirstOrDefault();

                if( currentSettingEnumItem != null )
                {
                    currentSettingEnumItem.Name = settingEnumItem.Name;
                    currentSettingEnumItem.Value = settingEnumItem.Value;
                    currentSettingEnumItem.Position = settingEnumItem.Position;
                    currentSettingEnumItem.CurveItemToken = settingEnumItem.CurveItemToken;
                    currentSettingEnumItem.ItemValue = settingEnumItem.ItemValue;
                    currentSettingEnumItem.Lang_01_Es_es = settingEnumItem.Lang_01_Es_es;
                    currentSettingEnumItem.Lang_02_EN_us = settingEnumItem.Lang_02_EN_us;
                    currentSettingEnumItem.Lang_03_TR_tr = settingEnumItem.Lang_03_TR_tr;
                    currentSettingEnumItem.Lang_04_FR_fr = settingEnumItem.Lang_04_FR_fr;
                    currentSettingEnumItem.Lang_05_DE_de = settingEnumItem.Lang_05_DE_de;
                    currentSettingEnumItem.Lang_06_PT_pt = settingEnumItem.Lang_06_PT_pt;
                    currentSettingEnumItem.Lang_07_Reserved = settingEnumItem.Lang_07_Reserved;
                    currentSettingEnumItem.Lang_08_Reserved = settingEnumItem.Lang_08_Reserved;
                    currentSettingEnumItem.GuidMaster = settingEnumItem.GuidMaster;


                    _SettingEnumItemRepository.Modify(currentSettingEnumItem);
                    // Commit runs on the context read at the start of the method, after the
                    // reloaded entity has been changed and passed to Modify.
                    repoContext.Commit(CommitOption.AcceptAllChangesAfterSave);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch(Exception exc)
            {
                return exc.Message;
            }
        }

        /// <summary>
        /// Same return contract as UpdateSettingEnumItem; only the argument's Id is used, and the
        /// stored instance is what gets removed.
        /// </summary>
        public string DeleteSettingEnumItem(SettingEnumItem settingEnumItem)
        {
            try
            {
                var repoContext = _SettingEnumItemRepository.StoreContext;
                var currentSettingEnumItem = _SettingEnumItemRepository.FindSettingEnumItemById(new SettingEnumItemByIdSpecification(settingEnumItem.Id)).FirstOrDefault();

                if( currentSettingEnumItem != null )
                {

                    _SettingEnumItemRepository.Remove(currentSettingEnumItem);
                    repoContext.Commit(CommitOption.AcceptAllChangesAfterSave);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch(Exception exc)
            {
                return exc.Message;
            }
        }


        #region IDispose Implementation

        /// <summary>
        /// A throw from Dispose(true) propagates and SuppressFinalize is then not called.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Suppress finalization.
                GC.SuppressFinalize(this);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary> 
        /// Finalizador
        /// </summary> 
        ~SettingEnumItemService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only with disposing true, and only when the repository and its store context are
        /// non-null, is that context disposed. The finalizer's false call exits at the first check.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _SettingEnumItemRepository == null || _SettingEnumItemRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _SettingEnumItemRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion
    }
}
