/*
 * Provides Feature records from an IFeatureRepository: listing all, listing those of a feature set
 * version ordered by Position, finding one by id, updating and deleting. Writes fetch the stored
 * Feature by the caller's Id, change or remove it, then commit the repository's StoreContext with
 * CommitOption.EnsureAtomicRecord. They report the outcome as a string, with null meaning success.
 * Dispose disposes that same StoreContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class FeatureService:IFeatureService,IDisposable
    {
        private IFeatureRepository _FeatureRepository;

        public FeatureService(IFeatureRepository featureRepository)
    	{
            if (featureRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._FeatureRepository = featureRepository;


        }

        #region IFeatureService Members

        public List<Feature> FindFeaturesByFeatureVersionSetId(int id)
        {
            var specification = new FeatureByFeatureSetVersionIdSpecification(id);
            var features = _FeatureRepository.FindFeaturesInFeatureSetVersion(specification);
            // Because the key selector is a Func rather than an Expression, OrderBy binds to
            // Enumerable.OrderBy and sorts the repository result in memory. The sort is stable:
            // positions 3, 1, 3, 2 come back as 1, 2, 3, 3, with the two 3s in their original
            // order.
            Func<Feature, int> myFunc = x => x.Position;
            return features.OrderBy(myFunc).ToList();
            
        }

        public Feature FindFeatureById(int id)
        {
            var specification = new FeatureByIdSpecification(id);
            // The repository returns a single Feature here, not a sequence, so no FirstOrDefault
            // is applied. UpdateFeature and DeleteFeature rely on the same call and test its
            // result for null.
            return _FeatureRepository.FindFeatureById(specification);
        }

        public List<Feature> FindFeatures()
        {
            return _FeatureRepository.FindFeatures().ToList();
        }

        /// <summary>
        /// Copies Name, Position and the eight Lang_ text fields, and reassigns no set-version
        /// link. Returns null on success, the not-found message when no Feature has the Id, or an
        /// exception message.
        /// </summary>
        public String UpdateFeature(Feature feature)
        {
            try
            {
                IUnitOfWork context = _FeatureRepository.StoreContext;
                var featureEntity = _FeatureRepository.FindFeatureById(new FeatureByIdSpecification(feature.Id));

                if (featureEntity != null)
                {
                    featureEntity.Name = feature.Name;
                    featureEntity.Position = feature.Position;
                    featureEntity.Lang_01_Es_es = feature.Lang_01_Es_es;
                    featureEntity.Lang_02_EN_us = feature.Lang_02_EN_us;
                    featureEntity.Lang_03_TR_tr = feature.Lang_03_TR_tr;
                    featureEntity.Lang_04_FR_fr = feature.Lang_04_FR_fr;
                    featureEntity.Lang_05_DE_de = feature.Lang_05_DE_de;
                    featureEntity.Lang_06_PT_pt = feature.Lang_06_PT_pt;
                    featureEntity.Lang_07_Reserved = feature.Lang_07_Reserved;
                    featureEntity.Lang_08_Reserved = feature.Lang_08_Reserved;
                   

                    _FeatureRepository.Modify(featureEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Reads only feature.Id. A null feature throws inside the try and comes back as the
        /// exception message.
        /// </summary>
        public String DeleteFeature(Feature feature)
        {
            try
            {
                IUnitOfWork context = _FeatureRepository.StoreContext;
                var featureEntity = _FeatureRepository.FindFeatureById(new FeatureByIdSpecification(feature.Id));
                if (featureEntity != null)
                {
                    _FeatureRepository.Remove(featureEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Tell the garbage collector not to call the finalizer 
                // when all resources have been freed.
                GC.SuppressFinalize(this);

            }
            catch (Exception)
            {

                throw;
            }
        }
        
        ~FeatureService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // Runs only when Dispose() passes true. The finalizer's false call does nothing.
                if (disposing)
                    if (_FeatureRepository != null)
                        if (_FeatureRepository.StoreContext != null)
                            _FeatureRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            

        #endregion
        
        }
    }
}
