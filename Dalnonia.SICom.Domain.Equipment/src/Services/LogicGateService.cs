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
    /// Class LogicGateService.
    /// Provides an operations on logic gate
    /// </summary>
    public class LogicGateService : ILogicGateService, IDisposable
    {
        /// <summary>
        /// The _ logic gate repository
        /// </summary>
        private ILogicGateRepository _LogicGateRepository = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicGateService" /> class.
        /// </summary>
        /// <param name="logicGateRepository">The logic gate repository.</param>
        public LogicGateService(ILogicGateRepository logicGateRepository)
        {
            // Every method uses the repository without a null check, so a missing one is rejected
            // here rather than at first use.
            if (logicGateRepository == null)
            {
                throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _LogicGateRepository = logicGateRepository;
        }

        /// <summary>
        /// Finds the logic gates by defintion version set identifier.
        /// </summary>
        /// <param name="id">The identifier of the definition set version.</param>
        /// <returns>the logic gates of the definition specified</returns>
        public List<LogicGate> FindLogicGatesByDefintionVersionSetId(int id)
        {
            // This overload filters through a specification;
            // FindLogicGatesByDefinitionSetVersionId passes the id straight to a separate
            // repository query.
            LogicGateByDefinitionSetVersionIdSpecification spec = new LogicGateByDefinitionSetVersionIdSpecification(id);
            return _LogicGateRepository.FindLogicGatesInDefinitionSetVersion (spec).ToList ();
        }

        /// <summary>
        /// Finds the logic gate by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The logic gate</returns>
        public LogicGate FindLogicGateById(int id)
        {
            LogicGateByIdSpecification spec = new LogicGateByIdSpecification(id);
            // Yields null when no gate has this id; if several match, only the first is returned.
            return _LogicGateRepository.FindLogicGateById(spec).FirstOrDefault ();
        }

        /// <summary>
        /// Finds the logic gates by definition set version identifier.
        /// </summary>
        /// <param name="definitionSetVersionId">The definition set version identifier.</param>
        /// <returns>The logic gates of defintion set version</returns>
        public List<LogicGate> FindLogicGatesByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _LogicGateRepository.FindLogicGatesByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        /// <summary>
        /// Updates the logic gate.
        /// </summary>
        /// <param name="logicGate">The logic gate.</param>
        /// <returns>null if ok, error text if exception</returns>
        public string UpdateLogicGate(LogicGate logicGate)
        {
            try
            {
                // The unit of work is the repository's StoreContext, so committing it saves the
                // change made through this repository.
                IUnitOfWork unit = _LogicGateRepository.StoreContext;
                // Only the Id of the argument selects the record. A null argument throws here and
                // comes back as the exception message.
                LogicGate entity = _LogicGateRepository.FindLogicGateById(new LogicGateByIdSpecification(logicGate.Id)).FirstOrDefault();
                if (entity != null)
                {
                    // Values are copied onto the stored entity. Each listed field is overwritten,
                    // nulls included; fields not listed keep their stored values.
                    entity.Name = logicGate.Name;
                    entity.Description = logicGate.Description;
                    entity.Position = logicGate.Position;
                    entity.Value = logicGate.Value;
                    entity.Image = logicGate.Image;
                    entity.Time = logicGate.Time;
                    entity.SubOperation = logicGate.SubOperation;
                    entity.Guid = logicGate.Guid;
                    entity.Period = logicGate.Period;
                    entity.Lang_01_Es_es = logicGate.Lang_01_Es_es;
                    entity.Lang_02_EN_us = logicGate.Lang_02_EN_us;
                    entity.Lang_03_TR_tr = logicGate.Lang_03_TR_tr;
                    entity.Lang_04_FR_fr = logicGate.Lang_04_FR_fr;
                    entity.Lang_05_DE_de = logicGate.Lang_05_DE_de;
                    entity.Lang_06_PT_pt = logicGate.Lang_06_PT_pt;
                    entity.Lang_07_Reserved = logicGate.Lang_07_Reserved;
                    entity.Lang_08_Reserved = logicGate.Lang_08_Reserved;
                    entity.NotEnable = logicGate.NotEnable;
                    entity.GuidMaster = logicGate.GuidMaster;
                    entity.Signal1 = logicGate.Signal1;
                    entity.Signal2 = logicGate.Signal2;
                    entity.Signal3 = logicGate.Signal3;
                    entity.Signal4 = logicGate.Signal4;
                    entity.NotVolatile = logicGate.NotVolatile;
                    _LogicGateRepository.Modify(entity);
                    // The update is saved by this commit; a failure during commit is returned as
                    // message text like any other exception.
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
                // No exception leaves this method; callers get only the message text.
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes the logic gate.
        /// </summary>
        /// <param name="logicGate">The logic gate.</param>
        /// <returns>null if ok, error text if exception</returns>
        public string DeleteLogicGate(LogicGate logicGate)
        {
            try
            {
                IUnitOfWork unit = _LogicGateRepository.StoreContext;
                LogicGate entity = _LogicGateRepository.FindLogicGateById(new LogicGateByIdSpecification(logicGate.Id)).FirstOrDefault();
                if (entity != null)
                {
                    // The removal is saved only by the commit that follows, on the same unit of
                    // work as the lookup.
                    _LogicGateRepository.Remove(entity);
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

        #region IDisposable Members
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                // Dispose(true) has already released the context, so the finalizer is suppressed.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="LogicGateService"/> class.
        /// </summary>
        ~LogicGateService()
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
                if (disposing && (_LogicGateRepository != null && _LogicGateRepository.StoreContext != null))
                {
                    // The service disposes the repository's context, so nothing should use that
                    // repository's unit of work after this service is disposed.
                    _LogicGateRepository.StoreContext.Dispose();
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
