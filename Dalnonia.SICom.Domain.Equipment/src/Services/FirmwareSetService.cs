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
    /// <see cref="FirmwareSet"/>.
    /// </summary>
    public class FirmwareSetService : IFirmwareSetService, IDisposable
    {
        #region | Private Field |
        
        /// <summary>
        /// Set once by the constructor. Its store context is committed by Update and Delete and
        /// disposed by Dispose.
        /// </summary>
        private IFirmwareSetRepository _FirmwareSetRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialice a new FirmwareSet service intance.
        /// </summary>
        /// <param name="firmwareSetRepository">Repository that provide FirmwareSet data.</param> 
        public FirmwareSetService(IFirmwareSetRepository firmwareSetRepository)
        {
            // A null repository is rejected here, so no other member checks the field.
            if (firmwareSetRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FirmwareSetRepository = firmwareSetRepository;
        }

        #endregion

        #region IFirmwareSetService Members

		/// <summary>
		/// Busca un set de firmware por Id
		/// </summary>
		/// <param name="id">Identificador del FirmwareSet</param>
		/// <returns><see cref="FirmwareSet"/></returns>
		public FirmwareSet FindFirmwareSetById(int id)
		{
			var specification = new FirmwareSetByIdSpecification(id);
			return this._FirmwareSetRepository.FindFirmwareSetById(specification);
		}

		/// <summary>
		/// Busca todos los set de firmware.
		/// </summary>
		/// <returns>Lista de sets de firmware</returns>
		public List<FirmwareSet> FindFirmwareSets()
		{
			var result = this._FirmwareSetRepository.FindFirmwareSets();
			// ToList gives the caller its own list, never null.
			return result.ToList();

		}


		/// <summary>
		/// Actualiza un set de firmware.
		/// </summary>
		/// <param name="firmwareSet">Set de firmware a Actualizar</param>
		/// <returns>Retorna si hubo error o si fué Actualizado</returns>
		public string UpdateFirmwareSet(FirmwareSet firmwareSet)
		{
			try
			{
				var context = this._FirmwareSetRepository.StoreContext;
				
				// The lookup uses only the Id of the argument. A null argument throws here and its
				// message is returned.
				FirmwareSet firmwareSetToModify = this._FirmwareSetRepository.FindFirmwareSetById(
				   new FirmwareSetByIdSpecification(firmwareSet.Id));
				
				if (firmwareSetToModify != null)
				{
					// Only the name and description are copied. All other fields of the stored set
					// keep their values.
					firmwareSetToModify.Name = firmwareSet.Name;
					firmwareSetToModify.Description = firmwareSet.Description;
					
					this._FirmwareSetRepository.Modify(firmwareSetToModify);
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
				// Failures from lookup, modify or commit come back as text and are never thrown.
				return ex.Message;
			}
		}

		/// <summary>
		/// Elimina un set de firmware.
		/// </summary>
		/// <param name="firmwareSet">Set de firmware a eliminar</param>
		/// <returns>Retorna si hubo error o si fué Eliminado</returns>
		public string DeleteFirmwareSet(FirmwareSet firmwareSet)
		{
			try
			{
				var context = this._FirmwareSetRepository.StoreContext;
				
				FirmwareSet firmwareSetToDelete = this._FirmwareSetRepository.FindFirmwareSetById(
				   new FirmwareSetByIdSpecification(firmwareSet.Id));
				
				if (firmwareSetToDelete != null)
				{
					this._FirmwareSetRepository.Remove(firmwareSetToDelete);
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
                // The finalizer is skipped once Dispose has run.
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
        ~FirmwareSetService()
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
                // Disposing the repository's store context also affects anything else that holds
                // it.
                if (disposing && this._FirmwareSetRepository != null && this._FirmwareSetRepository.StoreContext != null)
                    this._FirmwareSetRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
