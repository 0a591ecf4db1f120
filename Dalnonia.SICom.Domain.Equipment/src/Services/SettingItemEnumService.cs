/*
 * Reads SettingItemEnum entries through an ISettingItemEnumRepository, either by id, by setting
 * item or by definition set version. It also updates or deletes them. Update and Delete load the
 * stored entry by the argument's Id, apply the change to that copy and commit through the
 * repository's StoreContext. They return null when they succeed and a message string otherwise.
 * Disposing the service disposes that StoreContext, which ends its use for later calls.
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
    public class SettingItemEnumService : ISettingItemEnumService, IDisposable
    {

        /// <summary>
        /// Shared by every method. Its StoreContext is both the unit of work committed on writes
        /// and the resource freed by Dispose.
        /// </summary>
        private ISettingItemEnumRepository _SettingItemEnumRepository;

        /// <summary>
        /// A null repository is rejected here with ArgumentNullException, so no other member needs
        /// to guard the field.
        /// </summary>
        public SettingItemEnumService(ISettingItemEnumRepository settingItemEnumRepository)
        {
            if (settingItemEnumRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _SettingItemEnumRepository = settingItemEnumRepository;
        }

        public SettingItemEnum FindSettingItemEnumById(int id)
        {
            var specification = new SettingItemEnumByIdSpecification(id);
            // FirstOrDefault gives null when no entry has the id, and the first one when more than
            // one does.
            return _SettingItemEnumRepository.FindSettingItemEnumById(specification).FirstOrDefault();
        }

        public List<SettingItemEnum> FindSettingItemEnumBySettingItemId(int settingItemId)
        {
            // The result is copied into a new List, and an id with no entries gives an empty list.
            return _SettingItemEnumRepository.FindSettingItemEnumBySettingItemId(settingItemId).ToList();
        }

        /// <summary>
        /// Copies Unit, the eight Lang_ text fields and the IdSettingEnum and IdSettingEnumItem
        /// links onto the stored entry; fields not listed keep their stored values. Returns null on
        /// success and "No Encontrado." when the Id is unknown. Any exception, including the one
        /// raised for a null argument, is returned as its message. For example, passing Id 12 with
        /// IdSettingEnumItem 3 relinks stored entry 12 to item 3 and returns null.
        /// </summary>
        public string UpdateSettingItemEnum(SettingItemEnum settingItemEnum)
        {
            try
            {
                var unitOfWork = _SettingItemEnumRepository.StoreContext;
                // The lookup by Id means the copy is made onto the repository's tracked entry, not
                // onto the detached argument.
                var settingItemEnumExist = _SettingItemEnumRepository.FindSettingItemEnumById(new SettingItemEnumByIdSpecification(settingItemEnum.Id)).FirstOrDefault();
                if (settingItemEnumExist != null)
                {
                    settingItemEnumExist.Unit = settingItemEnum.Unit;
                    settingItemEnumExist.Lang_01_Es_es = settingItemEnum.Lang_01_Es_es;
                    settingItemEnumExist.Lang_02_EN_us = settingItemEnum.Lang_02_EN_us;
                    settingItemEnumExist.Lang_03_TR_tr = settingItemEnum.Lang_03_TR_tr;
                    settingItemEnumExist.Lang_04_FR_fr = settingItemEnum.Lang_04_FR_fr;
                    settingItemEnumExist.Lang_05_DE_de = settingItemEnum.Lang_05_DE_de;
                    settingItemEnumExist.Lang_06_PT_pt = settingItemEnum.Lang_06_PT_pt;
                    settingItemEnumExist.Lang_07_Reserved = settingItemEnum.Lang_07_Reserved;
                    settingItemEnumExist.Lang_08_Reserved = settingItemEnum.Lang_08_Reserved;
                    settingItemEnumExist.IdSettingEnum = settingItemEnum.IdSettingEnum;
                    settingItemEnumExist.IdSettingEnumItem = settingItemEnum.IdSettingEnumItem;

                    _SettingItemEnumRepository.Modify(settingItemEnumExist);
                    // The commit comes after Modify so the changed entry is included; errors from
                    // it are caught below and returned as text.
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
        /// Deletes the stored entry that has the argument's Id, so the argument's other values play
        /// no part. The outcome strings are the same as Update's.
        /// </summary>
        public string DeleteSettingItemEnum(SettingItemEnum settingItemEnum)
        {
            try
            {
                var unitOfWork = _SettingItemEnumRepository.StoreContext;
                var settingItemEnumExist = _SettingItemEnumRepository.FindSettingItemEnumById(new SettingItemEnumByIdSpecification(settingItemEnum.Id)).FirstOrDefault();
                if (settingItemEnumExist != null)
                {
                    _SettingItemEnumRepository.Remove(settingItemEnumExist);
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

        public List<SettingItemEnum> FindSettingItemEnumByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // The version id is wrapped in a specification before the repository is queried, and
            // the matches are returned as a new List.
            return
                _SettingItemEnumRepository.FindSettingItemEnumByDefinitionSetVersionId(
                    new SettingItemEnumByDefinitionSetVersionIdSpecification(definitionSetVersionId)).ToList();
        }



        /// <summary>
        /// Suppresses finalization only after Dispose(true) completes, so a failure there leaves
        /// the finalizer in place and is rethrown.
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
        /// Calls Dispose(false), which leaves the StoreContext untouched, because only the explicit
        /// Dispose path releases it.
        /// </summary>
        ~SettingItemEnumService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Both null checks let Dispose finish quietly when the repository has no
                    // StoreContext.
                    if ((_SettingItemEnumRepository != null) &&
                        (_SettingItemEnumRepository.StoreContext != null))
                    {
                        _SettingItemEnumRepository.StoreContext.Dispose();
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
