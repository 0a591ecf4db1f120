using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Domain service for CurveInformation entities. Lookups pass exceptions on. Update and Delete
    /// return null on success, "No Encontrado." when the Id is absent, or the exception message.
    /// </summary>
    public class CurveInformationService : ICurveInformationService, IDisposable
    {

        #region Attributtes
        private ICurveInformationRepository _CurveInformationRepository;

        #endregion

        #region Constructors

        public CurveInformationService(ICurveInformationRepository curveInformationRepository)
        {
            if (curveInformationRepository == null)                                                      /// Operación correcta:   Se ha definido un límite de responsabilidades muy delimitado
            {                                                                                /// se asegura que la Capa Negocio siempre dispondrá de un objeto inicializado 
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _CurveInformationRepository = curveInformationRepository;
        }

        #endregion

        #region Method Implements

        public CurveInformation FindCurveInformationById(Int32 id)
        {
            try
            {
                CurveInformationByIdSpecification spec = new CurveInformationByIdSpecification(id);
                // FirstOrDefault gives null when nothing matches, and the first match when several
                // do.
                return _CurveInformationRepository.FindCurveInformationById(spec).FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the raw id. FindCurveInformationsByDefintionVersionSetId goes through a
        /// specification and a different repository method.
        /// </summary>
        public List<CurveInformation> FindCurveInformationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _CurveInformationRepository.FindCurveInformationsByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        public List<CurveInformation> FindCurveInformationsByDefintionVersionSetId(int id)
        {
            try
            {
                CurveInformationByDefinitionSetVersionIdSpecification spec = new CurveInformationByDefinitionSetVersionIdSpecification(id);
                // ToList runs the query before returning. Exceptions reach the caller unchanged.
                return _CurveInformationRepository.FindCurveInformationInDefinitionSetVersion(spec).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string UpdateCurveInformation(CurveInformation curveInformation)
        {
            try
            {
                IUnitOfWork unitOfWork = _CurveInformationRepository.StoreContext;
                
                CurveInformation curveInformationUpdate = _CurveInformationRepository.FindCurveInformationById(new CurveInformationByIdSpecification(curveInformation.Id)).FirstOrDefault();

                if (curveInformationUpdate != null)
                {
                    // Only CurveType is assigned; every other field of the stored entity keeps its
                    // value.
                    curveInformationUpdate.CurveType = curveInformation.CurveType;

                    _CurveInformationRepository.Modify(curveInformationUpdate);

                    // Commit sits inside the try, so a failed commit is returned as text.
                    unitOfWork.Commit(CommitOption.CommitAll);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public string DeleteCurveInformation(CurveInformation curveInformation)
        {
            try
            {
                IUnitOfWork unitOfWork = _CurveInformationRepository.StoreContext;
                
                // Only the Id of the argument is used; the stored entity is fetched again and
                // removed. A null argument throws inside the try and comes back as its message.
                CurveInformation curveInformationUpdate = _CurveInformationRepository.FindCurveInformationById(new CurveInformationByIdSpecification(curveInformation.Id)).FirstOrDefault();

                if (curveInformationUpdate != null)
                {
                    _CurveInformationRepository.Remove(curveInformationUpdate);

                    unitOfWork.Commit(CommitOption.CommitAll);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        #region Handle IDisposable

        /// <summary>
        /// Implementación del método 'Dispose' de la interface 'IDisposable'
        /// Implementa el patrón 'Dispose' en lugar de implementar 'IDisposable'
        /// en esta clase, para que las clases derivadas puedan sobrescribir
        /// su comportamiento.
        /// Este método libera de forma predecible los recursos
        /// no administrados en uso. 
        /// Los idisponibles deberán surcribir los métodos 'IDisposable.Dispose' y el 'CurveInformationService'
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
        /// Destructor. Libera los recursos administrados por
        /// 'CurveInformationService.Dispose(Boolean disposing)'
        /// </summary>
        ~CurveInformationService()
        {
            Dispose(false);
        }
        /// <summary>
        /// Este método se libera los recursos administrados por
        /// 'CurveInformationService.Dispose' o 'CurveInformationService.~CurveInformationService'
        /// </summary>
        /// <param name="disposing"><c>true</c> para que 
        /// 'CurveInformationService.Dispose' libere los recursos administrados. 
        /// <c>false</c> para que 'CurveInformationService.~CurveInformationService' libere los
        /// recursos administrados,</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Disposes the repository's store context only on the Dispose() path; the
                // finalizer path does nothing. The service cannot be used after this.
                if (disposing && _CurveInformationRepository != null
                    && _CurveInformationRepository.StoreContext != null)
                {
                    _CurveInformationRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #endregion
    }
}
