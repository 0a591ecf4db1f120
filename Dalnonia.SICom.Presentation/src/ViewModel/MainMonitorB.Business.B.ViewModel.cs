/*
 * Backs a monitor workspace for one piece of equipment. On construction it queues a chain of read
 * requests into the shared CommandRequests, decodes the equipment's Model string into feature
 * rows, and sets ribbon permissions from the equipment's capabilities. Results then arrive through
 * the engine's ProgressChanged event, which routes each DefinitionGroup to a loader that fills the
 * bound properties. EngineError switches the status icon and tooltip to an error state. The
 * EquipmentData passed in is updated in place with the serial and identifier read back from the
 * device.
 */
namespace Dalnonia.SICom.Presentation.ViewModel
{
    #region Using directives

    using System;
    using System.Linq;
    using System.ComponentModel;

    using Dalnonia.SICom.App.Engine;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Model;
    using Dalnonia.SICom.Presentation.Properties;
    using System.Collections.ObjectModel;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using System.Windows;
    using Dalnonia.SICom.Infrastructure.Resources;
    #endregion

    /// <summary>
    /// Workspace view model whose state is filled asynchronously by engine callbacks rather than by
    /// direct calls, so every bound property raises a change notification on each assignment.
    /// </summary>
    public class MainMonitorBusinessBViewModel : WorkspaceViewModel
    {
        #region Fields

        /// <summary>
        /// Ribbon permissions, created in InitData and filled by CheckRibbonStatus; it is handed
        /// out both through StatusRibbon and in the SelectedWorkspace and ChangedRibbonStatus event
        /// arguments.
        /// </summary>
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private string _EquipmentDate;
        private string _EquipmentTime;
        private string _Equipment;
        private string _Version;
        private string _SerialNumber;
        private string _Identifier;
        private ObservableCollection<CommandResponse> _Measures;
        private ObservableCollection<CommandResponse> _States;
        private ObservableCollection<CommandResponse> _Counters;
        private ObservableCollection<FeatureValueModel> _FeatureValues;
        /// <summary>
        /// Starts as the running icon; SiComEngine_EngineError replaces it with the error icon.
        /// </summary>
        private string _ImageStatus = "/SICom;component/Images/16x16/Run.png";
        private string _ToolTipImageStatus = Resources.MessageInfoMonitoring;
        /// <summary>
        /// Starts Collapsed, so the counters area is hidden until something assigns
        /// CountersVisibility.
        /// </summary>
        private Visibility _CountersVisibility = Visibility.Collapsed;

        #endregion

        #region Events

        /// <summary>
        /// Event Selected workspace
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Event Selected ribbon status
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// Each of the three dependencies is required; a null one throws ArgumentNullException
        /// before any state is touched.
        /// </summary>
        public MainMonitorBusinessBViewModel(
            EquipmentData equipmentData,
            SIComEngine engine,
            CommandRequests requests)
        {
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }

            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }

            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

			// The NameArea setter wraps this text in the title start and end resources, so the
			// stored value is not the raw resource.
			this.NameArea = Resources.WorkspaceNameMonitor;

            this._EquipmentData = equipmentData;
            this._Requests = requests;

            // InitData reads _EquipmentData and _Requests, so both must be assigned above it. It
            // runs before any handler can be attached, so the ChangedRibbonStatus it raises has no
            // listener here. Its boolean result is not used.
            this.InitData();

            // Engine SICom
            this._SiComEngine = engine;

