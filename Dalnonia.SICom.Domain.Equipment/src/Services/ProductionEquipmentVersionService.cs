/*
 * ProductionEquipmentVersionService sits over a single repository and exposes lookups, an update
 * and a delete for production equipment versions. Lookups build a specification or pass an id
 * straight through and turn the repository's sequence into a list or a single item. Update and
 * delete share one order of steps: read the repository's StoreContext as the unit of work, load
 * the stored entity by id, change or remove it, then commit with ClientWins. Both report their
 * outcome as a string instead of throwing. Disposal reaches the same StoreContext through the
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    //-----------------------------------------------------
    // Class that represent the ProductionEquipmentVersionService
    //-----------------------------------------------------
    public class ProductionEquipmentVersionService : IProductionEquipmentVersionService, IDisposable
    {
        /// <summary>
        /// This is the only state the class holds. The constructor sets it once and rejects null,
        /// so every member can use it without a check. Its StoreContext is both the unit of work
        /// committed by update and delete and the object released by Dispose.
        /// </summary>
        private IProductionEquipmentVersionRepository _ProducionEquipmentVersionRepository;

        //-------------------------------------
        // Constructor 
        //-------------------------------------
        public ProductionEquipmentVersionService(IProductionEquipmentVersionRepository productionEquipmentVersionRepository)
        {
            // Validate that is not NULL
            if (productionEquipmentVersionRepository == null)
            {
                // A null repository stops construction here, so no half-built service can exist.
                string message = Resources.ExceptionDependenciesAreNotInitialized;

                // Raise an argument exception
                throw new ArgumentNullException(message);
            }

            // Save the reference
            this._ProducionEquipmentVersionRepository = productionEquipmentVersionRepository;
        }

        //-------------------------------------
        // Method that finds the specified ProducionEquipmentVersion.
        //-------------------------------------
        public ProductionEquipmentVersion FindProductionEquipmentVersionById(int id)
        {
            // The id is only wrapped in a specification; the repository applies it as the query
            // filter.
            ProductionEquipmentVersionByIdSpecification productionEquipmentVersionByIdSpecification = new ProductionEquipmentVersionByIdSpecification(id);

            // Get list of all ProducionEquipmentVersion in the system
            List<ProductionEquipmentVersion> allProducionEquipmentVersionlist = _ProducionEquipmentVersionRepository.FindProductionEquipmentVersionById(productionEquipmentVersionByIdSpecification).ToList();

            // ToList runs the query in full, and FirstOrDefault then picks one row. No match gives
            // an empty list and so null. Several matches return the first.
            return allProducionEquipmentVersionlist.FirstOrDefault();
        }

        /// <summary>
        /// Método que devuelve una Equipment Version Dado su id de Estructura.
        /// </summary>
        /// <param name="structureId">EquipmentVersion's id.</param>
        /// <returns> ProductionEquipmentVersion.</returns>
        public ProductionEquipmentVersion FindProductionEquipmentVersionByStructureId(int structureId)
        {
            // The repository's result is returned as is, with no list step. Whether a missing
            // structure id gives null is therefore decided by the repository.
            return this._ProducionEquipmentVersionRepository.FindProductionEquipmentVersionByStructureId(structureId);
        }

        /// <summary>
        /// Every match is returned, not just the first. When the repository yields no rows, ToList
        /// gives an empty list.
        /// </summary>
        public List<ProductionEquipmentVersion> FindProductionEquipmentVersionByEquipmentId(int equipmentId)
        {
            return this._ProducionEquipmentVersionRepository.FindProductionEquipmentVersionByEquipmentId(equipmentId).ToList();
        }

        //-------------------------------------
        // Method that finds all ProducionEquipmentVersions.
        //-------------------------------------
        public List<ProductionEquipmentVersion> FindProductionEquipmentVersion()
        {
            // Get list of all ProducionEquipmentVersion in the system
            List<ProductionEquipmentVersion> allProducionEquipmentVersionlist = _ProducionEquipmentVersionRepository.FindProductionEquipmentVersion().ToList();

            // ToList builds a new list on each call, so callers can add or remove items without
            // changing the repository's query. The entities inside are the objects the repository
            // yielded.
            return allProducionEquipmentVersionlist;
        }

        //-------------------------------------
        // Update the ProducionEquipmentVersion having the same identity
        //-------------------------------------
        public string UpdateProductionEquipmentVersion(ProductionEquipmentVersion productionEquipmentVersion)
        {
            // Every failure is turned into a string. Null means success, "No Encontrado." means
            // the id matched nothing, and anything else is an exception message. For example, a
            // null argument fails on reading Id, and the NullReferenceException text is returned.
            try
            {
                // Get the unit of work
                IUnitOfWork unitOfWork = _ProducionEquipmentVersionRepository.StoreContext;

                // Find the ProducionEquipmentVersion via identity
                ProductionEquipmentVersionByIdSpecification productionEquipmentVersionByIdSpecification = new ProductionEquipmentVersionByIdSpecification(productionEquipmentVersion.Id);
                // The stored instance is the one changed and saved. The argument is read only as a
                // source of values and is never handed to Modify itself.
                ProductionEquipmentVersion currentProducionEquipmentVersion = _ProducionEquipmentVersionRepository.FindProductionEquipmentVersionById(productionEquipmentVersionByIdSpecification).FirstOrDefault();

                // This runs before the null check, so the feature set version lookup happens even
                // when the version id is not found. A null FeatureSetVersion on the argument
                // throws here, and its message is returned through the catch.
                FeatureSetVersion featureSetVersion = _ProducionEquipmentVersionRepository.AddFeatureSetVersionToRepository(productionEquipmentVersion.FeatureSetVersion.Id);
                // Check for null. Null will be returned if id is not found
                if (currentProducionEquipmentVersion != null)
                {
                    // Update the required attributes
                    currentProducionEquipmentVersion.LargerVersion = productionEquipmentVersion.LargerVersion;
                    // Each property is overwritten from the argument whether or not it changed, so
                    // callers must send a fully populated object. A property left at its default
                    // in the input replaces the stored value. A property added to the entity but
                    // not copied here is not saved by this method.
                    currentProducionEquipmentVersion.SmallVersion = productionEquipmentVersion.SmallVersion;
                    currentProducionEquipmentVersion.FixVersion = productionEquipmentVersion.FixVersion;
                    currentProducionEquipmentVersion.CreationDate = productionEquipmentVersion.CreationDate;
                    currentProducionEquipmentVersion.MeasuresType = productionEquipmentVersion.MeasuresType;
                    currentProducionEquipmentVersion.StatesType = productionEquipmentVersion.StatesType;
                    currentProducionEquipmentVersion.EventsType = productionEquipmentVersion.EventsType;
                    currentProducionEquipmentVersion.SettingsType = productionEquipmentVersion.SettingsType;
                    currentProducionEquipmentVersion.ConfigurationType = productionEquipmentVersion.ConfigurationType;
                    currentProducionEquipmentVersion.TimeRequest = productionEquipmentVersion.TimeRequest;
                    currentProducionEquipmentVersion.FaultReports = productionEquipmentVersion.FaultReports;
                    currentProducionEquipmentVersion.FaultReportType = productionEquipmentVersion.FaultReportType;
                    currentProducionEquipmentVersion.AnalogChannels = productionEquipmentVersion.AnalogChannels;
                    currentProducionEquipmentVersion.DigitalChannels = productionEquipmentVersion.DigitalChannels;
                    currentProducionEquipmentVersion.FaultCycles = productionEquipmentVersion.FaultCycles;
                    currentProducionEquipmentVersion.SamplesCycles = productionEquipmentVersion.SamplesCycles;
                    currentProducionEquipmentVersion.FaultEvents = productionEquipmentVersion.FaultEvents;
                    currentProducionEquipmentVersion.ManeuverType = productionEquipmentVersion.ManeuverType;
                    currentProducionEquipmentVersion.ChangeNameType = productionEquipmentVersion.ChangeNameType;
                    currentProducionEquipmentVersion.ChangeAccessType = productionEquipmentVersion.ChangeAccessType;
                    currentProducionEquipmentVersion.DemandType = productionEquipmentVersion.DemandType;
                    currentProducionEquipmentVersion.Demands = productionEquipmentVersion.Demands;
                    currentProducionEquipmentVersion.SettingGuid = productionEquipmentVersion.SettingGuid;
                    currentProducionEquipmentVersion.Oscillos = productionEquipmentVersion.Oscillos;
                    currentProducionEquipmentVersion.OscilloType = productionEquipmentVersion.OscilloType;
                    currentProducionEquipmentVersion.CounterType = productionEquipmentVersion.CounterType;
                    currentProducionEquipmentVersion.Events = productionEquipmentVersion.Events;
                    currentProducionEquipmentVersion.ResetType = productionEquipmentVersion.ResetType;
                    currentProducionEquipmentVersion.CurveHelpType = productionEquipmentVersion.CurveHelpType;
                    currentProducionEquipmentVersion.MaxLevelAccessImplemented = productionEquipmentVersion.MaxLevelAccessImplemented;
                    currentProducionEquipmentVersion.PasswordIndex = productionEquipmentVersion.PasswordIndex;
                    // The DNP3 and IEC103 counts are copied unchecked; no range rule is applied at
                    // this layer.
                    currentProducionEquipmentVersion.DNP3Iterations = productionEquipmentVersion.DNP3Iterations;
                    currentProducionEquipmentVersion.EventsInGroup = productionEquipmentVersion.EventsInGroup;
                    currentProducionEquipmentVersion.DemandsInGroup = productionEquipmentVersion.DemandsInGroup;
                    currentProducionEquipmentVersion.DNP3AnalogIterations = productionEquipmentVersion.DNP3AnalogIterations;
                    currentProducionEquipmentVersion.DNP3Binarys = productionEquipmentVersion.DNP3Binarys;
                    currentProducionEquipmentVersion.DNP3Analogs = productionEquipmentVersion.DNP3Analogs;
                    currentProducionEquipmentVersion.HMISetupType = productionEquipmentVersion.HMISetupType;
                    currentProducionEquipmentVersion.IEC103Iterarions = productionEquipmentVersion.IEC103Iterarions;
                    currentProducionEquipmentVersion.IEC103Binarys = productionEquipmentVersion.IEC103Binarys;

                    // The Setup* types are copied one by one like the rest. None of them depends
                    // on another here, so their order does not matter.
                    currentProducionEquipmentVersion.SetupEventsType = productionEquipmentVersion.SetupEventsType;
                    currentProducionEquipmentVersion.SetupInputsType = productionEquipmentVersion.SetupInputsType;
                    currentProducionEquipmentVersion.SetupChannelsDFRType = productionEquipmentVersion.SetupChannelsDFRType;
                    currentProducionEquipmentVersion.SetupButtonsType = productionEquipmentVersion.SetupButtonsType;
                    currentProducionEquipmentVersion.SetupLogicsType = productionEquipmentVersion.SetupLogicsType;
                    currentProducionEquipmentVersion.SetupManeuversTimeType = productionEquipmentVersion.SetupManeuversTimeType;
                    currentProducionEquipmentVersion.SetupProtocolDeadbandsType = productionEquipmentVersion.SetupProtocolDeadbandsType;
                    currentProducionEquipmentVersion.SetupProtocolDNP3Type = productionEquipmentVersion.SetupProtocolDNP3Type;
                    currentProducionEquipmentVersion.SetupProtocol103Type = productionEquipmentVersion.SetupProtocol103Type;
                    currentProducionEquipmentVersion.SetupProtocol104Type = productionEquipmentVersion.SetupProtocol104Type;
                    currentProducionEquipmentVersion.SetupOperationTestType = productionEquipmentVersion.SetupOperationTestType;

                    // The Simulation* types, the name and the equipment reference follow the same
                    // copy rule as the properties above.
                    currentProducionEquipmentVersion.SimulationMeasureType = productionEquipmentVersion.SimulationMeasureType;
                    currentProducionEquipmentVersion.SimulationStateType = productionEquipmentVersion.SimulationStateType;
                    currentProducionEquipmentVersion.SimulationLedType = productionEquipmentVersion.SimulationLedType;
                    currentProducionEquipmentVersion.SimulationOutputType = productionEquipmentVersion.SimulationOutputType;
                    currentProducionEquipmentVersion.Name = productionEquipmentVersion.Name;
                    // Equipment is taken straight from the argument. FeatureSetVersion, by
                    // contrast, is replaced with the instance the repository returned.
                    currentProducionEquipmentVersion.Equipment = productionEquipmentVersion.Equipment;
                    // The object from the repository call above is used, not the argument's own
                    // FeatureSetVersion reference.
                    currentProducionEquipmentVersion.FeatureSetVersion = featureSetVersion;
                    // Saves all the modified items to the ObjectContext.
                    _ProducionEquipmentVersionRepository.Modify(currentProducionEquipmentVersion);

                    // Commit the items
                    unitOfWork.Commit(CommitOption.ClientWins);

                    // Callers detect success by testing the result for null.
                    return null;
                }
                else
                {
                    // This fixed literal does not come from Resources. Delete returns the same
                    // text, so callers can compare against one value for a missing id.
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the exception type and stack trace are not returned.
                return ex.Message;
            }
        }

        //-------------------------------------
        // Delete the ProducionEquipmentVersion having the same identity
        //-------------------------------------
        public string DeleteProductionEquipmentVersion(ProductionEquipmentVersion productionEquipmentVersion)
        {
            // Delete uses the same result contract as update: null, "No Encontrado." or an
            // exception message.
            try
            {
                // Get the unit of work

                IUnitOfWork unitOfWork = _ProducionEquipmentVersionRepository.StoreContext;

                // Find the ProducionEquipmentVersion via identity
                ProductionEquipmentVersionByIdSpecification productionEquipmentVersionByIdSpecification = new ProductionEquipmentVersionByIdSpecification(productionEquipmentVersion.Id);
                // Only Id is read from the argument, so an object with just its Id set is enough
                // to delete the stored row.
                ProductionEquipmentVersion currentProducionEquipmentVersion = _ProducionEquipmentVersionRepository.FindProductionEquipmentVersionById(productionEquipmentVersionByIdSpecification).FirstOrDefault();

                // Check for null. Null will be returned if id is not found
                if (currentProducionEquipmentVersion != null)
                {
                    // Delete the ProducionEquipmentVersion
                    _ProducionEquipmentVersionRepository.Remove(currentProducionEquipmentVersion);

                    // Commits to the database all the changes asociated with a unit of work.
                    unitOfWork.Commit(CommitOption.ClientWins);

                    // Null here means the remove was committed.
                    return null;
                }
                else
                {
                    // The id matched no row, and nothing was removed or committed.
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // A failure in Remove or Commit also arrives here as its message.
                return ex.Message;
            }
        }

        #region Implementation Disposable
        /// <summary>
        /// Dispose 
        /// </summary>        
        public void Dispose()
        {
            try
            {
                // Dispose(true) releases the StoreContext through the repository.
                this.Dispose(true);

                // SuppressFinalize stops the finalizer from calling Dispose(false) later for an
                // object already disposed.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ProductionEquipmentVersionService"/> class.
        /// </summary>
        ~ProductionEquipmentVersionService()
        {
            // With false, the StoreContext is left alone during finalization, so in this class
            // Dispose(false) does nothing.
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // StoreContext is checked for null before use. No disposed flag is kept, so each
                // further Dispose call disposes the context again.
                if (disposing && this._ProducionEquipmentVersionRepository != null && this._ProducionEquipmentVersionRepository.StoreContext != null)
                {
                    // Update and delete read this same StoreContext, so they should not be called
                    // after the service is disposed.
                    this._ProducionEquipmentVersionRepository.StoreContext.Dispose();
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
