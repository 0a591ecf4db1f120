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
    /// <see cref="FeatureValue"/>.
    /// </summary>
    public class FeatureValueService : IFeatureValueService, IDisposable
    {
        #region | Private Field |
        
        /// <summary>
        /// Set once by the constructor. The store context reached through it is committed by Update
        /// and Delete and disposed by Dispose.
        /// </summary>
        private IFeatureValueRepository _FeatureValueRepository;
        #endregion

        #region | Constructors |

        /// <summary>
        /// Initialice a new Feature Value service intance.
        /// </summary>
        /// <param name="featureValueRepository">Repository that provide Feature Value data.</param> 
        public FeatureValueService(IFeatureValueRepository featureValueRepository)
        {
            // A null repository is rejected here, so no other member checks the field.
            if (featureValueRepository == null)
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _FeatureValueRepository = featureValueRepository;
        }

        #endregion

        #region IFeatureValueService Members

        /// <summary>
        /// Busca todos los valores de una prestación.
        /// </summary>
        /// <param name="id">Clave de la prestración</param>
        /// <returns>Lista de <see cref="FeatureValue"/></returns>
        public List<FeatureValue> FindFeatureValuesByFeatureId(int id)
        {
            // This selects values by their feature id. A feature with no values gives an empty
            // list, because ToList never returns null.
            var specification = new FeatureValueByFeatureIdSpecification(id);
            return this._FeatureValueRepository.FindFeatureValuesInFeature(specification).ToList();
        }
        

        /// <summary>
        /// Busca un valor de prestación por código
        /// </summary>
        /// <param name="id">código de valor de prestación</param>
        /// <returns>valor de prestación</returns>
        public FeatureValue FindFeatureValueById(int id)
        {
            var specification = new FeatureValueByIdSpecification(id);
            // The repository method returns a single record, so no FirstOrDefault is applied here.
            return this._FeatureValueRepository.FindFeatureValueById(specification);
        }

        /// <summary>
        /// Busca todos los valores de prestación
        /// </summary>
        /// <returns>Lista de valores de prestación</returns>
        public List<FeatureValue> FindFeatureValues()
        {
            var result = this._FeatureValueRepository.FindFeatureValues();
            // ToList gives the caller its own list.
            return result.ToList();

        }

        /// <summary>
        /// Actualiza un valor de una prestación.
        /// </summary>
        /// <param name="featureValue">Valor de prestación a Actualizar</param>
        /// <returns>Retorna si hubo error o si fué Actualizado</returns>
        public string UpdateFeatureValue(FeatureValue featureValue)
        {
            try
            {
                var context = this._FeatureValueRepository.StoreContext;
                
                // Only the Id of the argument drives the lookup. A null argument throws here, and
                // the catch returns the message.
                FeatureValue featureValueToModify = this._FeatureValueRepository.FindFeatureValueById(
                   new FeatureValueByIdSpecification(featureValue.Id));
                
                if (featureValueToModify != null)
                {
                    // Twelve fields are copied: value, description, help curve, the eight language
                    // texts including the two reserved ones, and the hidden flag. A language text
                    // left empty in the argument replaces the stored text.
                    featureValueToModify.Value = featureValue.Value;
                    featureValueToModify.Description = featureValue.Description;
                    featureValueToModify.CurveHelpOne = featureValue.CurveHelpOne;
                    featureValueToModify.Lang_01_Es_es = featureValue.Lang_01_Es_es;
                    featureValueToModify.Lang_02_EN_us = featureValue.Lang_02_EN_us;
                    featureValueToModify.Lang_03_TR_tr = featureValue.Lang_03_TR_tr;
                    featureValueToModify.Lang_04_FR_fr = featureValue.Lang_04_FR_fr;
                    featureValueToModify.Lang_05_DE_de = featureValue.Lang_05_DE_de;
                    featureValueToModify.Lang_06_PT_pt = featureValue.Lang_06_PT_pt;
                    featureValueToModify.Lang_07_Reserved = featureValue.Lang_07_Reserved;
                    featureValueToModify.Lang_08_Reserved = featureValue.Lang_08_Reserved;
                    // The hidden flag is copied too, so an update can show or hide the value.
                    featureValueToModify.IsHidden = featureValue.IsHidden;
                    
                    this._FeatureValueRepository.Modify(featureValueToModify);
                    // The context belongs to the same repository, so this commit writes the
                    // modification above.
                    context.Commit(CommitOption.ClientWins);
                    // Null means success. Otherwise the caller gets "No Encontrado." or an
                    // exception message.
                    return null;
                }
                else return "No Encontrado.";
            }
            catch (Exception ex)
            {
                // Any exception, including one from the commit, is returned as its message and
                // never thrown.
                return ex.Message;
            }
        }
        
        /// <summary>
        /// Elimina un valor de prestación.
        /// </summary>
        /// <param name="featureValue">Valor de prestación a eliminar</param>
        /// <returns>Retorna si hubo error o si fué Eliminado</returns>
        public string DeleteFeatureValue(FeatureValue featureValue)
        {
            try
            {
                var context = this._FeatureValueRepository.StoreContext;
                
                FeatureValue featureValueToDelete = this._FeatureValueRepository.FindFeatureValueById(
                   new FeatureValueByIdSpecification(featureValue.Id));
                
                // A missing record leaves the store unchanged and is reported as text.
                if (featureValueToDelete != null)
                {
                    this._FeatureValueRepository.Remove(featureValueToDelete);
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
        ~FeatureValueService()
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
                // The repository's store context is disposed here. Any other holder of it loses it
                // as well.
                if (disposing && this._FeatureValueRepository != null && this._FeatureValueRepository.StoreContext != null)
                    this._FeatureValueRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
