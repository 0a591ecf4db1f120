/*
 * Runs a workspace that reads fault reports and their events from one piece of equipment, and
 * shows them as a node tree, a detail panel and an event list. The public commands (InitData,
 * RefreshFaults, DeleteFaults) and node selection each add the FaultReportF group to the shared
 * CommandRequests under a lock, with different flags set. Each response comes back through the
 * engine's ProgressChanged event and is routed by package name to one loader. The loaders count
 * responses against expected totals, update the progress text and collect errors. When a batch
 * completes, they stop the spinner, reveal panels and set the ribbon flags, which are re-broadcast
 * through ChangedRibbonStatus. A count response is followed by a second request for the listing
 * itself, and a successful delete ends in a full refresh. Free stops an in-flight request and
 * unhooks the engine event, after which the instance holds no engine, queue or equipment data.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Class for fault reports.
    /// </summary>
    public class FaultsBusinessFViewModel : WorkspaceViewModel
    {
        #region Static Constants

        /// <summary>
        /// Offset between the raw fault-event response counter and the event number shown to the
        /// user. With FaultEvents = 100, the expected total is 102 responses; the third response is
        /// shown as event 1, and the batch completes when the counter reaches 102.
        /// </summary>
        private const Int32 AmountIndex = 2; // Current Fault +-1, because is requested in fill fault report.
        /// <summary>
        /// Each fault report in the listing costs two responses, so counters are divided by this
        /// for display. With 5 reports, 10 responses are expected; after 7 the progress shows 7/2 =
        /// 3 (integer division) of 5.
        /// </summary>
        private const Int32 RequestMultiplier = 2; // Requests fault and fault number: exclusive to fault report packet.

        #endregion // Static Constants

        #region Private Fields

        /// <summary>
        /// Resolved from the service locator in the constructor rather than passed in. It shows
        /// every confirm, info, warning and error dialog raised here.
        /// </summary>
        private readonly IDialogService _DialogService;
        /// <summary>
        /// Starts true, so the spinner shows from creation until a load finishes or fails. Node
        /// selection is ignored while it is true, and Free only stops the request group while it is
        /// true.
        /// </summary>
        private Boolean _IsSpin = true;
        /// <summary>
        /// The same ribbon object is mutated in place by CheckRibbonStatus and
        /// CheckRibbonStatusAsync, and it is handed out in both events.
        /// </summary>
        private RibbonStatus _RibbonStatus;
        private String _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        /// <summary>
        /// Shared request queue. Every flag change and Add call on it is wrapped in
        /// lock(_Requests), so that a flag set for one Add is not seen by another caller.
        /// </summary>
        private CommandRequests _Requests;
        private Boolean _IsError;
        /// <summary>
        /// Used only as the owner of dialogs opened from engine responses; dialogs opened directly
        /// by user commands use this instance instead.
        /// </summary>
        private Object _Parent;
        private ObservableCollection<INode> _Nodes;
        /// <summary>
        /// Cache of fault view models that already have their events loaded, keyed by fault. It is
        /// cleared on refresh and replaced with an empty collection each time a listing completes.
        /// </summary>
        private ObservableCollection<FaultBusinessFViewModel> _FaultReports;
        private FaultBusinessFViewModel _SelectedFault;
        /// <summary>
        /// Expected and received response counts for the current listing request. The received
        /// count is compared for equality with the expected count to detect completion.
        /// </summary>
        private Int32 _TotalFaultReportsRequests;
        private Int32 _FaultReportsRequests;
        /// <summary>
        /// Set when a fault is selected, to the event count plus AmountIndex. It is used only for
        /// the initial "0 of N" progress text.
        /// </summary>
        private Int32 _TotalFaultEventsRequests;
        private Int32 _FaultEventsRequests;
        private String _ProgressMessage;
        private String _ProgressLoad;
        private String _ErrorMessage;
        private String _TotalFaultsLoaded;
        private Visibility _VisibilityError = Visibility.Collapsed;
        private Visibility _VisibilityFaults = Visibility.Collapsed;
        private Visibility _VisibilityFaultsExtend = Visibility.Collapsed;
        private Visibility _VisibilityEvents = Visibility.Collapsed;
        private Visibility _VisibilityEventStatus = Visibility.Collapsed;

        #endregion // Private Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ribbon">Ribbon Status.</param>
        /// <param name="equipmentData">Equipment data.</param>
        /// <param name="engine">Si com Engine.</param>
        /// <param name="requests">Requests.</param>
        /// <param name="parent">Parent.</param>
        public FaultsBusinessFViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, Object parent)
        {
            // Verify dependency injection has occurred
            _DialogService = ServiceLocator.Resolve<IDialogService>();

            // Check settings
            if (ribbon == null) throw new ArgumentNullException("ribbon");
            if (equipmentData == null) throw new ArgumentNullException("equipmentData");
            if (engine == null) throw new ArgumentNullException("engine");
            if (requests == null) throw new ArgumentNullException("requests");

            // Add header;
            NameArea = SICom.Presentation.Properties.Resources.WorkspaceNameFaultReports;
            // Stored before any ribbon update can run, because CheckRibbonStatus and
            // CheckRibbonStatusAsync dereference it without a null check.
            _RibbonStatus = ribbon;

            // Set Settings: Production System + Equipment
            _EquipmentData = equipmentData;
            _Requests = requests;

            // Filling data
            _SiComEngine = engine;
            // Parent is not validated here. It is used only as the dialog owner in response
            // handlers.
            _Parent = parent;

            // Default Name
            NameArea = Properties.Resources.WorkspaceNameFaultReports;

            // Subscribe to engine events to update itself
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }

        #endregion // Constructors

        #region Visibility Properties

        /// <summary>
        /// Is error.
        /// </summary>
        public Visibility VisibilityError
        {
            get { return _VisibilityError; }
            set
            {
                // The visibility setters raise PropertyChanged on every assignment, even when the
                // value is unchanged. The panels are therefore re-notified whenever a loader
                // resets them.
                _VisibilityError = value;
                RaisePropertyChanged("VisibilityError");
            }
        }

        /// <summary>
        /// Faults Visibility.
        /// </summary>
        public Visibility VisibilityFaults
        {
            get { return _VisibilityFaults; }
            set
            {
                _VisibilityFaults = value;
                RaisePropertyChanged("VisibilityFaults");
            }
        }

        /// <summary>
        /// Events Visibility.
        /// </summary>
        public Visibility VisibilityEvents
        {
            get { return _VisibilityEvents; }
            set
            {
                _VisibilityEvents = value;
                RaisePropertyChanged("VisibilityEvents");
            }
        }
        
        /// <summary>
        /// Faults Visibility.
        /// </summary>
        public Visibility VisibilityFaultsExtend
        {
            get { return _VisibilityFaultsExtend; }
            set
            {
                _VisibilityFaultsExtend = value;
                RaisePropertyChanged("VisibilityFaultsExtend");
            }
        }

        /// <summary>
        /// Events Visibility.
        /// </summary>
        public Visibility VisibilityEventStatus
        {
            get { return _VisibilityEventStatus; }
            set
            {
                _VisibilityEventStatus = value;
                RaisePropertyChanged("VisibilityEventStatus");
            }
        }

        #endregion // Visibility Properties

        #region Public Properties

        /// <summary>
        /// Get status ribbon.
        /// </summary>
        public RibbonStatus StatusRibbon
        {
            // Replacing the ribbon object here does not raise ChangedRibbonStatus; only
            // CheckRibbonStatus does.
            get { return _RibbonStatus; }
            set
            {
                _RibbonStatus = value;
                RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Gets the selected tab.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Reading the selected tab has side effects: it refreshes the equipment capability
                // flags on the ribbon, then raises SelectedWorkspace with this instance and the
                // current ribbon. The getter always returns this workspace.
                CheckRibbonStatusAsync();

                // Fire event to update menu
                if (SelectedWorkspace != null) SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));

                return this;
            }
            set
            {
                // The assigned value is ignored; setting the tab only asks the binding to read the
                // getter again, which re-runs its side effects.
                RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Gets the name of the work area.
        /// </summary>
        public String NameArea
        {
            get { return _NameArea; }
            set
            {
                // The stored value is the given text wrapped in the title start and end resources.
                // Each assignment rebuilds it from the raw value, so assigning the same resource
                // twice yields the same title.
                _NameArea = String.Concat(Properties.Resources.TitleStartEntity, value, Properties.Resources.TitleEndEntity);
                RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Gets the url path for the workspace image.
        /// </summary>
        public String WorkspaceImage
        {
            // Component-relative image path in the assembly resources, for the workspace tab icon.
            get { return "/SICom;component/Images/16x16/FaultReport.png"; }
        }

        /// <summary>
        /// Image Tool Tip.
        /// </summary>
        public String ToolTipImage
        {
            get { return Properties.Resources.ImageToolTipEvents; }
        }

        /// <summary>
        /// Is spin.
        /// </summary>
        public Boolean IsSpin
        {
            // Bound to the busy indicator. Several methods also read it as a "request in flight"
            // flag.
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Nodes.
        /// </summary>
        public ObservableCollection<INode> Nodes
        {
            // The tree always holds a single EquipmentNodeViewModel once LoadNode has run. The
            // response loaders index it directly as _Nodes[0].
            get { return _Nodes; }
            set
            {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Selected fault.
        /// </summary>
        public FaultBusinessFViewModel SelectedFault
        {
            // Changing this through the property raises a notification, but the loaders assign the
            // backing field and then raise "SelectedFault" themselves.
            get { return _SelectedFault; }
            set
            {
                _SelectedFault = value;
                RaisePropertyChanged("SelectedFault");
            }
        }

        /// <summary>
        /// Progress message.
        /// </summary>
        public String ProgressMessage
        {
            get { return _ProgressMessage; }
            set
            {
                _ProgressMessage = value;
                RaisePropertyChanged("ProgressMessage");
            }
        }

        /// <summary>
        /// Progress load.
        /// </summary>
        public String ProgressLoad
        {
            get { return _ProgressLoad; }
            set
            {
                _ProgressLoad = value;
                RaisePropertyChanged("ProgressLoad");
            }
        }

        /// <summary>
        /// Error messages.
        /// </summary>
        public String ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                _ErrorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Total faults loaded.
        /// </summary>
        public String TotalFaultsLoaded
        {
            get { return _TotalFaultsLoaded; }
            set
            {
                _TotalFaultsLoaded = value;
                RaisePropertyChanged("TotalFaultsLoaded");
            }
        }

        #endregion // Public Properties

        #region Events

        /// <summary>
        /// Event to Select Workspace.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Fired when ribbon status has changed.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion // Events

        #region Public Methods

        /// <summary>
        /// Init data.
        /// </summary>
        public Boolean InitData()

        {
            // Returns whether the queue accepted the listing request. When it did not, the spinner
            // is turned off here, but no dialog is shown.
            Boolean isAdded;

            ProgressMessage = Properties.Resources.MessageFaultsReadFaults;
            ProgressLoad = String.Empty;
            // None is not matched in CheckRibbonStatus's switch, so this leaves every flag as it
            // is and only broadcasts the current ribbon.
            CheckRibbonStatus(StatusSelector.None);

            lock (_Requests)
            {
                // Set no delete fault reports
                _Requests.IsDelete = false;
                // Reset number fault reports to force read all.
                _Requests.NumberFaultReports = null;
                // Request group definition: fault.
                _Requests.Add(DefinitionGroup.FaultReportF);
                // Read inside the lock, so that the result belongs to the Add call just made and
                // not to one made concurrently.
                isAdded = _Requests.IsAdded;
            }

            // Builds a fresh single-node tree before any response can arrive, because the listing
            // loader writes into _Nodes[0].
            LoadNode();
            if (isAdded == false)
            {
                IsSpin = false;
            }
            return isAdded;
        }

        /// <summary>
        /// Free.
        /// </summary>
        public void Free()
        {
            // Stop is only requested while the spinner is on, which is the state in which a
            // FaultReportF request is still pending.
            if (IsSpin)
            {
                lock (_Requests)
                {
                    _Requests.Stop(DefinitionGroup.FaultReportF);
                }
            }
            // Unhooking the engine event must come before the references are cleared. Otherwise a
            // late response could reach a handler whose engine, queue and equipment data are
            // already null.
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        /// <summary>
        /// Delete fault reports.
        /// </summary>
        public void DeleteFaults()
        {
            // Stays false if the user cancels, in which case no request is made and nothing on
            // screen changes.
            Boolean isAdded = false;

            var confirmWindowViewModel = new ConfirmWindowViewModel(Resources.XamlFaultTitle, Resources.ConfirmDeleteFaults);
            // ShowDialog returns a nullable bool, so only an explicit confirmation proceeds; a
            // closed or cancelled dialog returns false or null.
            if (_DialogService.ShowDialog<View.ConfirmWindow>(this, confirmWindowViewModel) == true)
            {
                // Disables delete, refresh, export and detail for as long as the delete is
                // pending. The delete response handler re-enables them.
                CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                lock (_Requests)
                {
                    // Prepare request for delete.
                    _Requests.IsDelete = true;
                    // IsDelete is true only for the duration of this Add, and it is reset inside
                    // the same lock. This way no later listing request from another path is sent
                    // as a delete.
                    _Requests.Add(DefinitionGroup.FaultReportF);

                    // Remove for next request.
                    _Requests.IsDelete = false;
                    isAdded = _Requests.IsAdded;
                }

                // Check if requests are done, if operation is not supported.
                OperationNotSupported(isAdded, true, General.IdentifierPackageDeleteFaults);
                if (isAdded)
                {
                    VisibilityFaults = Visibility.Collapsed;
                    VisibilityEvents = Visibility.Collapsed;
                    VisibilityEventStatus = Visibility.Collapsed;
                    VisibilityFaultsExtend = Visibility.Collapsed;

                    // The panels and the tree are cleared right away. The result comes later
                    // through LoadPackageDeleteFaults, which reloads the tree and then refreshes
                    // on success.
                    LoadNode();
                    ProgressMessage = Properties.Resources.MessageFaultsDeleteFaults;
                    ProgressLoad = String.Empty;
                    IsSpin = true;
                }
            }
            // The confirm view model is disposed whether or not the user confirmed.
            confirmWindowViewModel.Dispose();
        }

        /// <summary>
        /// Refresh fault reports.
        /// </summary>
        public void RefreshFaults()
        {
            Boolean isAdded = false;

            // Hides every panel and resets the counters, cache, selection and error state before
            // requesting. Otherwise responses from the new listing would be counted against old
            // totals.
            VisibilityFaults = Visibility.Collapsed;
            VisibilityEvents = Visibility.Collapsed;
            VisibilityEventStatus = Visibility.Collapsed;
            VisibilityFaultsExtend = Visibility.Collapsed;

            LoadNode();
            ProgressLoad = String.Empty;
            ProgressMessage = Properties.Resources.MessageFaultsReadFaults;
            CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);
            IsSpin = true;
            _TotalFaultReportsRequests = 0;
            _FaultReportsRequests = 0;
            _SelectedFault = null;
            // Clearing the old collection before replacing it also empties any binding that still
            // holds the previous instance.
            _FaultReports?.Clear();
            _FaultReports = new ObservableCollection<FaultBusinessFViewModel>();
            _IsError = false;
            ErrorMessage = String.Empty;
            // With _IsError just cleared, this hides the error indicator.
            CheckError();

            lock (_Requests)
            {
                // Set no delete fault reports
                _Requests.IsDelete = false;
                // Reset number fault reports to force read all.
                _Requests.NumberFaultReports = null;
                // Request group definition: fault.
                _Requests.Add(DefinitionGroup.FaultReportF);

                // Check if requests are done
                isAdded = _Requests.IsAdded;
            }

            // Check if operation is not supported
            OperationNotSupported(isAdded, true, General.IdentifierPackageFaultReports);
            // When the queue refuses, OperationNotSupported has already shown the dialog and set
            // the ribbon. This then stops the spinner again and broadcasts the ribbon.
            if (isAdded == false)
            {
                IsSpin = false;
                // DisableEventsOptions is not matched in CheckRibbonStatus's switch, so the flags
                // stay as OperationNotSupported left them and only the event fires.
                CheckRibbonStatus(StatusSelector.DisableEventsOptions);
            }
        }

        /// <summary>
        /// Export fault events.
        /// </summary>
        public void ExportFaultEvents()
        {
            // Every step, including reading _SelectedFault when no fault is selected, sits inside
            // this try. Any exception ends in the warning dialog and not in a crash.
            try
            {
                // Show dialog
                var faultsExportFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                faultsExportFileDialog.CheckFileExists = false;
                faultsExportFileDialog.InitialDirectory = Settings.Default.DefaultFaultsFolder;
                faultsExportFileDialog.Filter = Resources.FileFilterXml;
                // The suggested name is built from the equipment identifier, a separator, the
                // fault's file name and the XML extension, starting in the configured faults
                // folder.
                faultsExportFileDialog.FileName = String.Concat(_EquipmentData.Identifier, Resources.FileSeparator, _SelectedFault.FaultFileName, Resources.ExtensionXml);

                if (_DialogService.ShowSaveFileDialog(this, faultsExportFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // Fills the selected fault's File model with its events before serializing.
                    // The XML therefore reflects the events loaded for that fault at this point.
                    _SelectedFault.LoadEventsToExport();

                    // Serialize object and save
                    var serializer = new XmlSerializer(typeof(EventsFileModel));
                    // Opened with append = false, so an existing file of the same name is
                    // overwritten, and it is written as UTF-8.
                    var writer = new System.IO.StreamWriter(faultsExportFileDialog.FileName, false, System.Text.Encoding.UTF8);
                    serializer.Serialize(writer, _SelectedFault.File);
                    writer.Close();

                    var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultEventsSaveSuccessfully);
                    // The success dialog is shown only after the writer has been closed, so the
                    // file is complete when the user sees the message.
                    _DialogService.ShowDialog<View.InfoWindow>(this, infoWindowViewModel);
                    infoWindowViewModel.Dispose();
                }
            }
            catch
            {
                var warningWindowViewModel = new WarningWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultEventsSaveError);
                _DialogService.ShowDialog<View.WarningWindow>(this, warningWindowViewModel);
                warningWindowViewModel.Dispose();
                return;
            }
        }

        /// <summary>
        /// Shows only the extended detail panel for the fault and hides the list and the event
        /// panels. The ribbon and requests are not touched.
        /// </summary>
        public void DetailFaultView()
        {
            VisibilityFaults = Visibility.Collapsed;
            VisibilityEvents = Visibility.Collapsed;
            VisibilityEventStatus = Visibility.Collapsed;
            VisibilityFaultsExtend = Visibility.Visible;
        }

        #endregion // Public Methods

        #region Methods

        /// <summary>
        /// Maps a named state to the four fault flags. Any selector not listed leaves the flags
        /// unchanged, but ChangedRibbonStatus is still raised, so callers also use it to
        /// re-broadcast the current state. Detail is never enabled by any listed case.
        /// </summary>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.DisabledFaultsOptions:
                    _RibbonStatus.CanDeleteFaults = false;
                    _RibbonStatus.CanRefreshFaults = false;
                    _RibbonStatus.CanExportFaults = false;
                    _RibbonStatus.CanDetailFaults = false;
                    break;
                case StatusSelector.EnablePartialFaultsOptions:
                    _RibbonStatus.CanDeleteFaults = true;
                    _RibbonStatus.CanRefreshFaults = true;
                    _RibbonStatus.CanExportFaults = false;
                    _RibbonStatus.CanDetailFaults = false;
                    break;
                case StatusSelector.EnableFaultsOptions:
                    _RibbonStatus.CanDeleteFaults = true;
                    _RibbonStatus.CanRefreshFaults = true;
                    _RibbonStatus.CanExportFaults = true;
                    _RibbonStatus.CanDetailFaults = false;
                    break;
            }

            // The event is raised on the thread that called this method, which for response
            // handlers is whatever thread raised the engine's ProgressChanged.
            if (ChangedRibbonStatus != null) ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        /// <summary>
        /// Copies three equipment capability flags onto the ribbon, synchronously and without
        /// raising any event. It is skipped once Free has cleared the equipment data.
        /// </summary>
        private void CheckRibbonStatusAsync()
        {
            if (_EquipmentData != null)
            {
                _RibbonStatus.CanViewSettings = _EquipmentData.HasSettings;
                _RibbonStatus.CanChangeModel = _EquipmentData.HasChangeName;
                _RibbonStatus.CanChangeAccess = _EquipmentData.HasChangeAccess;
            }
        }

        /// <summary>
        /// Routes one response by its package name. The checks are independent ifs, so a name
        /// matching none of the four identifiers is ignored.
        /// </summary>
        private void LoadFaultReports(String responsePackageName, String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // Check if response is fault report listing
            if (responsePackageName == General.IdentifierPackageFaultReports)
            {
                LoadPackageFaultReports(responseName, position, responses, error);
            }

            // Check if response is fault events
            if (responsePackageName == General.IdentifierPackageFaultEvents)
            {
                LoadPackageFaultEvents(responseName, position, responses, error);
            }

            // Check if response is delete fault reports
            if (responsePackageName == General.IdentifierPackageDeleteFaults)
            {
                LoadPackageDeleteFaults(responseName, responses, error);
            }

            // Check if response is number fault report
            if (responsePackageName == General.IdentifierPackageNumberFaultReports)
            {
                LoadPackageNumberFaultReports(responseName, position, responses, error);
            }
        }

        private void LoadPackageFaultReports(String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // Counts every listing response, whether it succeeded or failed. Completion below
            // depends only on this reaching the expected total, so a failed response still moves
            // the batch forward.
            _FaultReportsRequests++;
            // Shows whole fault reports done out of the total, for example counter 7 with total 10
            // gives 3 of 5. Before the count response has set the total, the total is 0 and the
            // display reads "n of 0".
            ProgressLoad = General.CharStartCounter + (_FaultReportsRequests/RequestMultiplier) + General.CharSeparatorCounter + (_TotalFaultReportsRequests / RequestMultiplier) + General.CharEndCounter;
            
            // Error
            if (error)
            {
                // Responses alternate in pairs, and the parity of the counter picks the message.
                // An even count replaces ErrorMessage with the write-index error, while an odd
                // count appends the read error after a separator.
                if (_FaultReportsRequests%2 == 0)
                {
                    // Write error
                    ErrorMessage = Properties.Resources.MessageFaultsErrorWriteIndex;
                }
                else
                {
                    // Read Error
                    ErrorMessage = (String.IsNullOrEmpty(ErrorMessage) ? String.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Properties.Resources.MessageFaultsErrorReadFault;
                }
                _IsError = true;
            }

            // Check status
            if (_TotalFaultReportsRequests == _FaultReportsRequests)
            {
                // The fault cache is emptied each time a listing finishes, so faults already
                // viewed will request their events again.
                _FaultReports = new ObservableCollection<FaultBusinessFViewModel>();
                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(new ObservableCollection<CommandResponse>(responses.ResponseFaultsF.Where(x => x.Name == General.RequestOscilloReport).OrderBy(x => x.Position)));
                _Nodes[0].IsExpanded = true;
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);

                VisibilityFaults = Visibility.Visible;
                // Shows how many child nodes the tree actually loaded against the reported number
                // of faults. For example, 4 loaded of 5 reported when one read failed.
                TotalFaultsLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)_Nodes[0]).ChildLoaded + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultReports + General.CharEndCounter;
                CheckError();
            }
        }

        private void LoadPackageFaultEvents(String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // With FaultEvents = 100, the third response shows "1 of 100", and the 102nd shows
            // "100 of 100" and completes the batch.
            _FaultEventsRequests++;
            ProgressLoad = General.CharStartCounter + (_FaultEventsRequests - AmountIndex) + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultEvents + General.CharEndCounter;

            // Error
            if (error)
            {
                // Write error
                _IsError = true;
            }

            // Check status
            if ((_FaultEventsRequests - AmountIndex) == _EquipmentData.ProductionEquipmentVersion.FaultEvents)
            {
                // Hands the whole response set to the fault chosen in Node_SelectedItem, which
                // must still be the selected one when the batch completes.
                _SelectedFault.LoadFaultEvents(responses);
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnableFaultsOptions);
                RaisePropertyChanged("SelectedFault");
                // Reset here so the next selection starts counting from zero. Node_SelectedItem
                // also resets it before each new request.
                _FaultEventsRequests = 0;
                ProgressLoad= String.Empty;
                VisibilityEvents = Visibility.Visible;
                VisibilityFaultsExtend = Visibility.Collapsed;
            }
        }

        private void LoadPackageDeleteFaults(String responseName, CommandResponses responses, Boolean error)
        {
            // Rebuilds the tree before either outcome. On success the tree is rebuilt again by
            // RefreshFaults.
            LoadNode();
            IsSpin = false;

            // Delete Fault Error
            if (error)
            {
                // Error Message.
                String messageError = responses.ResponseFaultsF.Where(x => x.Name == General.RequestDeleteFaults).FirstOrDefault().MessageError;

                _IsError = true;
                ErrorMessage = Properties.Resources.MessageFaultsErrorDeleteFaults;

                // Dispatcher.Invoke runs the dialog on the UI thread and blocks this handler until
                // the user closes it. The error state is applied only afterwards.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var errorWindowViewModel = new ErrorWindowViewModel(Resources.XamlFaultTitle, ErrorMessage);
                    _DialogService.ShowDialog<View.ErrorWindow>(_Parent, errorWindowViewModel);
                    errorWindowViewModel.Dispose();
                }));

                CheckError();
                // After a failed delete, delete and refresh are re-enabled, while export and
                // detail stay off.
                CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
            }
            else
            {
                // Delete Fault Successfully.
                VisibilityFaults = Visibility.Collapsed;
                VisibilityEvents = Visibility.Collapsed;
                VisibilityEventStatus = Visibility.Collapsed;
                VisibilityFaultsExtend = Visibility.Collapsed;

                // Shown on the UI thread before the refresh, so the new listing request is made
                // only after the user closes the success dialog.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultsDeleteSuccessfully);
                    _DialogService.ShowDialog<View.InfoWindow>(_Parent, infoWindowViewModel);
                    infoWindowViewModel.Dispose();
                }));

                // Refresh fault reports.
                RefreshFaults();
            }
        }

        /// <summary>
        /// Handles the count reply to a listing request. It stores the report count on the
        /// equipment, then queues the listing proper with that count and sets the total that
        /// LoadPackageFaultReports waits for.
        /// </summary>
        private void LoadPackageNumberFaultReports(String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // Error
            if (error)
            {
                ErrorMessage = (String.IsNullOrEmpty(ErrorMessage) ? String.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Properties.Resources.MessageFaultsErrorReadFault;
                _IsError = true;
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
                CheckError();
                // Returning here skips the second request, so the listing never starts and the
                // ribbon is left with delete and refresh only.
                return;
            }

            // Update number of fault reports
            foreach (CommandResponse response in responses.ResponseNumberFaultsF.Where(x => x.Name == General.RequestNumberDFR).OrderBy(x => x.Position))
            {
                // Responses are walked in position order and each correct one overwrites the
                // count, so the last correct response wins. When none is correct, the previously
                // stored count is kept.
                if (response.DataNumberFaultF.IsCorrect)
                    _EquipmentData.ProductionEquipmentVersion.FaultReports = (Int32)response.DataNumberFaultF.TotalDFR;
            }

            lock (_Requests)
            {
                _Requests.IsDelete = false;
                _Requests.NumberFaultReports = _EquipmentData.ProductionEquipmentVersion.FaultReports;
                _Requests.FaultReports = _EquipmentData.ProductionEquipmentVersion.FaultReports;
                // Two responses per report, for example 5 reports gives 10 expected listing
                // responses. A count of 0 gives a total of 0, which the equality check in the
                // listing loader never meets, because the counter is raised before the comparison.
                _TotalFaultReportsRequests = (_EquipmentData.ProductionEquipmentVersion.FaultReports*RequestMultiplier);
                _Requests.Add(DefinitionGroup.FaultReportF);

                _ = _Requests.IsAdded;
            }

            CheckError();
        }

        /// <summary>
        /// Acts only when the queue refused a request. It stops the spinner, shows an info dialog
        /// on the UI thread, and, if asked, restores the ribbon. The package argument is not used
        /// by this body.
        /// </summary>
        private void OperationNotSupported(Boolean supported, Boolean controlVisibility, String package)
        {
            // Check if operation is not supported
            if (!supported)
            {
                IsSpin = false;

                // The message is read into a local before the dispatcher call, and only that local
                // is used inside the lambda.
                var message = Properties.Resources.MessageOperationNotSupported;

                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, message);
                    _DialogService.ShowDialog<View.InfoWindow>(_Parent, infoWindowViewModel);
                    infoWindowViewModel.Dispose();
                }));

                if (controlVisibility)
                {
                    if (VisibilityEvents == Visibility.Visible)
                    {
                        // Reuse the full fault ribbon state only when event details are
                        // already visible; otherwise enable only refresh and delete.
                        CheckRibbonStatus(StatusSelector.EnableFaultsOptions);
                    }
                    else
                    {
                        CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
                    }
                }
            }
        }

        /// <summary>
        /// The old collection is cleared before being replaced, so any binding still holding it
        /// shows an empty tree until the "Nodes" notification arrives.
        /// </summary>
        private void LoadNode()
        {
            //Clear
            if (_Nodes != null)
            {
                _Nodes.Clear();
            }

            //New
            _Nodes = new ObservableCollection<INode>();
            // A single equipment node for the fault group. Its selection event is what starts an
            // events request in Node_SelectedItem.
            var node = new EquipmentNodeViewModel(DefinitionGroup.FaultReportF, _EquipmentData);
            node.SelectedItem += Node_SelectedItem;
            _Nodes.Add(node);
            
            //Notify
            RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Maps the sticky _IsError flag to the error indicator. The flag is set by the loaders and
        /// cleared only by RefreshFaults.
        /// </summary>
        private void CheckError()
        {
            if (_IsError)
                VisibilityError = Visibility.Visible;
            else
                VisibilityError = Visibility.Collapsed;
        }

        #endregion // Methods

        #region Node Events

        /// <summary>
        /// Event on select item in node.
        /// </summary>
        void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            // Check valid selection
            if (e.NodeTypeSelector == NodeSelector.Fault && e.Item != null && !IsSpin && !e.Invalid)
            {
                // Retrieve selected fault from list
                _SelectedFault = _FaultReports.Where(x => x.Fault == ((CommandResponse)e.Item).DataFaultExtendF.Fault).FirstOrDefault();
                // Verify already there
                if (_SelectedFault == null)
                {
                    // Stays false if the queue refuses the request, in which case
                    // OperationNotSupported stops the spinner and shows its dialog.
                    Boolean isAdded = false;

                    VisibilityEvents = Visibility.Collapsed;
                    VisibilityEventStatus = Visibility.Collapsed;

                    _FaultEventsRequests = 0;
                    ProgressMessage = Properties.Resources.MessageFaultsReadEvents;
                    ProgressLoad = String.Empty;
                    IsSpin = true;

                    // New selected fault report
                    _SelectedFault = new FaultBusinessFViewModel(_EquipmentData, (CommandResponse)e.Item);
                    // Added to the cache before its events arrive. Selecting it again later shows
                    // it without a new request, even when its events never finished loading.
                    _FaultReports.Add(_SelectedFault);

                    // Ribbon actions stay disabled until LoadPackageFaultEvents completes and
                    // enables the full set.
                    CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                    lock (_Requests)
                    {
                        // The report position and the event count are set only for this Add and
                        // are cleared again inside the lock. Later listing or delete requests
                        // therefore do not carry a single-report selection.
                        _Requests.FaultReport = ((CommandResponse)e.Item).Position;
                        _Requests.FaultTotalEvents = _EquipmentData.ProductionEquipmentVersion.FaultEvents;
                        _TotalFaultEventsRequests = (_EquipmentData.ProductionEquipmentVersion.FaultEvents + AmountIndex);

                        _Requests.Add(DefinitionGroup.FaultReportF);
                        isAdded = _Requests.IsAdded;

                        _Requests.FaultTotalEvents = null;
                        _Requests.FaultReport = null;
                    }
                    
                    // Check if operation is not supported
                    OperationNotSupported(isAdded, false, General.IdentifierPackageFaultEvents);

                    // Verify requests are not aborted
                    if (isAdded)
                    {
                        // Starts the display at 0 out of the event count, for example "0 of 100"
                        // for a total of 102 responses.
                        ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalFaultEventsRequests-AmountIndex) + General.CharEndCounter;
                        ProgressMessage = Properties.Resources.MessageFaultsReadEvents;
                    }
                }
                else
                {
                    // Loaded fault report
                    RaisePropertyChanged("SelectedFault");
                    // A cached fault shows its events immediately and hides the extended detail
                    // panel, without touching the spinner or the ribbon.
                    VisibilityEvents = Visibility.Visible;
                    VisibilityFaultsExtend = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Events when response is available.
        /// </summary>
        void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The cast throws if the engine raises this event with any other argument type.
            var args = (SIComEngineProgressChangedEventArgs)e;

            // Both groups go through the same router, which separates listing, events, delete and
            // count by package name. Responses of any other group on the shared engine are
            // ignored.
            switch (args.Group)
            {
                case DefinitionGroup.FaultReportF:
                    LoadFaultReports(args.ResponsePackageName, args.ResponseName, args.Position, args.Responses, args.Error);
                    break;
                case DefinitionGroup.NumberFaultReportF:
                    LoadFaultReports(args.ResponsePackageName, args.ResponseName, args.Position, args.Responses, args.Error);
                    break;
            }
        }

        #endregion // Node Events
    }
}
