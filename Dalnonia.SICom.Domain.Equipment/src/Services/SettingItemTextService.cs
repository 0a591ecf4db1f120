/*
 * Reads SettingItemText records through an ISettingItemTextRepository and updates or deletes them.
 * Lookups return one record by id or a List for a setting item. Update and Delete reload the
 * stored record by the argument's Id, work on that copy and commit through the repository's
 * StoreContext. Both return null on success and a message string on any other outcome. Dispose
 * frees the same StoreContext, so the service cannot write after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Authentication;
using System.Security.Permissions;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class SettingItemTextService : ISettingItemTextService, IDisposable
    {

        /// <summary>
        /// Its StoreContext is the unit of work committed by writes and the object disposed with
        /// the service.
        /// </summary>
        private ISettingItemTextRepository _SettingItemTextRepository;

        /// <summary>
        /// A null repository is rejected with ArgumentNullException, so every other member can rely
        /// on the field.
        /// </summary>
        public SettingItemTextService(ISettingItemTextRepository settingItemTextRepository)
        {
            if (settingItemTextRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _SettingItemTextRepository = settingItemTextRepository;
        }

        public SettingItemText FindSettingItemTextById(int id)
        {
            var specification = new SettingItemTextByIdSpecification(id);
            // Returns null if no record has the id, and the first record if several do.
            return _SettingItemTextRepository.FindSettingItemTextById(specification).FirstOrDefault();
        }

        public List<SettingItemText> FindSettingItemTextBySettingItemId(int settingItemId)
        {
            // Materialised into a new List, which is empty when nothing matches.
            return _SettingItemTextRepository.FindSettingItemTextBySettingItemId(settingItemId).ToList();
        }

        /// <summary>
        /// Copies Max, IsHidden, Default and the eight Lang_ fields onto the stored record; Default
        /// is not checked against Max here. The result is null on success, "No Encontrado." for an
        /// unknown Id, or the exception message otherwise, a null argument included. For example,
        /// Id 3 with Max 20 and IsHidden true updates record 3 with those values and returns null.
        /// </summary>
        public string UpdateSettingItemText(SettingItemText settingItemText)
        {
            try
            {
                var unitOfWork = _SettingItemTextRepository.StoreContext;
                // Loading by Id means the changes are made on the repository's own record, not on
                // the detached argument.
                var settingItemTextExist = _SettingItemTextRepository.FindSettingItemTextById(new SettingItemTextByIdSpecification(settingItemText.Id)).FirstOrDefault();
                if (settingItemTextExist != null)
                {
                    settingItemTextExist.Max = settingItemText.Max;
                    settingItemTextExist.IsHidden = settingItemText.IsHidden;
                    settingItemTextExist.Default = settingItemText.Default;
                    settingItemTextExist.Lang_01_Es_es = settingItemText.Lang_01_Es_es;
                    settingItemTextExist.Lang_02_EN_us = settingItemText.Lang_02_EN_us;
                    settingItemTextExist.Lang_03_TR_tr = settingItemText.Lang_03_TR_tr;
                    settingItemTextExist.Lang_04_FR_fr = settingItemText.Lang_04_FR_fr;
                    settingItemTextExist.Lang_05_DE_de = settingItemText.Lang_05_DE_de;
                    settingItemTextExist.Lang_06_PT_pt = settingItemText.Lang_06_PT_pt;
                    settingItemTextExist.Lang_07_Reserved = settingItemText.Lang_07_Reserved;
                    settingItemTextExist.Lang_08_Reserved = settingItemText.Lang_08_Reserved;

                    _SettingItemTextRepository.Modify(settingItemTextExist);
                    // Commits after Modify so the change is included; a thrown error is caught and
                    // returned as text.
                    unitOfWork.Commit(CommitOption.ClientWins);
                    return (null);
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return (exception.Message);
            }
        }

        /// <summary>
        /// The record removed is the stored one with the argument's Id; an unknown Id returns "No
        /// Encontrado." without a commit.
        /// </summary>
        public string DeleteSettingItemText(SettingItemText settingItemText)
        {
            try
            {
                var unitOfWork = _SettingItemTextRepository.StoreContext;
                var settingItemTextExist = _SettingItemTextRepository.FindSettingItemTextById(new SettingItemTextByIdSpecification(settingItemText.Id)).FirstOrDefault();
                if (settingItemTextExist != null)
                {
                    _SettingItemTextRepository.Remove(settingItemTextExist);
                    unitOfWork.Commit(CommitOption.ClientWins);
                    return (null);
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return (exception.Message);
            }
        }
        /// <summary>
        /// Cleanup comes first, and finalization is suppressed only if it succeeds; any error is
        /// rethrown.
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
        /// Passing false skips releasing the StoreContext during finalization.
        /// </summary>
        ~SettingItemTextService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Guarding both references lets Dispose succeed when the repository has no
                    // StoreContext.
                    if ((_SettingItemTextRepository != null) &&
                        (_SettingItemTextRepository.StoreContext != null))
                    {
                        _SettingItemTextRepository.StoreContext.Dispose();
                    };
                };
            }
            catch (Exception)
            {
                throw;
            };
        }

    }

}
