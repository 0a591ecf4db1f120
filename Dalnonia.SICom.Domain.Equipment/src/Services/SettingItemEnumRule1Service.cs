/*
 * Manages SettingItemEnumRule1 records through an injected repository: listing by definition set
 * version Id, lookup by Id, a full list, and update or delete by Id. Reads let repository
 * exceptions reach the caller. Update and Delete catch every exception and return its message,
 * returning null on success. Both writes reload the stored record and commit on the repository's
 * store context, which is disposed together with the service.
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
    public class SettingItemEnumRule1Service : ISettingItemEnumRule1Service, IDisposable
    {
        private ISettingItemEnumRule1Repository _SettingItemEnumRule1Repository;

        public SettingItemEnumRule1Service(ISettingItemEnumRule1Repository settingItemEnumRule1Repository)
        {
            if (settingItemEnumRule1Repository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _SettingItemEnumRule1Repository = settingItemEnumRule1Repository;
        }


        /// <summary>
        /// The catch only rethrows, so any failure from building the specification or running the
        /// query reaches the caller unchanged, unlike the write methods.
        /// </summary>
        public List<SettingItemEnumRule1> FindSettingItemEnumRule1ByDefinitionSetVersionId(int definitionSetVersionId)
        {
            try
            {
                var specification = new SettingItemEnumRule1ByDefinitionSetVersionIdSpecification(definitionSetVersionId);
            
                return _SettingItemEnumRule1Repository.FindSettingItemEnumRule1ByDefinitionSetVersionId(specification).ToList();

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when no rule has the Id.
        /// </summary>
        public SettingItemEnumRule1 FindSettingItemEnumRule1ById(int id)
        {
            var specification = new SettingItemEnumRule1ByIdSpecification(id);

            return _SettingItemEnumRule1Repository.FindSettingItemEnumRule1ById(specification).FirstOrDefault();
        }

        public List<SettingItemEnumRule1> FindSettingItemEnumRule1s()
        {
            return _SettingItemEnumRule1Repository.FindSettingItemEnumRule1s().ToList();
        }

        /// <summary>
        /// Returns null on success, "No Encontrado." when no stored rule has the incoming Id, or
        /// the exception message, which also covers a null argument. Enabled and four references
        /// are copied: SettingItemEnum, SettingItem, SettingEnumItem and DefinitionSetVersion.
        /// These references are the argument's own objects, assigned without a repository lookup,
        /// unlike UpdateSettingEnum's version handling. A null reference in the argument replaces
        /// the stored one.
        /// </summary>
        public string UpdateSettingItemEnumRule1(SettingItemEnumRule1 settingItemEnumRule1)
        {
            try
            {
                var repoContext = _SettingItemEnumRule1Repository.StoreContext;
                var currentSettingItemEnumRule1 = _SettingItemEnumRule1Repository.FindSettingItemEnumRule1ById(new SettingItemEnumRule1ByIdSpecification(settingItemEnumRule1.Id)).FirstOrDefault();

                if( currentSettingItemEnumRule1 != null )
                {
                    currentSettingItemEnumRule1.Enabled = settingItemEnumRule1.Enabled;
                    currentSettingItemEnumRule1.SettingItemEnum = settingItemEnumRule1.SettingItemEnum;
                    currentSettingItemEnumRule1.SettingItem = settingItemEnumRule1.SettingItem;
                    currentSettingItemEnumRule1.SettingEnumItem = settingItemEnumRule1.SettingEnumItem;
                    currentSettingItemEnumRule1.DefinitionSetVersion = settingItemEnumRule1.DefinitionSetVersion;


                    _SettingItemEnumRule1Repository.Modify(currentSettingItemEnumRule1);
                    // Commit runs on the context read at the start of the method, after Modify has
                    // received the changed stored entity.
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
        /// Same return contract as UpdateSettingItemEnumRule1; only the argument's Id is used to
        /// find the stored rule that is removed.
        /// </summary>
        public string DeleteSettingItemEnumRule1(SettingItemEnumRule1 settingItemEnumRule1)
        {
            try
            {
                var repoContext = _SettingItemEnumRule1Repository.StoreContext;
                var currentSettingItemEnumRule1 = _SettingItemEnumRule1Repository.FindSettingItemEnumRule1ById(new SettingItemEnumRule1ByIdSpecification(settingItemEnumRule1.Id)).FirstOrDefault();

                if( currentSettingItemEnumRule1 != null )
                {

                    _SettingItemEnumRule1Repository.Remove(currentSettingItemEnumRule1);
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
        /// When Dispose(true) throws, the rethrow means SuppressFinalize is not called, so the
        /// finalizer remains scheduled.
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
        ~SettingItemEnumRule1Service()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the explicit call with true disposes the repository's store context, and only if
        /// both repository and context are non-null. The finalizer's false call leaves everything
        /// as is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _SettingItemEnumRule1Repository == null || _SettingItemEnumRule1Repository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _SettingItemEnumRule1Repository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion
    }
}
