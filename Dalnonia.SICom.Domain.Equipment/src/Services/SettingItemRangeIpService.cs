/*
 * Reads SettingItemRangeIp records through an ISettingItemRangeIpRepository and updates or deletes
 * them. Each write loads the stored record by the argument's Id, changes or removes it and commits
 * through the repository's StoreContext. The result is returned as a string: null on success,
 * otherwise a message. Dispose releases that StoreContext.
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
    public class SettingItemRangeIpService : ISettingItemRangeIpService, IDisposable
    {

        /// <summary>
        /// The single dependency, whose StoreContext serves as the unit of work and is freed on
        /// Dispose.
        /// </summary>
        private ISettingItemRangeIpRepository _SettingItemRangeIpRepository;

        /// <summary>
        /// ArgumentNullException for a null repository ensures that no later member meets a null
        /// field.
        /// </summary>
        public SettingItemRangeIpService(ISettingItemRangeIpRepository settingItemRangeIpRepository)
        {
            if (settingItemRangeIpRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _SettingItemRangeIpRepository = settingItemRangeIpRepository;
        }

        public SettingItemRangeIp FindSettingItemRangeIpById(int id)
        {
            var specification = new SettingItemRangeIpByIdSpecification(id);
            // Null when nothing has the id; the first match otherwise.
            return _SettingItemRangeIpRepository.FindSettingItemRangeIpById(specification).FirstOrDefault();
        }

        public List<SettingItemRangeIp> FindSettingItemRangeIpBySettingItemId(int settingItemId)
        {
            // ToList gives the caller a separate list, empty when the setting item has no records.
            return _SettingItemRangeIpRepository.FindSettingItemRangeIpBySettingItemId(settingItemId).ToList();
        }

        /// <summary>
        /// Copies only Max, Min and Default; unlike the other range records, this one has no Unit
        /// or Lang_ fields to copy. Returns null on success, "No Encontrado." for an unknown Id, or
        /// the exception message, including the one thrown for a null argument.
        /// </summary>
        public string UpdateSettingItemRangeIp(SettingItemRangeIp settingItemRangeIp)
        {
            try
            {
                var unitOfWork = _SettingItemRangeIpRepository.StoreContext;
                // Reloading by Id applies the three values to the repository's tracked record.
                var settingItemRangeIpExist = _SettingItemRangeIpRepository.FindSettingItemRangeIpById(new SettingItemRangeIpByIdSpecification(settingItemRangeIp.Id)).FirstOrDefault();
                if (settingItemRangeIpExist != null)
                {
                    settingItemRangeIpExist.Max = settingItemRangeIp.Max;
                    settingItemRangeIpExist.Min = settingItemRangeIp.Min;
                    settingItemRangeIpExist.Default = settingItemRangeIp.Default;

                    _SettingItemRangeIpRepository.Modify(settingItemRangeIpExist);
                    // Runs after Modify so the change is part of the commit; any failure becomes
                    // the returned message.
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
        /// Only the Id of the argument is used to pick the record to remove; results follow
        /// Update's convention.
        /// </summary>
        public string DeleteSettingItemRangeIp(SettingItemRangeIp settingItemRangeIp)
        {
            try
            {
                var unitOfWork = _SettingItemRangeIpRepository.StoreContext;
                var settingItemRangeIpExist = _SettingItemRangeIpRepository.FindSettingItemRangeIpById(new SettingItemRangeIpByIdSpecification(settingItemRangeIp.Id)).FirstOrDefault();
                if (settingItemRangeIpExist != null)
                {
                    _SettingItemRangeIpRepository.Remove(settingItemRangeIpExist);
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
        /// SuppressFinalize is reached only if Dispose(true) succeeds; otherwise the exception is
        /// rethrown and finalization stays registered.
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
        /// On this path disposing is false, so the StoreContext is left alone.
        /// </summary>
        ~SettingItemRangeIpService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Both checks let Dispose return quietly when there is no context to release.
                    if ((_SettingItemRangeIpRepository != null) &&
                        (_SettingItemRangeIpRepository.StoreContext != null))
                    {
                        _SettingItemRangeIpRepository.StoreContext.Dispose();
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
