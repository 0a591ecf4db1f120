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
    /// <see cref="ModbusMapVersion"/>.
    /// </summary>
    public class ModbusMapVersionService : IModbusMapVersionService, IDisposable
    {
        #region | Private Field |

        /// <summary>
        /// Set once by the constructor and never replaced. Update, Delete and Dispose all use the
        /// store context reached through it.
        /// </summary>
        private IModbusMapVersionRepository _ModbusMapVersionRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialize a new ModbusMapVersion service intance.
        /// </summary>
        /// <param name="ModbusMapVersionRepository">Repository that provide ModbusMapVersion data.</param> 
        public ModbusMapVersionService(IModbusMapVersionRepository ModbusMapVersionRepository)
        {
            // A null repository is rejected here, so no other member has to check the field.
            if (ModbusMapVersionRepository == null) 
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _ModbusMapVersionRepository = ModbusMapVersionRepository;
        }

        #endregion


        #region | Methods |

        /// <summary>
        ///  Busca una versión de Modbus por cdigo.
        /// </summary>
        /// <param name="id">cdigo unico del mapa Modbus</param>
        /// <returns><see cref="ModbusMapVersion"/> si lo encuentra, si no null</returns>
        public ModbusMapVersion FindModbusMapVersionById(int id)
        {
            // Returns null when no record has this id. If the specification matches more than one,
            // the first in repository order is returned.
            var specification = new ModbusMapVersionByIdSpecification(id);
            return this._ModbusMapVersionRepository
                .FindModbusMapVersion(specification).FirstOrDefault();
        }

        /// <summary>
        /// Busca una versión de Modbus por Version.
        /// </summary>
        /// <param name="larger">Valor largo</param>
        /// <param name="small">Valor Corto</param>
        /// <param name="fix">Valor Fijo</param>
        /// <returns><see cref="ModbusMapVersion"/></returns>
        public ModbusMapVersion FindModbusMapVersionByVersion(int larger, int small, int fix)
        {
            // Several records can share the same three numbers. Only the first is returned, and
            // null when none match. For version 2.1.3 the call is (2, 1, 3).
            return this._ModbusMapVersionRepository
                .FindModbusMapVersionByVersion(larger, small, fix).FirstOrDefault();
        }

        /// <summary>
        /// Busca una lista de versión de Modbus por Version.
        /// </summary>
        /// <param name="modbusMapId">Clave del Mapa Modbus</param>
        /// <returns>Lista de <see cref="ModbusMapVersion"/></returns>
        public List<ModbusMapVersion> FindModbusMapVersionsByModbusMapId(int modbusMapId)
        {
            // ToList runs any deferred query now and gives the caller its own list. An empty
            // result comes back as an empty list, never null.
            return this._ModbusMapVersionRepository.FindModbusMapVersionsByModbusMapId(modbusMapId).ToList();
        }

        /// <summary>
        /// Busca todas los Versión de Modbus
        /// </summary>
        /// <returns>Lista de <see cref="ModbusMapVersion"/></returns>
        public List<ModbusMapVersion> FindModbusMapVersions()
        {
            var result = this._ModbusMapVersionRepository.FindModbusMapVersions();
            return result.ToList();

        }


        /// <summary>
        /// Actualiza un Mapa Modbus.
        /// </summary>
        /// <param name="ModbusMapVersion">Version de Mapa Modbus a Actualizar</param>
        /// <returns>Retorna si hubo error o si fué Actualizado</returns>
        public string UpdateModbusMapVersion(ModbusMapVersion ModbusMapVersion)
        {
            try
            {
                // The context comes from the same repository that loads and modifies the record,
                // so committing it writes the change made below.
                var context = this._ModbusMapVersionRepository.StoreContext;
                
                #region | Update |
                // The argument is used only for its Id and the copied values. The instance
                // modified is the one the repository returns. A null argument throws here, and the
                // catch returns the message.
                var ModbusMapVersionICurrent = this._ModbusMapVersionRepository.FindModbusMapVersion(new ModbusMapVersionByIdSpecification(
                    ModbusMapVersion.Id)).FirstOrDefault();

                if (ModbusMapVersionICurrent != null)
                {
                    // Only the three version numbers and the creation date are copied. The
                    // creation date takes whatever value the argument carries, so a caller must
                    // send the stored date to keep it.
                    ModbusMapVersionICurrent.LargerVersion = ModbusMapVersion.LargerVersion;
                    ModbusMapVersionICurrent.SmallVersion = ModbusMapVersion.SmallVersion;
                    ModbusMapVersionICurrent.FixVersion = ModbusMapVersion.FixVersion;
                    ModbusMapVersionICurrent.CreationDate = ModbusMapVersion.CreationDate;
                    this._ModbusMapVersionRepository.Modify(ModbusMapVersionICurrent);
                    context.Commit(CommitOption.ClientWins);
                    // Null means success. Any other return value is text for the caller: "No
                    // Encontrado." or an exception message.
                    return null;
                }
                else return "No Encontrado.";
                #endregion
            }
            catch (Exception ex)
            {
                // Every failure, including one from the commit, becomes its message, so this
                // method never throws.
                return ex.Message;
            }
        }


        /// <summary>
        /// Elimina un Mapa Modbus.
        /// </summary>
        /// <param name="ModbusMapVersion">Version de Mapa Modbus a eliminar</param>
        /// <returns>Retorna si hubo error o si fué Eliminado</returns>
        public string DeleteModbusMapVersion(ModbusMapVersion ModbusMapVersion)
        {
            try
            {
                var context = this._ModbusMapVersionRepository.StoreContext;
                
                #region | Delete |
                // The record is looked up again by Id, so the instance removed is the one this
                // repository returned rather than the caller's copy.
                var ModbusMapVersionICurrent = this._ModbusMapVersionRepository.FindModbusMapVersion(new ModbusMapVersionByIdSpecification(
                    ModbusMapVersion.Id)).FirstOrDefault();

                if (ModbusMapVersionICurrent != null)
                {
                    this._ModbusMapVersionRepository.Remove(ModbusMapVersionICurrent);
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
                // After an explicit dispose the finalizer has nothing to do, so it is skipped.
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
        ~ModbusMapVersionService()
        {
            // False keeps the finalizer away from the store context, which may already have been
            // finalized.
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
                // The repository's store context is disposed here. Anything else holding the same
                // context loses it too. Only an explicit Dispose passes true.
                if (disposing && this._ModbusMapVersionRepository != null && this._ModbusMapVersionRepository.StoreContext != null)
                    this._ModbusMapVersionRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
