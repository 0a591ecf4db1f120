/*
 * Gives callers read access to feature sets and lets them update or delete one by Id, all through
 * one injected repository. Update and Delete reload the stored entity by the incoming object's Id.
 * They change or remove that entity through the repository and commit on the repository's store
 * context, returning a status string instead of throwing. Disposing the service disposes that same
 * store context.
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
    public class FeatureSetService : IFeatureSetService, IDisposable
    {
        private IFeatureSetRepository _FeatureSetRepository;

        public FeatureSetService(IFeatureSetRepository featureSetRepository)
        {
            if (featureSetRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FeatureSetRepository = featureSetRepository;
        }

        /// <summary>
        /// The repository returns a single FeatureSet for the Id specification, so no
        /// FirstOrDefault is applied here.
        /// </summary>
        public FeatureSet FindFeatureSetById(int id)
        {
            var specification = new FeatureSetByIdSpecification(id);

            return _FeatureSetRepository.FindFeatureSetById(specification);
        }

        public List<FeatureSet> FindFeatureSets()
        {
            // ToList enumerates the repository result at once, so the caller gets a fixed list
            // that does not query again when enumerated.
            return _FeatureSetRepository.FindFeatureSets().ToList();
        }

        /// <summary>
        /// Returns null on success, the literal "No Encontrado." when no stored entity has the
        /// incoming Id, or the exception message otherwise. A null argument also ends up as a
        /// message, because its Id is read inside the try. Only Name and Description are copied;
        /// every other stored field keeps its value.
        /// </summary>
        public string UpdateFeatureSet(FeatureSet featureSet)
        {
            try
            {
                var repoContext = _FeatureSetRepository.StoreContext;
                var currentFeatureSet = _FeatureSetRepository.FindFeatureSetById(new FeatureSetByIdSpecification(featureSet.Id));

                if( currentFeatureSet != null )
                {
                    currentFeatureSet.Name = featureSet.Name;
                    currentFeatureSet.Description = featureSet.Description;

                    _FeatureSetRepository.Modify(currentFeatureSet);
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
        /// Same return contract as UpdateFeatureSet; only the argument's Id is used, and the
        /// reloaded stored instance is what gets removed.
        /// </summary>
        public string DeleteFeatureSet(FeatureSet featureSet)
        {
            try
            {
                var repoContext = _FeatureSetRepository.StoreContext;
                var currentfeatureSet = _FeatureSetRepository.FindFeatureSetById(new FeatureSetByIdSpecification(featureSet.Id));

                if( currentfeatureSet != null )
                {

                    _FeatureSetRepository.Remove(currentfeatureSet);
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
        /// If Dispose(true) throws, the exception propagates and SuppressFinalize is skipped, so
        /// the finalizer will still run.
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
        ~FeatureSetService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the explicit path does work: with disposing true and both repository and context
        /// non-null, it disposes the injected repository's store context. The finalizer's false
        /// call returns at the first check. Other code sharing that repository must not use its
        /// context afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _FeatureSetRepository == null || _FeatureSetRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _FeatureSetRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion
    }
}
