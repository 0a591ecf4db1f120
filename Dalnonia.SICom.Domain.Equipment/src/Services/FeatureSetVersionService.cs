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
    /// <see cref="FeatureSetVersion"/>.
    /// </summary>
    public class FeatureSetVersionService : IFeatureSetVersionService, IDisposable
    {
        #region | Private Field |

        /// <summary>
        /// Set once by the constructor. Its store context is committed by Update and Delete and
        /// disposed by Dispose.
        /// </summary>
        private IFeatureSetVersionRepository _FeatureSetVersionRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialize a new FeatureSetVersion service intance.
        /// </summary>
        /// <param name="FeatureSetVersionRepository">Repository that provide FeatureSetVersion data.</param> 
        public FeatureSetVersionService(IFeatureSetVersionRepository FeatureSetVersionRepository)
        {
            // A null repository is rejected here, so later members do not check the field.
            if (FeatureSetVersionRepository == null) 
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FeatureSetVersionRepository = FeatureSetVersionRepository;
        }

        #endregion


        #region | Methods |

		/// <summary>
		/// Busca una versión de prestaciones por código.
		/// </summary>
		/// <param name="id">cdigo de versión de prestaciones</param>
		/// <returns><see cref="FeatureSetVersion"/> si lo encuentra, si no null</returns>
		public FeatureSetVersion FindFeatureSetVersionById(int id)
		{
			var specification = new FeatureSetVersionByIdSpecification(id);
			// The repository method returns a single record, so no FirstOrDefault is applied.
			return this._FeatureSetVersionRepository
				.FindFeatureSetVersionById(specification);
		}

		/// <summary>
		/// Several versions can share the same three numbers. Only the first is returned, and null
		/// when none match. Version 2.1.3 is looked up as (2, 1, 3).
		/// </summary>
		public FeatureSetVersion FindFeatureSetVersionByVersion(int larger, int small, int fix)
		{
			return this._FeatureSetVersionRepository
				.FindFeatureSetVersionByVersion(larger, small, fix).FirstOrDefault();
		}
		/// <summary>
		/// Busca todas los Versión de Features
		/// </summary>
		/// <returns>Lista de <see cref="FeatureSetVersion"/></returns>
		public List<FeatureSetVersion> FindFeatureSetVersions()
		{
			var result = this._FeatureSetVersionRepository.FindFeatureSetVersions();
			return result.ToList();

		}


		public List<FeatureSetVersion> FindFeatureSetVersionsByFeatureSetId(int featureSetId)
		{
			// ToList gives the caller its own list, empty rather than null when the set has no
			// versions.
			return this._FeatureSetVersionRepository.FindFeatureSetVersionsByFeatureSetId(featureSetId).ToList();
		}


		/// <summary>
		/// Actualiza un Feature Set.
		/// </summary>
		/// <param name="FeatureSetVersion">Version de Feature Set a Actualizar</param>
		/// <returns>Retorna si hubo error o si fué Actualizado</returns>
		public string UpdateFeatureSetVersion(FeatureSetVersion FeatureSetVersion)
		{
			try
			{
				var context = this._FeatureSetVersionRepository.StoreContext;
				
				#region | Update |
				// Only the Id of the argument drives the lookup. A null argument throws here and
				// its message is returned.
				var FeatureSetVersionICurrent = this._FeatureSetVersionRepository.FindFeatureSetVersionById(new FeatureSetVersionByIdSpecification(
					FeatureSetVersion.Id));

				if (FeatureSetVersionICurrent != null)
				{
					// Only the three version numbers and the creation date are copied. The
					// creation date takes the argument's value, so the caller must pass the stored
					// date to keep it.
					FeatureSetVersionICurrent.LargerVersion = FeatureSetVersion.LargerVersion;
					FeatureSetVersionICurrent.SmallVersion = FeatureSetVersion.SmallVersion;
					FeatureSetVersionICurrent.FixVersion = FeatureSetVersion.FixVersion;
					FeatureSetVersionICurrent.CreationDate = FeatureSetVersion.CreationDate;
					this._FeatureSetVersionRepository.Modify(FeatureSetVersionICurrent);
					// The context is the repository's own, so this commit writes the Modify above.
					context.Commit(CommitOption.ClientWins);
					// Null means success. "No Encontrado." or an exception message means it did
					// not.
					return null;
				}
				else return "No Encontrado.";
				#endregion
			}
			catch (Exception ex)
			{
				// Failures, including from the commit, come back as text rather than exceptions.
				return ex.Message;
			}
		}
		

		/// <summary>
		/// Elimina un Feature Set.
		/// </summary>
		/// <param name="FeatureSetVersion">version de Feature Set a eliminar</param>
		/// <returns>Retorna si hubo error o si fué Eliminado</returns>
		public string DeleteFeatureSetVersion(FeatureSetVersion FeatureSetVersion)
		{
			try
			{
				var context = this._FeatureSetVersionRepository.StoreContext;
				
				#region | Delete |
				// The record is looked up again by Id, so the instance removed is the one this
				// repository returned.
				var FeatureSetVersionICurrent = this._FeatureSetVersionRepository.FindFeatureSetVersionById(new FeatureSetVersionByIdSpecification(
					FeatureSetVersion.Id));

				if (FeatureSetVersionICurrent != null)
				{
					this._FeatureSetVersionRepository.Remove(FeatureSetVersionICurrent);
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
		~FeatureSetVersionService()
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
				// Disposing the repository's store context affects every other holder of that
				// context.
				if (disposing && this._FeatureSetVersionRepository != null && this._FeatureSetVersionRepository.StoreContext != null)
					this._FeatureSetVersionRepository.StoreContext.Dispose();
			}
			catch (Exception)
			{
				throw;
			}
		}
		#endregion
	}
}
