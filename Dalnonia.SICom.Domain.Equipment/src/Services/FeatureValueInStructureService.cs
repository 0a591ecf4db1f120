using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Feature  Value in  Structure Service
    /// </summary>
    public class FeatureValueInStructureService : IFeatureValueInStructureService, IDisposable
    {

         #region atributos
        /// <summary>
        /// Never null after construction. Its StoreContext is both the unit of work for deletes and
        /// the object Dispose releases.
        /// </summary>
        IFeatureValueInStructureRepository _FeatureValueInStructureRepository;
        #endregion

        #region constructores
        /// <summary>
        /// Feature Value In Structure Service Constructor
        /// </summary>
        /// <param name="featureValueInStructureRepository">Feature value in structure repository</param>
        public FeatureValueInStructureService(IFeatureValueInStructureRepository featureValueInStructureRepository)
        {
            if (featureValueInStructureRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _FeatureValueInStructureRepository = featureValueInStructureRepository;
        }
        #endregion

        #region methods
        /// <summary>
        /// Find Feature Value In Structure By Id
        /// </summary>
        /// <param name="id">FeatureValueInStructure id</param>
        public FeatureValueInStructure FindFeatureValueInStructureById(Int32 id)
        {
            // The lookup goes through a specification built from the id. The delete below reuses
            // this method, so both match records the same way.
            FeatureValueInStructureByIdSpecification specification = new FeatureValueInStructureByIdSpecification(id);

            return _FeatureValueInStructureRepository.FindFeatureValueInStructureById(specification);
        }

        /// <summary>
        /// Find Feature Value In Struture By Structure Id
        /// </summary>
        /// <param name="structureId">structure Id</param>
        public List<FeatureValueInStructure> FindFeatureValueInStruturesByStuctureId(Int32 structureId)
        {

            // The query is materialised here. A structure with no values gives an empty list.
            return _FeatureValueInStructureRepository.FindFeatureValueInStruturesByStuctureId(structureId).ToList();
        }

        /// <summary>
        /// Delete Feature Value In Structure 
        /// </summary>
        /// <param name="id">FeatureValueInStructure id</param>
        public String DeleteFeatureValueInStructure( Int32 id)
        {
            // This delete takes only an id, not an entity. It returns null on success, "No
            // Encontrado." when nothing matches, and otherwise the exception message. Exceptions
            // never reach the caller.
            try
            {
                var _UnitOfWork = _FeatureValueInStructureRepository.StoreContext;
                var _FeatureValueInStructure = FindFeatureValueInStructureById(id);
                if (_FeatureValueInStructure != null)
                {
                    _FeatureValueInStructureRepository.Remove(_FeatureValueInStructure);
                    _UnitOfWork.Commit(Core.CommitOption.LocalOverwite);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose this class
        /// </summary>
        public void Dispose()
        {
            try
            {
                // SuppressFinalize follows Dispose(true) so the finalizer does not run the release
                // again.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        ///  Destructor method
        /// </summary>
        ~FeatureValueInStructureService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases all the used resources 
        /// </summary>
        /// <param name="disposing"> Releases Managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only an explicit Dispose releases the store context. The finalizer path skips
                // it.
                if (disposing)
                    if (_FeatureValueInStructureRepository != null)
                        if (_FeatureValueInStructureRepository.StoreContext != null)
                            this._FeatureValueInStructureRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
