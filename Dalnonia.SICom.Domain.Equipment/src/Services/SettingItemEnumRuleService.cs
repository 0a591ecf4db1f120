/*
 * Reads SettingItemEnumRule records through an ISettingItemEnumRuleRepository, and changes or
 * removes them. Each query passes an id or a specification object to the repository and turns the
 * result into a List or a single item. Update and Delete first reload the stored record by the
 * incoming Id and work on that copy. They then commit through the repository's StoreContext and
 * report the outcome as a string, which is null on success. Dispose releases that same
 * StoreContext, so the service is not usable afterwards.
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
    public class SettingItemEnumRuleService : ISettingItemEnumRuleService, IDisposable
    {

        /// <summary>
        /// This is the only dependency. Its StoreContext is the unit of work committed by Update
        /// and Delete, and it is also the object released in Dispose.
        /// </summary>
        private ISettingItemEnumRuleRepository _SettingItemEnumRuleRepository;

        /// <summary>
        /// Throws ArgumentNullException at once when no repository is given, so the other members
        /// use the field without null checks.
        /// </summary>
        public SettingItemEnumRuleService(ISettingItemEnumRuleRepository settingItemEnumRuleRepository)
        {
            if (settingItemEnumRuleRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _SettingItemEnumRuleRepository = settingItemEnumRuleRepository;
        }

        public List<SettingItemEnumRule> FindSettingItemEnumRules()
        {
            // GetAll is materialised with ToList, so callers get their own list; an empty store
            // yields an empty list, not null.
            return _SettingItemEnumRuleRepository.GetAll().ToList();
        }

        public SettingItemEnumRule FindSettingItemEnumRuleById(int id)
        {
            var specification = new SettingItemEnumRuleByIdSpecification(id);
            // Returns null when no record matches the id; if several match, only the first is
            // returned.
            return _SettingItemEnumRuleRepository.FindSettingItemEnumRuleById(specification).FirstOrDefault();
        }

        public List<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemId(int settingItemId)
        {
            // These id lookups hand raw ids to the repository, while the by-id and by-version
            // lookups wrap theirs in specification objects first.
            return _SettingItemEnumRuleRepository.FindSettingItemEnumRulesBySettingItemId(settingItemId).ToList();
        }

        public List<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemIdAndSettingEnumItemId(int settingItemId, int settingEnumItemId)
        {
            return _SettingItemEnumRuleRepository.FindSettingItemEnumRulesBySettingItemIdAndSettingEnumItemId(settingItemId, settingEnumItemId).ToList();
        }

        public List<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemEnumId(int settingItemEnumId)
        {
            return _SettingItemEnumRuleRepository.FindSettingItemEnumRulesBySettingItemEnumId(settingItemEnumId).ToList();
        }

        public List<SettingItemEnumRule> FindSettingItemEnumRulesByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return
                _SettingItemEnumRuleRepository.FindSettingItemEnumRulesByDefinitionSetVersionId(
                    new SettingItemEnumRuleByDefinitionSetVersionIdSpecification(definitionSetVersionId)).ToList();
        }

        /// <summary>
        /// Copies only Enabled onto the stored record; any other value on the argument is ignored.
        /// The result is null on success, "No Encontrado." when no record has the argument's Id, or
        /// the exception message on any failure. A null argument also ends up as a returned
        /// message, because reading its Id throws inside the try. For example, an argument with Id
        /// 5 and Enabled false disables stored record 5 and returns null; if there is no record 5,
        /// nothing is committed.
        /// </summary>
        public string UpdateSettingItemEnumRule(SettingItemEnumRule settingItemEnumRule)
        {
            try
            {
                var unitOfWork = _SettingItemEnumRuleRepository.StoreContext;
                // Reloading by Id makes the change land on the repository's own record rather than
                // on the argument passed in.
                var settingItemEnumRuleExist = _SettingItemEnumRuleRepository.FindSettingItemEnumRuleById(new SettingItemEnumRuleByIdSpecification(settingItemEnumRule.Id)).FirstOrDefault();
                if (settingItemEnumRuleExist != null)
                {
                    settingItemEnumRuleExist.Enabled = settingItemEnumRule.Enabled;

                    _SettingItemEnumRuleRepository.Modify(settingItemEnumRuleExist);
                    // Commit runs only after Modify so the marked record is part of it; a failure
                    // here becomes the returned message instead of propagating.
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
        /// Only the argument's Id is used: the stored record with that Id is removed. The returns
        /// match Update: null, "No Encontrado." or the exception message.
        /// </summary>
        public string DeleteSettingItemEnumRule(SettingItemEnumRule settingItemEnumRule)
        {
            try
            {
                var unitOfWork = _SettingItemEnumRuleRepository.StoreContext;
                var settingItemEnumRuleExist = _SettingItemEnumRuleRepository.FindSettingItemEnumRuleById(new SettingItemEnumRuleByIdSpecification(settingItemEnumRule.Id)).FirstOrDefault();
                if (settingItemEnumRuleExist != null)
                {
                    _SettingItemEnumRuleRepository.Remove(settingItemEnumRuleExist);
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
        /// Cleanup runs before SuppressFinalize, so if cleanup throws, finalization stays
        /// registered; the exception is rethrown to the caller.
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
        /// The finalizer passes false, which skips the StoreContext disposal, so the context is
        /// released only by an explicit Dispose.
        /// </summary>
        ~SettingItemEnumRuleService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Both the repository and its StoreContext are checked, so a service whose
                    // context is null still disposes without throwing.
                    if ((_SettingItemEnumRuleRepository != null) &&
                        (_SettingItemEnumRuleRepository.StoreContext != null))
                    {
                        _SettingItemEnumRuleRepository.StoreContext.Dispose();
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
