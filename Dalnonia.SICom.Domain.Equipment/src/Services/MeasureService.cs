using System;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Measure service for all type of equipment
    /// </summary>
    public class MeasureService : IMeasureService, IDisposable
    {
        /// <summary>
        /// The _ measure repository
        /// </summary>
        private IMeasureRepository _MeasureRepository = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureService" /> class.
        /// </summary>
        /// <param name="measureRepository">The measure repository.</param>
        public MeasureService(IMeasureRepository measureRepository)
        {
            // Every method uses the repository without a null check, so a missing one is rejected
            // here rather than at first use.
            if (measureRepository == null)
            {
                throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _MeasureRepository = measureRepository;
        }

        /// <summary>
        /// Finds the measures by defintion version set identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The measure of the definition set version</returns>
        public List<Measure> FindMeasuresByDefintionVersionSetId(int id)
        {
            // This overload filters through a specification; FindMeasuresByDefinitionSetVersionId
            // passes the id straight to a separate repository query.
            MeasureByDefinitionSetVersionIdSpecification spec = new MeasureByDefinitionSetVersionIdSpecification(id);
            return _MeasureRepository.FindMeasureInDefinitionSetVersion(spec).ToList();
        }

        /// <summary>
        /// Finds the measure by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The measure with the id supplied</returns>
        public Measure FindMeasureById(int id)
        {
            MeasureByIdSpecification spec = new MeasureByIdSpecification(id);
            // Yields null when no measure has this id; if several match, only the first is
            // returned.
            return _MeasureRepository.FindMeasureById(spec).FirstOrDefault();
        }

        /// <summary>
        /// Finds the measures by definition set version identifier.
        /// </summary>
        /// <param name="definitionSetVersionId">The definition set version identifier.</param>
        /// <returns>The measures of the definition version set</returns>
        public List<Measure> FindMeasuresByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _MeasureRepository.FindMeasuresByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        /// <summary>
        /// Updates the measure.
        /// </summary>
        /// <param name="measure">The measure.</param>
        public string UpdateMeasure(Measure measure)
        {
            try
            {
                IUnitOfWork unit = _MeasureRepository.StoreContext;
                // The stored measure is loaded first, but the relation lookups below run even when
                // it turns out to be missing.
                Measure entity = _MeasureRepository.FindMeasureById(new MeasureByIdSpecification(measure.Id)).FirstOrDefault();
                MeasureGroup entityMeasureGroup = null;
                MeasureConfigurationGroup entityMeasureConfigurationGroup = null;
                // DefinitionSetVersion is read without a null check. A measure without one throws
                // here, before the missing-record test, so even an unknown id then returns the
                // exception message instead of "No Encontrado.".
                DefinitionSetVersion entityDefinitionSetVersion = _MeasureRepository.AddDefinitionSetVersionToRepository(measure.DefinitionSetVersion.Id);
                // Groups are resolved through the repository by Id; when the argument has none,
                // the variable stays null and the stored relation is cleared below.
                if (measure.MeasureGroup != null)
                {
                    entityMeasureGroup = _MeasureRepository.AddMeasureGroupToRepository(measure.MeasureGroup.Id);
                }
                if (measure.MeasureConfigurationGroup != null)
                {
                    entityMeasureConfigurationGroup = _MeasureRepository.AddMeasureConfigurationGroupToRepository(measure.MeasureConfigurationGroup.Id);
                }

                if (entity != null)
                {
                    // Scalar fields are overwritten, nulls included; fields not listed keep their
                    // stored values.
                    entity.Name = measure.Name;
                    entity.Description = measure.Description;
                    entity.Position = measure.Position;
                    entity.Criterion = measure.Criterion;
                    entity.ModbusAdress = measure.ModbusAdress;
                    entity.CommandName = measure.CommandName;
                    entity.Decimal = measure.Decimal;
                    entity.Index = measure.Index;
                    entity.Lang_01_Es_es = measure.Lang_01_Es_es;
                    entity.Lang_02_EN_us = measure.Lang_02_EN_us;
                    entity.Lang_03_TR_tr = measure.Lang_03_TR_tr;
                    entity.Lang_04_FR_fr = measure.Lang_04_FR_fr;
                    entity.Lang_05_DE_de = measure.Lang_05_DE_de;
                    entity.Lang_06_PT_pt = measure.Lang_06_PT_pt;
                    entity.Lang_07_Reserved = measure.Lang_07_Reserved;
                    entity.Lang_08_Reserved = measure.Lang_08_Reserved;
                    entity.GuidMaster = measure.GuidMaster;
                    entity.ProfileId = measure.ProfileId;
                    // Both group relations are always replaced: a null in the argument removes the
                    // link rather than leaving it unchanged.
                    entity.MeasureGroup = entityMeasureGroup;
                    entity.MeasureConfigurationGroup = entityMeasureConfigurationGroup;
                    entity.CommandIndexName = measure.CommandIndexName;
                    entity.CommandReadConfigName = measure.CommandReadConfigName;
                    entity.CommandWriteConfigName = measure.CommandWriteConfigName;
                    entity.CommandConfirmConfigName = measure.CommandConfirmConfigName;
                    entity.ModbusAddressConfig = measure.ModbusAddressConfig;
                    entity.DeadBanMax = measure.DeadBanMax;
                    entity.DeadBanMin = measure.DeadBanMin;
                    entity.DefaultDeadBand = measure.DefaultDeadBand;
                    entity.DeadBandUnity = measure.DeadBandUnity;
                    entity.DeadBandDecimal = measure.DeadBandDecimal;
                    entity.Guid = measure.Guid;
                    // The definition set version is always replaced with the one resolved above,
                    // never left as stored.
                    entity.DefinitionSetVersion = entityDefinitionSetVersion;
                    entity.DFR = measure.DFR;
                    entity.ModbusAdressSimulation = measure.ModbusAdressSimulation;
                    entity.CommandWriteSimulation = measure.CommandWriteSimulation;
                    _MeasureRepository.Modify(entity);
                    unit.Commit(CommitOption.SaveAll);
                    return null;
                }
                else
                {
                    // A missing record is reported with this fixed text, so callers must treat any
                    // non-null result as failure.
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // A null argument, a failed relation lookup or a failed commit all come back as
                // message text; nothing is thrown.
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes the measure.
        /// </summary>
        /// <param name="measure">The measure.</param>
        public string DeleteMeasure(Measure measure)
        {
            try
            {
                IUnitOfWork unit = _MeasureRepository.StoreContext;
                Measure entity = _MeasureRepository.FindMeasureById(new MeasureByIdSpecification(measure.Id)).FirstOrDefault();
                if (entity != null)
                {
                    // The removal is saved only by the commit that follows, on the same unit of
                    // work as the lookup.
                    _MeasureRepository.Remove(entity);
                    unit.Commit(CommitOption.SaveAll);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #region IMeasureService Members



        /// <summary>
        /// Finds the measures by command name.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <returns>The measures with the command name supplied</returns>
        public List<Measure> FindMeasuresByCommandName(string commandName)
        {
            // Returns every measure the repository yields for this command name; an empty list
            // when none match.
            return _MeasureRepository.FindMeasuresByCommandName (commandName).ToList ();
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="MeasureService"/> class.
        /// </summary>
        ~MeasureService()
        {
            // With disposing false nothing is released, because the store context is disposed only
            // on the disposing path.
            this.Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        /// unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only the repository's StoreContext is disposed, never the repository itself;
                // both null cases are skipped.
                if (disposing && (_MeasureRepository != null && _MeasureRepository.StoreContext != null))
                {
                    // Nothing should use that repository's unit of work after this service is
                    // disposed.
                    _MeasureRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
