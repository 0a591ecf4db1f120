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
    /// Implements service for
    /// <see cref="FirmwareCombination"/>.
    /// </summary>
    public class FirmwareCombinationService : IFirmwareCombinationService, IDisposable
    {
        #region | Private Field |
        
        /// <summary>
        /// Set once by the constructor. Its store context is committed by Update and Delete and
        /// disposed by Dispose.
        /// </summary>
        private IFirmwareCombinationRepository _FirmwareCombinationRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialice a new FirmwareCombination service intance.
        /// </summary>
        /// <param name="featureRepository">Repository that provide FirmwareCombination data.</param> 
        public FirmwareCombinationService(IFirmwareCombinationRepository featureRepository)
        {
            // A null repository is rejected here, so no other member checks the field.
            if (featureRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FirmwareCombinationRepository = featureRepository;
        }

        #endregion

        #region IFirmwareCombinationService Members

        /// <summary>
        /// Busca las combinaciones de firmware pertenecientes a un conjunto de firmware de un set de versiones
        /// </summary>
        /// <param name="id">Identificador de la Versión de firmware</param>
        /// <returns>Lista de <see cref="FirmwareCombination"/></returns>
        public List<FirmwareCombination> FindFirmwareCombinationsByFirmwareVersionId(int id)
        {
            // The id is passed to the repository's firmware set version query. ToList gives the
            // caller its own list, never null.
            return this._FirmwareCombinationRepository.FindFirmwareCombinationsInFirmwareSetVersion(id).ToList();
        }


        /// <summary>
        /// Busca una combinacion de firmware por id
        /// </summary>
        /// <param name="id">Identificador de la combinacion de firmware</param>
        /// <returns><see cref="FirmwareCombination"/></returns>
        public FirmwareCombination FindFirmwareCombinationById(int id)
        {
            var specification = new FirmwareCombinationByIdSpecification(id);
            // The repository method returns a single record, so no FirstOrDefault is applied here.
            return this._FirmwareCombinationRepository.FindFirmwareCombinationById(specification);
        }
        

        /// <summary>
        /// Actualiza una combinación de firmware.
        /// </summary>
        /// <param name="firmwareCombination">combinación de firmware a Actualizar</param>
        /// <returns>Retorna si hubo error o si fué Actualizado</returns>
        public string UpdateFirmwareCombination(FirmwareCombination firmwareCombination)
        {
            try
            {
                var context = this._FirmwareCombinationRepository.StoreContext;
                
                // Only the Id of the argument is used for the lookup. A null argument throws here,
                // and the catch returns the message.
                FirmwareCombination firmwareCombinationToModify = this._FirmwareCombinationRepository.FindFirmwareCombinationById(
                   new FirmwareCombinationByIdSpecification(firmwareCombination.Id));
                
                if (firmwareCombinationToModify != null)
                {
                    // Only the name and the relay check flag are copied. Every other field keeps
                    // its stored value.
                    firmwareCombinationToModify.Name = firmwareCombination.Name;
                    firmwareCombinationToModify.CheckVsRelay = firmwareCombination.CheckVsRelay;
                    
                    this._FirmwareCombinationRepository.Modify(firmwareCombinationToModify);
                    // The context is the repository's own, so this commit writes the Modify above.
                    context.Commit(CommitOption.ClientWins);
                    // Null means success. "No Encontrado." or an exception message means it did
                    // not.
                    return null;
                }
                else return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Failures, including from the commit, are returned as text and never thrown.
                return ex.Message;
            }
        }
        
        /// <summary>
        /// Elimina una combinación de firmware.
        /// </summary>
        /// <param name="firmwareCombination">combinación de firmware a eliminar</param>
        /// <returns>Retorna si hubo error o si fué Eliminado</returns>
        public string DeleteFirmwareCombination(FirmwareCombination firmwareCombination)
        {
            try
            {
                var context = this._FirmwareCombinationRepository.StoreContext;
                
                FirmwareCombination firmwareCombinationToDelete = this._FirmwareCombinationRepository.FindFirmwareCombinationById(
                   new FirmwareCombinationByIdSpecification(firmwareCombination.Id));
                
                // An Id with no stored record is reported as text and nothing is removed.
                if (firmwareCombinationToDelete != null)
                {
                    this._FirmwareCombinationRepository.Remove(firmwareCombinationToDelete);
                    context.Commit(CommitOption.ClientWins);
                    return null;
                }
                else return "No Encontrado.";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region | IDisposable Members |

        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                // The finalizer is not needed once Dispose has run.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~FirmwareCombinationService()
        {
            // False keeps the finalizer from touching the store context.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases the managed and unmanaged resources used.
        /// </summary>
        /// <param name="disposing">A boolean value that if true releases managed and unmanaged resources,
        /// if false release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // The repository's store context is disposed, so any other holder of that context
                // loses it as well.
                if (disposing && this._FirmwareCombinationRepository != null && this._FirmwareCombinationRepository.StoreContext != null)
                    this._FirmwareCombinationRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
