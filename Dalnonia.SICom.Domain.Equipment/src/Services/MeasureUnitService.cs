using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Measure Unit Service
    /// </summary>
    public class MeasureUnitService : IMeasureUnitService, IDisposable
    {
        #region atributos
        /// <summary>
        /// Never null after construction. Its StoreContext is the unit of work committed here and
        /// released by Dispose.
        /// </summary>
        IMeasureUnitRepository _MeasureUnitRepository;
        #endregion

        #region constructores
        /// <summary>
        /// Measure Unit Service Constructor
        /// </summary>
        public MeasureUnitService(IMeasureUnitRepository measureUnitRepository)
        {
            if (measureUnitRepository == null)
                throw (new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized));

            _MeasureUnitRepository = measureUnitRepository;
        }
        #endregion

        #region methods

        /// <summary>
        /// Metodo que retorna una lista de TMeasureUnidades por medio de una measureId y filtrada por especificaciones
        /// </summary>
        /// <param name="id">id de la medida</param>
        public List<MeasureUnit> FindMeasuresUnitsByMeasureSetId(Int32 id)
        {
            // This list goes through a by-measure specification. FindMeasuresUnitsByMeasureId
            // below passes the id straight to the repository instead.
            var specification = new MeasureUnitByMeasureIdSpecification(id);
            return _MeasureUnitRepository.FindMeasureUnitInMeasure(specification).ToList();
        }

        /// <summary> Metodo que busca una unidad de medida por el id </summary>
        public MeasureUnit FindMeasureUnitById(Int32 id)
        {
            var specification = new MeasureUnitByIdSpecification(id);

            // FirstOrDefault gives null when no unit has the id, and the first in repository order
            // if several do.
            return _MeasureUnitRepository.FindMeasureUnitById(specification).FirstOrDefault();
        }

        /// <summary>
        /// Metodo que retorna una lista de TMeasureUnidades por medio de una measureId
        /// </summary>
        /// <param name="measureId">id de la medida</param>
        public List<MeasureUnit> FindMeasuresUnitsByMeasureId(Int32 measureId)
        {
            // Materialised here. An unknown measure id gives an empty list.
            return _MeasureUnitRepository.FindMeasuresUnitsByMeasureId(measureId).ToList();
        }
        

        /// <summary>
        /// Metodo que actualiza la unidad de medida
        /// </summary>
        /// <param name="measureUnit">unidad de medida</param>
        public String UpdateMeasureUnit(MeasureUnit measureUnit)
        {
            // Returns null on success, "No Encontrado." when the Id is not stored, and otherwise
            // the exception message. Exceptions, including the one from a null argument, never
            // reach the caller.
            try
            {
                var _UnitOfWork = this._MeasureUnitRepository.StoreContext;
                var _MeasureUnit = _MeasureUnitRepository.FindMeasureUnitById(new MeasureUnitByIdSpecification(measureUnit.Id)).FirstOrDefault();
                if (_MeasureUnit != null)
                {
                    // Unit and all eight language labels are overwritten, reserved slots included.
                    // A null label on the argument replaces the stored one.
                    _MeasureUnit.Unit = measureUnit.Unit;
                    _MeasureUnit.Lang_01_Es_es = measureUnit.Lang_01_Es_es;
                    _MeasureUnit.Lang_02_EN_us = measureUnit.Lang_02_EN_us;
                    _MeasureUnit.Lang_03_TR_tr = measureUnit.Lang_03_TR_tr;
                    _MeasureUnit.Lang_04_FR_fr = measureUnit.Lang_04_FR_fr;
                    _MeasureUnit.Lang_05_DE_de = measureUnit.Lang_05_DE_de;
                    _MeasureUnit.Lang_06_PT_pt = measureUnit.Lang_06_PT_pt;
                    _MeasureUnit.Lang_07_Reserved = measureUnit.Lang_07_Reserved;
                    _MeasureUnit.Lang_08_Reserved = measureUnit.Lang_08_Reserved;
                    _MeasureUnitRepository.Modify(_MeasureUnit);
                    _UnitOfWork.Commit(Core.CommitOption.LocalOverwite);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch(Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// Metodo que elimina la unidad de medida
        /// </summary>
        /// <param name="measureUnit">unidad de medida</param>
        public String DeleteMeasureUnit(MeasureUnit measureUnit)
        {
            try
            {
                var _UnitOfWork = this._MeasureUnitRepository.StoreContext;
                // A unit that is already gone gives the not-found message instead of an error.
                var _MeasureUnit = _MeasureUnitRepository.FindMeasureUnitById(new MeasureUnitByIdSpecification(measureUnit.Id)).FirstOrDefault();

                if (_MeasureUnit != null)
                {
                    _MeasureUnitRepository.Remove(_MeasureUnit);
                    _UnitOfWork.Commit(Core.CommitOption.LocalOverwite);
                    return null;
                }
                else
                    return "No Encontrado.";
            }
            catch(Exception exception)
            {
                return exception.Message;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Implementation of IDispose Pattern
        /// </summary>
        public void Dispose()
        {
            try
            {
                // SuppressFinalize follows Dispose(true) so the finalizer does not run the release
                // again.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MeasureUnitService()
        {
            Dispose(false);
        }

        /// <summary>
        /// When overridden in a derived class, releases all the unmanaged resources used by the object, and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">Releases managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only an explicit Dispose releases the store context. The finalizer path leaves
                // it alone.
                if (disposing)
                    if (_MeasureUnitRepository != null)
                        if (_MeasureUnitRepository.StoreContext != null)
                            this._MeasureUnitRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
