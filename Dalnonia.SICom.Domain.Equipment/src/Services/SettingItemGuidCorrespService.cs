/*
 * Read-only lookups of setting item Guid correspondences through an injected repository: all
 * records, one by integer Id, or one by Guid. Each single lookup builds a specification and keeps
 * the first result or null. Disposing the service disposes the repository's store context.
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
    public class SettingItemGuidCorrespService : ISettingItemGuidCorrespService, IDisposable
    {
        private ISettingItemGuidCorrespRepository _SettingItemGuidCorrespRepository;

        public SettingItemGuidCorrespService(ISettingItemGuidCorrespRepository settingItemGuidCorrespRepository)
        {
            if (settingItemGuidCorrespRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _SettingItemGuidCorrespRepository = settingItemGuidCorrespRepository;
        }


        public List<SettingItemGuidCorresp> FindSettingItemGuidCorresps()
        {
            return _SettingItemGuidCorrespRepository.FindSettingItemGuidCorresps().ToList();
        }

        /// <summary>
        /// FirstOrDefault turns an empty repository result into null and keeps only the first of
        /// several matches.
        /// </summary>
        public SettingItemGuidCorresp FindSettingItemGuidCorrespById(int id)
        {
            var specification = new SettingItemGuidCorrespByIdSpecification(id);

            return _SettingItemGuidCorrespRepository.FindSettingItemGuidCorrespById(specification).FirstOrDefault();
        }

        /// <summary>
        /// Wraps the Guid in its own specification type; when several records carry that Guid, only
        /// the first one the repository yields is returned, and null is returned when none does.
        /// </summary>
        public  SettingItemGuidCorresp FindSettingItemGuidCorrespByGuid(Guid guid)
        {
            var specification = new SettingItemGuidCorrespByGuidSpecification(guid);

            return _SettingItemGuidCorrespRepository.FindSettingItemGuidCorrespByGuid(specification).FirstOrDefault();
        }




        #region IDispose Implementation

        /// <summary>
        /// If Dispose(true) throws, the exception propagates and SuppressFinalize is skipped.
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
        ~SettingItemGuidCorrespService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the injected repository's store context only when called with true and when the
        /// repository and context are non-null; the finalizer's false call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _SettingItemGuidCorrespRepository == null || _SettingItemGuidCorrespRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _SettingItemGuidCorrespRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion

    }
}
