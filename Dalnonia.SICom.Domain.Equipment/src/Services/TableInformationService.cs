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
    /// Domain service for TableInformation entities. Lookups pass exceptions on. Update and Delete
    /// return null on success, "No Encontrado." when the Id is absent, or the exception message.
    /// </summary>
    public class TableInformationService : ITableInformationService, IDisposable
    {

        #region Attributtes
        private ITableInformationRepository _TableInformationRepository;

        #endregion

        #region Constructors

        public TableInformationService(ITableInformationRepository tableInformationRepository)
        {
            if (tableInformationRepository == null)                                                      /// Operación correcta:   Se ha definido un límite de responsabilidades muy delimitado
            {                                                                                /// se asegura que la Capa Negocio siempre dispondrá de un objeto inicializado 
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _TableInformationRepository = tableInformationRepository;
        }

        #endregion

        #region Method Implements

        public List<TableInformation> FindTableInformationsByDefintionVersionSetId(int id)
        {
            try
            {
                TableInformationByDefinitionSetVersionIdSpecification spec = new TableInformationByDefinitionSetVersionIdSpecification(id);
                // ToList runs the query before returning. Exceptions reach the caller unchanged.
                return _TableInformationRepository.FindTableInformationInDefinitionSetVersion(spec).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public TableInformation FindTableInformationById(Int32 id)
        {
            try
            {
                TableInformationByIdSpecification spec = new TableInformationByIdSpecification(id);
                // FirstOrDefault gives null when nothing matches, and the first match when several
                // do.
                return _TableInformationRepository.FindTableInformationById(spec).FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<TableInformation> FindTableInformationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Passes the raw id. FindTableInformationsByDefintionVersionSetId goes through a
            // specification and a different repository method.
            return _TableInformationRepository.FindTableInformationsByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        public string UpdateTableInformation(TableInformation tableInformation)
        {
            try
            {
                IUnitOfWork unitOfWork = _TableInformationRepository.StoreContext;
                
                TableInformation tableInformationUpdate = _TableInformationRepository.FindTableInformationById(new TableInformationByIdSpecification(tableInformation.Id)).FirstOrDefault();

                if (tableInformationUpdate != null)
                {
                    // Only Tables is assigned; every other field of the stored entity keeps its
                    // value.
                    tableInformationUpdate.Tables = tableInformation.Tables;

                    _TableInformationRepository.Modify(tableInformationUpdate);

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

        public string DeleteTableInformation(TableInformation tableInformation)
        {
            try
            {
                IUnitOfWork unitOfWork = _TableInformationRepository.StoreContext;
                
                // Only the Id of the argument is used; the stored entity is fetched again and
                // removed. A null argument throws inside the try and comes back as its message.
                TableInformation tableInformationUpdate = _TableInformationRepository.FindTableInformationById(new TableInformationByIdSpecification(tableInformation.Id)).FirstOrDefault();

                if (tableInformationUpdate != null)
                {
                    _TableInformationRepository.Remove(tableInformationUpdate);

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
        /// Los idisponibles deberán surcribir los métodos 'IDisposable.Dispose' y el 'TableInformationService'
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
        /// 'TableInformationService.Dispose(Boolean disposing)'
        /// </summary>
        ~TableInformationService()
        {
            Dispose(false);
        }
        /// <summary>
        /// Este método se libera los recursos administrados por
        /// 'TableInformationService.Dispose' o 'TableInformationService.~TableInformationService'
        /// </summary>
        /// <param name="disposing"><c>true</c> para que 
        /// 'TableInformationService.Dispose' libere los recursos administrados. 
        /// <c>false</c> para que 'TableInformationService.~TableInformationService' libere los
        /// recursos administrados,</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Disposes the repository's store context only on the Dispose() path; the
                // finalizer path does nothing. The service cannot be used after this.
                if (disposing && _TableInformationRepository != null
                    && _TableInformationRepository.StoreContext != null)
                {
                    _TableInformationRepository.StoreContext.Dispose();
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
