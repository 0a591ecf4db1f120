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
    /// <see cref="Firmware"/>.
    /// </summary>
    public class FirmwareService : IFirmwareService, IDisposable
    {
        #region | Private Field |
        
        /// <summary>
        /// Set once by the constructor. The store context reached through it is committed by Update
        /// and Delete and disposed by Dispose.
        /// </summary>
        private IFirmwareRepository _FirmwareRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialice a new Firmware service intance.
        /// </summary>
        /// <param name="featureRepository">Repository that provide Firmware data.</param> 
        public FirmwareService(IFirmwareRepository featureRepository)
        {
            // A null repository is rejected here, so later members do not check the field.
            if (featureRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FirmwareRepository = featureRepository;
        }

        #endregion

        #region IFirmwareService Members

        /// <summary>
        /// Busca los firmware pertenecientes a un conjunto de firmware de un set de versiones
        /// </summary>
        /// <param name="id">Identificador de la Versión de firmware</param>
        /// <returns>Lista de <see cref="Firmware"/></returns>
        public List<Firmware> FindFirmwaresByFirmwareVersionSetId(int id)
        {
            // The id is treated as a firmware set version key. ToList returns a new list, empty
            // rather than null when nothing matches.
            return this._FirmwareRepository.FindFirmwaresInFirmwareSetVersion(id).ToList();
        }

        /// <summary>
        /// Busca un firmware por id
        /// </summary>
        /// <param name="id">Identificador del firmware</param>
        /// <returns><see cref="Firmware"/></returns>
        public Firmware FindFirmwareById(int id)
        {
            var specification = new FirmwareByIdSpecification(id);
            return this._FirmwareRepository.FindFirmwareById(specification);
        }


        /// <summary>
        /// Busca todos los firmware
        /// </summary>
        /// <returns>Lista de Firmware</returns>
        public List<Firmware> FindFirmwares()
        {
            var result = this._FirmwareRepository.FindFirmwares();
            return result.ToList();

        }

        /// <summary>
        /// Actualiza un firmware.
        /// </summary>
        /// <param name="firmware">Firmware a Actualizar</param>
        /// <returns>Retorna si hubo error o si fué Actualizado</returns>
        public string UpdateFirmware(Firmware firmware)
        {
            try
            {
                var context = this._FirmwareRepository.StoreContext;
                
                // Only the Id of the argument drives the lookup. A null argument throws here, and
                // the catch returns its message.
                Firmware firmwareToModify = this._FirmwareRepository.FindFirmwareById(
                   new FirmwareByIdSpecification(firmware.Id));
                
                if (firmwareToModify != null)
                {
                    // Five fields are copied: name, description, position, internal version and
                    // the vector flag. Each takes the argument's value even if it was left unset.
                    // Other fields keep their stored values.
                    firmwareToModify.Name = firmware.Name;
                    firmwareToModify.Description = firmware.Description;
                    firmwareToModify.Position = firmware.Position;
                    firmwareToModify.InternalVersion = firmware.InternalVersion;
                    firmwareToModify.IsVector = firmware.IsVector;
                    
                    this._FirmwareRepository.Modify(firmwareToModify);
                    // The context belongs to the same repository, so this commit writes the
                    // modification above.
                    context.Commit(CommitOption.ClientWins);
                    // Null means success. Otherwise the caller receives "No Encontrado." or an
                    // exception message.
                    return null;
                }
                else return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Any exception, including one from the commit, is turned into its message.
                return ex.Message;
            }
        }

        /// <summary>
        /// Elimina un firmware.
        /// </summary>
        /// <param name="firmware">Firmware a eliminar</param>
        /// <returns>Retorna si hubo error o si fué Eliminado</returns>
        public string DeleteFirmware(Firmware firmware)
        {
            try
            {
                var context = this._FirmwareRepository.StoreContext;
                
                Firmware firmwareToDelete = this._FirmwareRepository.FindFirmwareById(
                   new FirmwareByIdSpecification(firmware.Id));
                
                // A missing record leaves the store untouched and is reported as text.
                if (firmwareToDelete != null)
                {
                    this._FirmwareRepository.Remove(firmwareToDelete);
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
        ~FirmwareService()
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
                // The store context reached through the repository is disposed, so other holders
                // of that context lose it too.
                if (disposing && this._FirmwareRepository != null && this._FirmwareRepository.StoreContext != null)
                    this._FirmwareRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