            // Subscribing only after the requests are queued means responses are handled by the
            // loaders below; each response is dispatched by its DefinitionGroup.
            this._SiComEngine.ProgressChanged += this.SiComEngine_ProgressChanged;
            this._SiComEngine.EngineError += this.SiComEngine_EngineError;
        }

        #endregion

        #region Properties

        public RibbonStatus StatusRibbon
        {
            get
            {
                return this._RibbonStatus;
            }

            set
            {
                this._RibbonStatus = value;
                this.RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Each read of this getter raises SelectedWorkspace with the current ribbon status, so a
        /// binding that reads SelectedTab also informs the listener which workspace is active.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                if (this.SelectedWorkspace != null)
                {
                    this.SelectedWorkspace(this, new WorkspaceEventArgs(
                        this, this._RibbonStatus));
                }

                return this;
            }

            // The assigned value is not stored; raising the notification makes bindings read the
            // getter again, which fires SelectedWorkspace.
            set
            {
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        public string NameArea
        {
            get
            {
                return this._NameArea;
            }

            // With the start and end resources around the value, setting "Monitor" stores start +
            // "Monitor" + end. Assigning the getter's result back would wrap it a second time.
            set
            {
				this._NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                this.RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {
            get
            {
                return "/SICom;component/Images/16x16/Equipment.png";
            }
        }

        public string ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipEquipment;
            }
        }

        public string ImageStatus
        {
            get
            {
                return this._ImageStatus;
            }

            set
            {
                this._ImageStatus = value;
                this.RaisePropertyChanged("ImageStatus");
            }
        }

        public string ToolTipImageStatus
        {
            get
            {
                return this._ToolTipImageStatus;
            }

            set
            {
                this._ToolTipImageStatus = value;
                this.RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        public string Equipment
        {
            get
            {
                return this._Equipment;
            }

            set
            {
                this._Equipment = value;
                this.RaisePropertyChanged("Equipment");
            }
        }

        public string SerialNumber
        {
            get
            {
                return this._SerialNumber;
            }

            set
            {
                this._SerialNumber = value;
                this.RaisePropertyChanged("SerialNumber");
            }
        }

        public string Version
        {
            get
            {
                return this._Version;
            }

            set
            {
                this._Version = value;
                this.RaisePropertyChanged("Version");
            }
        }

        public string Identifier
        {
            get
            {
                return this._Identifier;
            }

            set
            {
                this._Identifier = value;
                this.RaisePropertyChanged("Identifier");
            }
        }

        /// <summary>
        /// Assigned from the engine's response collection by LoadMeasures and cleared to null on an
        /// engine error.
        /// </summary>
        public ObservableCollection<CommandResponse> Measures
        {
            get
            {
                return this._Measures;
            }

            set
            {
                this._Measures = value;
                this.RaisePropertyChanged("Measures");
            }
        }

        public ObservableCollection<CommandResponse> States
        {
            get
            {
                return this._States;
            }

            set
            {
                this._States = value;
                this.RaisePropertyChanged("States");
            }
        }

        public ObservableCollection<FeatureValueModel> FeatureValues
        {
            get
            {
                return this._FeatureValues;
            }

            set
            {
                this._FeatureValues = value;
                this.RaisePropertyChanged("FeatureValues");
            }
        }

        /// <summary>
        /// Holds a filtered copy of the CounterB responses built by LoadCounters, not the engine's
        /// collection itself.
        /// </summary>
        public ObservableCollection<CommandResponse> Counters
        {
            get
            {
                return this._Counters;
            }

            set
            {
                this._Counters = value;       
                this.RaisePropertyChanged("Counters");
            }
        }

        public string EquipmentDate
        {
            get
            {
                return this._EquipmentDate;
            }

            set
            {
                this._EquipmentDate = value;
                this.RaisePropertyChanged("EquipmentDate");
            }
        }

        public string EquipmentTime
        {
            get
            {
                return this._EquipmentTime;
            }

            set
            {
                this._EquipmentTime = value;
                this.RaisePropertyChanged("EquipmentTime");
            }
        }

        public Visibility CountersVisibility
        {
            get
            {
                return this._CountersVisibility;
            }

            set
            {
                this._CountersVisibility = value;
                this.RaisePropertyChanged("CountersVisibility");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Init data
        /// </summary>
        private bool InitData()
        {
            // Tracks whether every request in the chain so far was accepted; the method also
            // returns it and uses it to decide whether feature values are loaded.
            bool flag=false;

            // Ribbon
            this._RibbonStatus = new RibbonStatus();

            // Ribbon flags are computed before any request is queued, so they reflect the
            // equipment's capabilities and not what the device later returns.
            this.CheckRibbonStatus(StatusSelector.EnabledCom);

            // All adds and the IsRead toggles happen under one lock on the shared request object.
            // This keeps other code that locks the same object from adding requests while IsRead
            // is switched on.
            lock (this._Requests)
            {
                this._Requests.Add(DefinitionGroup.GeneralInfo);

                flag = this._Requests.IsAdded;
                
                // Each later group is queued only if the previous Add left IsAdded true; the first
                // rejection stops the chain and leaves flag false.
                if (flag)
                {
                    this._Requests.Add(DefinitionGroup.Serial);

                    flag = this._Requests.IsAdded;
                    
                    if (flag)
                    {
                        // Without an identifier setting the Identifier request is skipped and flag
                        // keeps its true value from the Serial step, so the chain continues.
                        if (this._EquipmentData.IdentifierSettingItem != null)
                        {
                            this._Requests.Add(DefinitionGroup.Identifier);
                            flag = this._Requests.IsAdded;
                        }

                        if (flag)
                        {
                            this._Requests.Add(DefinitionGroup.Measure);

                            flag = this._Requests.IsAdded;
                            
                            if (flag)
                            {
                                this._Requests.Add(DefinitionGroup.State);

                                flag = this._Requests.IsAdded;
                                if (flag)
                                {
                                    // CounterB and DateTime are added with IsRead set to true and
                                    // reset to false right after each Add. Their IsAdded result is
                                    // not checked, so flag stays as the State step left it.
                                    this._Requests.IsRead = true;
                                    this._Requests.Add(DefinitionGroup.CounterB);
                                    this._Requests.IsRead = false;

                                    this._Requests.IsRead = true;
                                    this._Requests.Add(DefinitionGroup.DateTime);
                                    this._Requests.IsRead = false;
                                }
                            }
                        }
                    }
                }
            }

            if (flag)
            {

                // Load FeatureValues
                this._FeatureValues = new ObservableCollection<FeatureValueModel>();

                // Model is read as consecutive fixed-width slices, one per feature that has
                // values. The width of each slice is the length of that feature's first value. For
                // example, with Model "AB12" and first values "A", "B" and "12", the slices are
                // "A", "B" and "12".
                int positionStart = 0;
                foreach (Feature feature in this._EquipmentData.Features)
                {
                    // Features with no values consume no characters of Model. Model must be at
                    // least as long as the sum of the widths, otherwise Substring throws.
                    if (feature.FeatureValues.Count > 0)
                    {
                        int charsNum = feature.FeatureValues[0].Value.ToString().Length;
                        string featureChar = this._EquipmentData.Model.Substring(positionStart, charsNum);
                        positionStart += charsNum;

                        // A slice that matches none of the feature's values adds no row, but
                        // positionStart has already moved past it, so later features still read
                        // their own slice.
                        FeatureValue objFeatureSelected = feature.FeatureValues.Where(x => x.Value == featureChar).FirstOrDefault();
                        if (objFeatureSelected != null)
                        {
                            this._FeatureValues.Add(new FeatureValueModel(feature.NameTranlated,
                                featureChar, objFeatureSelected.DescriptionTranlated));
                        }
                    }
                }

                // Raised explicitly because the collection was assigned to the field, bypassing
                // the FeatureValues setter.
                this.RaisePropertyChanged("FeatureValues");
            }

            return flag;
        }

        /// <summary>
        /// Recompose ribbon status
        /// </summary>
        /// <param name="statusSelector">status selector</param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // Only EnabledCom changes the flags. Any other selector only re-raises
            // ChangedRibbonStatus with the current values.
            if (statusSelector == StatusSelector.EnabledCom)
            {
                // Comunication
                this._RibbonStatus.CanStartCom = false;
                this._RibbonStatus.CanStopCom = true;

                // HMI
                this._RibbonStatus.CanViewStates = this._EquipmentData.HasStates;
                this._RibbonStatus.CanViewSettings = this._EquipmentData.HasSettings;             
                this._RibbonStatus.CanViewConfiguration = this._EquipmentData.HasConfigurations;
                this._RibbonStatus.CanViewHMISetup = this._EquipmentData.HasHMISetups;           
                this._RibbonStatus.CanViewEvents = this._EquipmentData.HasEvents;
                this._RibbonStatus.CanViewFaults = this._EquipmentData.HasFaultReports;
                this._RibbonStatus.CanViewDemands = this._EquipmentData.HasDemands;
                this._RibbonStatus.CanViewOscillos = this._EquipmentData.HasOscillos;

                // Advanced
                this._RibbonStatus.CanSetDateTime = true;
                this._RibbonStatus.CanSetCounters = this._EquipmentData.HasCounters;
                this._RibbonStatus.CanExecuteManeuver = this._EquipmentData.HasManeuvers;
                this._RibbonStatus.CanChangeModel = this._EquipmentData.HasChangeName;
                this._RibbonStatus.CanChangeAccess = this._EquipmentData.HasChangeAccess;
                this._RibbonStatus.CanViewCurveHelp = this._EquipmentData.HasCurveHelp;
            }

            if (this.ChangedRibbonStatus != null)
            {
                this.ChangedRibbonStatus(this, new RibbonStatusEventArgs(
                    this._RibbonStatus));
            }
        }

        #region Daq Response Events

        private void LoadGeneralInfo(CommandResponses responses)
        {
            // When there are several general info responses, only the first one is used; an empty
            // list leaves Equipment and Version unchanged.
            if (responses.ResponseGeneralInfo.Count > 0)
            {
                this.Equipment = responses.ResponseGeneralInfo.FirstOrDefault().DataGeneralInfo.
                    EquipmentName;

                this.Version = responses.ResponseGeneralInfo.FirstOrDefault().DataGeneralInfo.
                    EquipmentVersion;
            }
        }

        private void LoadSerial(CommandResponses responses)
        {
            if (responses.ResponseSerial.Count > 0)
            {
                this.SerialNumber = responses.ResponseSerial.FirstOrDefault().DataSerial.
                    SerialText;
                // Writing the serial back into the shared EquipmentData makes it visible to other
                // holders of that object, not only to this view.
                this._EquipmentData.Serial = this.SerialNumber;
            }
        }

        private void LoadIdentifier(CommandResponses responses)
        {
            if (responses.ResponseIdentifier.Count > 0)
            {
                this.Identifier = responses.ResponseIdentifier.FirstOrDefault().DataIdentifier.
                    Identifier;
                this._EquipmentData.Identifier = this.Identifier;
            }
        }

        private void LoadMeasures(CommandResponses responses)
        {
            // The property is set to the same collection reference that the responses object
            // exposes.
            this.Measures = responses.ResponseMeasures;
        }

        private void LoadStates(CommandResponses responses)
        {
            this.States = responses.ResponseStates;
        }

        private void LoadCounters(CommandResponses responses)
        {
            // Drops counters whose name begins with "W:" and keeps the rest in their order; for
            // example, "W:Reset" is removed and "Trips" is kept. Every name must have at least two
            // characters, or Substring throws.
            this.Counters = new ObservableCollection<CommandResponse>(responses.ResponseCountersB.Where(x => x.Name.Substring(0,2) != "W:").ToList());
        }

        private void LoadDateTime(CommandResponses responses)
        {
            // Only the response from the read date and time package is used; a missing package
            // leaves the previous date and time on screen.
            if (responses.ResponseDateTime != null)
            {
                CommandResponse response = responses.ResponseDateTime.Where(x => x.PackageName == General.IdentifierPackageReadDateTime).FirstOrDefault();

                if (response != null)
                {
                    this.EquipmentDate = response.DataDateTime.EquipmentDate;
                    this.EquipmentTime = response.DataDateTime.EquipmentTime;
                }
            }
        }

        #endregion

        #endregion

        #region Private Events

        /// <summary>
        /// Event SiCom engine progress changed
        /// </summary>
        /// <param name="e"> Event args</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The direct cast throws InvalidCastException if the engine raises this event with any
            // other argument type.
            SIComEngineProgressChangedEventArgs args = (SIComEngineProgressChangedEventArgs)e;

            // Groups without a case here are ignored, so a new DefinitionGroup needs its own case
            // and loader before its data shows.
            switch (args.Group)
            {
                case DefinitionGroup.GeneralInfo:
                    this.LoadGeneralInfo(args.Responses);
                    break;

                case DefinitionGroup.Serial:
                    this.LoadSerial(args.Responses);
                    break;

                case DefinitionGroup.Identifier:
                    this.LoadIdentifier(args.Responses);
                    break;

                case DefinitionGroup.Measure:
                    this.LoadMeasures(args.Responses);
                    break;

                case DefinitionGroup.State:
                    this.LoadStates(args.Responses);
                    break;

                case DefinitionGroup.CounterB:
                    this.LoadCounters(args.Responses);
                    break;

                case DefinitionGroup.DateTime:
                    this.LoadDateTime(args.Responses);
                    break;
            }
        }

        /// <summary>
        /// Event SiCom engine error
        /// </summary>
        /// <param name="sender"> SiCom engine</param>
        /// <param name="e"> Event args</param>
        private void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            // The error message replaces the monitoring tooltip so the user sees why the icon
            // changed.
            this.ImageStatus = "/SICom;component/Images/16x16/Error.png";
            this.ToolTipImageStatus = e.Message;

            // Only measures and states are cleared. Counters, date and time, and the identity
            // fields keep their last values, and the engine subscriptions stay attached.
            this.Measures = null;
            this.States = null;
        }
        #endregion
    }
}
