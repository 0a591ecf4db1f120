/*
 * Reads SettingItemRangeInt records through an ISettingItemRangeIntRepository and updates or
 * deletes them. Reads either return one record by id or a List for a setting item. Writes reload
 * the stored record by the argument's Id, act on that copy and commit through the repository's
 * StoreContext. They report null on success and a message string otherwise, so callers test the
 * string instead of catching exceptions. Dispose releases the StoreContext that the writes depend
 * on.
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
    public class SettingItemRangeIntService : ISettingItemRangeIntService, IDisposable
    {

        /// <summary>
        /// Used by every member; its StoreContext is committed by Update and Delete and disposed by
        /// Dispose.
        /// </summary>
        private ISettingItemRangeIntRepository _SettingItemRangeIntRepository;

        /// <summary>
        /// Refuses a null repository with ArgumentNullException, so the field is never null
        /// afterwards.
        /// </summary>
        public SettingItemRangeIntService(ISettingItemRangeIntRepository settingItemRangeIntRepository)
        {
            if (settingItemRangeIntRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _SettingItemRangeIntRepository = settingItemRangeIntRepository;
        }

        public SettingItemRangeInt FindSettingItemRangeIntById(int id)
        {
            var specification = new SettingItemRangeIntByIdSpecification(id);
            // FirstOrDefault returns null for an unknown id, and the first record if more than one
            // matches.
            return _SettingItemRangeIntRepository.FindSettingItemRangeIntById(specification).FirstOrDefault();
        }

        public List<SettingItemRangeInt> FindSettingItemRangeIntBySettingItemId(int settingItemId)
        {
            // Copied into a new List; no matches give an empty list.
            return _SettingItemRangeIntRepository.FindSettingItemRangeIntBySettingItemId(settingItemId).ToList();
        }

        /// <summary>
        /// Copies Max, Min, Default, Unit and the eight Lang_ fields onto the stored record,
        /// without comparing Min, Max and Default with each other. Returns null on success, "No
        /// Encontrado." when the Id is absent, or the exception message otherwise, including for a
        /// null argument. For example, Id 9 with Min 1, Max 100 and Default 50 sets those values on
        /// record 9 and returns null.
        /// </summary>
        public string UpdateSettingItemRangeInt(SettingItemRangeInt settingItemRangeInt)
        {
            try
            {
                var unitOfWork = _SettingItemRangeIntRepository.StoreContext;
                // Loading by Id makes the update apply to the repository's tracked record, not to
                // the object that was passed in.
                var settingItemRangeIntExist = _SettingItemRangeIntRepository.FindSettingItemRangeIntById(new SettingItemRangeIntByIdSpecification(settingItemRangeInt.Id)).FirstOrDefault();
                if (settingItemRangeIntExist != null)
                {
                    settingItemRangeIntExist.Max = settingItemRangeInt.Max;
                    settingItemRangeIntExist.Min = settingItemRangeInt.Min;
                    settingItemRangeIntExist.Default = settingItemRangeInt.Default;
                    settingItemRangeIntExist.Unit = settingItemRangeInt.Unit;
                    settingItemRangeIntExist.Lang_01_Es_es = settingItemRangeInt.Lang_01_Es_es;
                    settingItemRangeIntExist.Lang_02_EN_us = settingItemRangeInt.Lang_02_EN_us;
                    settingItemRangeIntExist.Lang_03_TR_tr = settingItemRangeInt.Lang_03_TR_tr;
                    settingItemRangeIntExist.Lang_04_FR_fr = settingItemRangeInt.Lang_04_FR_fr;
                    settingItemRangeIntExist.Lang_05_DE_de = settingItemRangeInt.Lang_05_DE_de;
                    settingItemRangeIntExist.Lang_06_PT_pt = settingItemRangeInt.Lang_06_PT_pt;
                    settingItemRangeIntExist.Lang_07_Reserved = settingItemRangeInt.Lang_07_Reserved;
                    settingItemRangeIntExist.Lang_08_Reserved = settingItemRangeInt.Lang_08_Reserved;

                    _SettingItemRangeIntRepository.Modify(settingItemRangeIntExist);
                    // The commit follows Modify so the changed record is included; if it throws,
                    // the catch returns the message.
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
        /// Removes the stored record that carries the argument's Id. An absent Id returns "No
        /// Encontrado." with no commit.
        /// </summary>
        public string DeleteSettingItemRangeInt(SettingItemRangeInt settingItemRangeInt)
        {
            try
            {
                var unitOfWork = _SettingItemRangeIntRepository.StoreContext;
                var settingItemRangeIntExist = _SettingItemRangeIntRepository.FindSettingItemRangeIntById(new SettingItemRangeIntByIdSpecification(settingItemRangeInt.Id)).FirstOrDefault();
                if (settingItemRangeIntExist != null)
                {
                    _SettingItemRangeIntRepository.Remove(settingItemRangeIntExist);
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
        /// Cleanup happens before SuppressFinalize, so a thrown cleanup error keeps finalization
        /// registered and reaches the caller.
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
        /// Passes false, so the StoreContext is released only through an explicit Dispose call.
        /// </summary>
        ~SettingItemRangeIntService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Skips disposal when either the repository or its StoreContext is null.
                    if ((_SettingItemRangeIntRepository != null) &&
                        (_SettingItemRangeIntRepository.StoreContext != null))
                    {
                        _SettingItemRangeIntRepository.StoreContext.Dispose();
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
