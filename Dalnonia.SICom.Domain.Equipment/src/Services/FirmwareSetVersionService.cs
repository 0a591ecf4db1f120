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
    /// <see cref="FirmwareSetVersion"/>.
    /// </summary>
    public class FirmwareSetVersionService : IFirmwareSetVersionService, IDisposable
    {
        #region | Private Field |
        
        /// <summary>
        /// Set once by the constructor. Its store context is committed by the update methods and
        /// Delete, and disposed by Dispose.
        /// </summary>
        private IFirmwareSetVersionRepository _FirmwareSetVersionRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialice a new FirmwareSetVersion service intance.
        /// </summary>
        /// <param name="firmwareSetVersionRepository">Repository that provide FirmwareSetVersion data.</param> 
        public FirmwareSetVersionService(IFirmwareSetVersionRepository firmwareSetVersionRepository)
        {
            // A null repository is rejected here, so no other member checks the field.
            if (firmwareSetVersionRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FirmwareSetVersionRepository = firmwareSetVersionRepository;
        }

        #endregion

        #region IFirmwareSetVersionService Members

        /// <summary>
        /// Busca una versión de FirmwareSet por Id
        /// </summary>
        /// <param name="id">Identificador de la versión de FirmwareSet</param>
        /// <returns><see cref="FirmwareSetVersion"/></returns>
        public FirmwareSetVersion FindFirmwareSetVersionById(int id)
        {
            var specification = new FirmwareSetVersionByIdSpecification(id);
            var firmwareSetVersion = this._FirmwareSetVersionRepository.FindFirmwareSetVersion(specification);
            // Returns null when no version has this id. If several match, the first is returned.
            return firmwareSetVersion.FirstOrDefault();
        }

		/// <summary>
		/// Modified FirmwareSetVersion entity
		/// </summary>
		/// <param name="firmwareSetVersion">FirmwareSetVersion</param>
		public void ChangeFirmwareSetVersion(FirmwareSetVersion firmwareSetVersion)
		{
			// This method throws on a null argument, and lets commit failures propagate.
			// UpdateFirmwareSetVersion returns them as text instead.
			if (firmwareSetVersion == null)
			{
				throw new ArgumentNullException("firmwareSetVersion");
			}
			// Commit is reached through IUnitOfWork, so the store context must implement it.
			// Otherwise the cast throws after Modify has already run.
			IUnitOfWork context = this._FirmwareSetVersionRepository.StoreContext;
			// The caller's instance goes to Modify as it is, without a reload or a field-by-field
			// copy.
			this._FirmwareSetVersionRepository.Modify(firmwareSetVersion);
			((IUnitOfWork)context).Commit(CommitOption.ClientWins);
		}

        
        /// <summary>
        /// Busca una versión de FirmwareSet por Id de la versión de combinación de firmware
        /// </summary>
        /// <param name="firmwareCombinationId">Clave de la versión de combinación de firmware</param>
        /// <returns>Versión de Set de firmware</returns>
        public FirmwareSetVersion FindFirmwareSetVersionByFirmwareCombinationId(int firmwareCombinationId)
        {
            // The repository method returns a single record, so no FirstOrDefault is applied here.
            return this._FirmwareSetVersionRepository.FindFirmwareSetVersionByFirmwareCombinationId(firmwareCombinationId);
        }

        /// <summary>
        /// Busca todas las versiones de un set de firmware
        /// </summary>
        /// <param name="firmwareSetId">Identificador del set de firmware</param>
        /// <returns>Lista de <see cref="FirmwareSetVersion"/></returns>
        public List<FirmwareSetVersion> FindFirmwareSetVersionsByFirmwareSetId(int firmwareSetId)
        {                        
            // The caller receives the list the repository returned, not a copy.
            return this._FirmwareSetVersionRepository.FindFirmwareSetVersionsByFirmwareSetId(firmwareSetId);
        }

        /// <summary>
        /// Busca todas las versiones de firmware de todos los firmware.
        /// </summary>
        /// <returns>Lista de FirmwareSetVersion</returns>
        public List<FirmwareSetVersion> FindFirmwareSetVersions()
        {
            var result = this._FirmwareSetVersionRepository.FindFirmwareSetVersions();
            // This is returned without ToList, so it is the repository's own list object.
            return result;

        }


        /// <summary>
        /// Actualiza un Set de firmware.
        /// </summary>
        /// <param name="firmwareSetVersion">Versión de firmware a Actualizar</param>
        /// <returns>Retorna si hubo error o si fué Actualizado</returns>
        public string UpdateFirmwareSetVersion(FirmwareSetVersion firmwareSetVersion)
        {
            try
            {
                var context = this._FirmwareSetVersionRepository.StoreContext;
                
                #region | Update |
                // Only the Id of the argument drives the lookup. A null argument throws here and
                // its message is returned.
                var currentFirmwareSetVersion = this._FirmwareSetVersionRepository.FindFirmwareSetVersion(new FirmwareSetVersionByIdSpecification(
                    firmwareSetVersion.Id)).FirstOrDefault();

                if (currentFirmwareSetVersion != null)
                {
                    // Only the three version numbers and the creation date are copied. The
                    // creation date takes the argument's value, so the caller must send the stored
                    // date to keep it.
                    currentFirmwareSetVersion.LargerVersion = firmwareSetVersion.LargerVersion;
                    currentFirmwareSetVersion.SmallVersion = firmwareSetVersion.SmallVersion;
                    currentFirmwareSetVersion.FixVersion = firmwareSetVersion.FixVersion;
                    currentFirmwareSetVersion.CreationDate = firmwareSetVersion.CreationDate;
                    this._FirmwareSetVersionRepository.Modify(currentFirmwareSetVersion);
                    // The context is the repository's own, so this commit writes the Modify above.
                    context.Commit(CommitOption.ClientWins);
                    // Null means success. Otherwise the caller gets "No Encontrado." or an
                    // exception message.
                    return null;
                }
                else return "No Encontrado.";
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, including one from the commit, becomes its message.
                return ex.Message;
            }
        }
        

        /// <summary>
        /// Elimina un Set de firmware.
        /// </summary>
        /// <param name="firmwareSetVersion">Versión de firmware a eliminar</param>
        /// <returns>Retorna si hubo error o si fué Eliminado</returns>
        public string DeleteFirmwareSetVersion(FirmwareSetVersion firmwareSetVersion)
        {
            try
            {
                var context = this._FirmwareSetVersionRepository.StoreContext;
                
                #region | Delete |
                // The record is looked up again by Id, so the instance removed is the one this
                // repository returned.
                var currentFirmwareSetVersion = this._FirmwareSetVersionRepository.FindFirmwareSetVersion(new FirmwareSetVersionByIdSpecification(
                    firmwareSetVersion.Id)).FirstOrDefault();

                if (currentFirmwareSetVersion != null)
                {
                    this._FirmwareSetVersionRepository.Remove(currentFirmwareSetVersion);
                    context.Commit(CommitOption.ClientWins);
                    return null;
                }
                else return "No Encontrado.";
                #endregion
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
                // The finalizer is not needed after an explicit dispose.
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
        ~FirmwareSetVersionService()
        {
            // False keeps the finalizer from disposing the store context.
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
                // The repository's store context is disposed here, so any other holder of that
                // context loses it too.
                if (disposing && this._FirmwareSetVersionRepository != null && this._FirmwareSetVersionRepository.StoreContext != null)
                    this._FirmwareSetVersionRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
