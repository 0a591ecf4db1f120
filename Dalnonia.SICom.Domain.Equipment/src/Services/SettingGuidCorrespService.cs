/*
 * Read-only lookups of setting Guid correspondences through an injected repository: all of them,
 * one by integer Id, or one by Guid. Each single lookup builds a specification and takes the first
 * match. Disposing the service disposes the repository's store context.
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
    public class SettingGuidCorrespService : ISettingGuidCorrespService, IDisposable
    {
        private ISettingGuidCorrespRepository _SettingGuidCorrespRepository;

        public SettingGuidCorrespService(ISettingGuidCorrespRepository settingGuidCorrespRepository)
        {
            if (settingGuidCorrespRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _SettingGuidCorrespRepository = settingGuidCorrespRepository;
        }



        public List<SettingGuidCorresp> FindSettingGuidCorresps()
        {
            return _SettingGuidCorrespRepository.FindSettingGuidCorresps().ToList();
        }

        /// <summary>
        /// The repository yields a sequence; FirstOrDefault returns null when nothing has this Id,
        /// and the first match when several do.
        /// </summary>
        public SettingGuidCorresp FindSettingGuidCorrespById(int id)
        {
            var specification = new SettingGuidCorrespByIdSpecification(id);

            return _SettingGuidCorrespRepository.FindSettingGuidCorrespById(specification).FirstOrDefault();
        }

        /// <summary>
        /// The Guid is wrapped in its own specification type; when several records share a Guid,
        /// only the first one the repository yields is returned, and null is returned when none
        /// does.
        /// </summary>
        public SettingGuidCorresp FindSettingGuidCorrespByGuid(Guid guid)
        {
            var specification = new SettingGuidCorrespByGuidSpecification(guid);

            return _SettingGuidCorrespRepository.FindSettingGuidCorrespByGuid(specification).FirstOrDefault();
        }


        #region IDispose Implementation

        /// <summary>
        /// A throw from Dispose(true) propagates and skips SuppressFinalize.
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
        ~SettingGuidCorrespService()
        {
            Dispose(false);
        }

        /// <summary>
        /// With disposing true and a non-null repository and store context, the context is
        /// disposed; the finalizer's false call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _SettingGuidCorrespRepository == null || _SettingGuidCorrespRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _SettingGuidCorrespRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion
    }
}
