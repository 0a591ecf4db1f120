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
    /// Read-only domain service. It has no update or delete, so its store context is used only for
    /// lookups and disposal.
    /// </summary>
    public class TranslationService : ITranslationService, IDisposable
    {
        #region Attributtes
        private ITranslationRepository _TranslationRepository;

        #endregion

        #region Constructors

        public TranslationService(ITranslationRepository translationRepository)
        {
            if (translationRepository == null)                                                      /// Operación correcta:   Se ha definido un límite de responsabilidades muy delimitado
            {                                                                                /// se asegura que la Capa Negocio siempre dispondrá de un objeto inicializado 
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _TranslationRepository = translationRepository;
        }

        #endregion
        #region Method Implements

        public List<Translation> FindTranslationsByName(string name)
        {
            // ToList runs the query before returning. Exceptions from the specification or the
            // repository reach the caller; there is no error string here, unlike in the other
            // services.
            return _TranslationRepository.FindTranslationsByName(new TranslationByNameSpecification(name)).ToList();
        }

        #region Handle IDisposable

        /// <summary>
        /// Implementación del método 'Dispose' de la interface 'IDisposable'
        /// Implementa el patrón 'Dispose' en lugar de implementar 'IDisposable'
        /// en esta clase, para que las clases derivadas puedan sobrescribir
        /// su comportamiento.
        /// Este método libera de forma predecible los recursos
        /// no administrados en uso. 
        /// Los idisponibles deberán surcribir los métodos 'IDisposable.Dispose' y el 'TranslationService'
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Finalization is suppressed once explicit disposal has run.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Destructor. Libera los recursos administrados por
        /// 'TranslationService.Dispose(Boolean disposing)'
        /// </summary>
        ~TranslationService()
        {
            Dispose(false);
        }
        /// <summary>
        /// Este método se libera los recursos administrados por
        /// 'TranslationService.Dispose' o 'TranslationService.~TranslationService'
        /// </summary>
        /// <param name="disposing"><c>true</c> para que 
        /// 'TranslationService.Dispose' libere los recursos administrados. 
        /// <c>false</c> para que 'TranslationService.~TranslationService' libere los
        /// recursos administrados,</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Disposes the store context only on the Dispose() path. The finalizer passes
                // false and leaves the context alone.
                if (disposing && _TranslationRepository != null
                    && _TranslationRepository.StoreContext != null)
                {
                    _TranslationRepository.StoreContext.Dispose();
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
