/*
 * Drives a faults workspace: it queues fault-report work on a shared CommandRequests object, then
 * rebuilds its tree, counters, ribbon flags and dialogs as SIComEngine progress events report
 * back. The constructor subscribes to ProgressChanged. InitData or RefreshFaults sets the expected
 * response count and adds the FaultReportA group. Each progress event for that group is routed by
 * package name to the report, event or delete loader. Selecting a fault node that is not yet
 * cached queues a request for that fault's events. IsSpin marks a request in flight and blocks
 * node selection meanwhile. Free stops pending work and unsubscribes, and must come last.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Threading;
using System.Text;
using System.ComponentModel;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// ViewModel
    /// </summary>
    public class FaultsBusinessAViewModel : WorkspaceViewModel
    {
        #region Page Control Variables

        /// <summary>
        /// Constants
        /// </summary>
        private const int AmountIndex = 2;
        /// <summary>
        /// Each fault report is expected to produce two responses, so the totals are doubled and
        /// the shown progress halved. AmountIndex offsets the event counter by two before it is
        /// compared with FaultEvents. Example: 5 reports expect 10 responses, and after 7 of them
        /// the progress shows 3 of 5 (7 / 2 = 3 in integer division).
        /// </summary>
        private const int RequestMultiplier = 2;

        /// <summary>
        /// The Dialog Service
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// RibbonStatus
        /// </summary>
        private RibbonStatus _RibbonStatus = null;

        /// <summary>
        /// Name Area
        /// </summary>
        private String _NameArea = null;

        /// <summary>
        /// EquipmentDatail Reference
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// SiComEngine Reference
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// Commands Reference
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Visibility Error Mark
        /// </summary>
        private Visibility _VisibilityError = Visibility.Collapsed;

        /// <summary>
        /// Visibility Faults Grid
        /// </summary>
        private Visibility _VisibilityFaults = Visibility.Collapsed;

        /// <summary>
        /// Visibility Events Grid
        /// </summary>
        private Visibility _VisibilityEvents = Visibility.Collapsed;

        /// <summary>
        /// Visibility ProgressEventMessage
        /// </summary>
        private Visibility _VisibilityEventStatus = Visibility.Collapsed;

        /// <summary>
        /// Presentation Form
        /// </summary>
        private Boolean _IsSpin = true;

        /// <summary>
        /// Error
        /// </summary>
        private Boolean _IsError;

        #endregion


        #region Private fields

        /// <summary>
        /// Owner Reference
        /// </summary>
        private object _Parent;

        /// <summary>
        /// Collection of nodes
        /// </summary>
        private ObservableCollection<INode> _Nodes = null;

        /// <summary>
        /// Collection of faults
        /// </summary>
        private ObservableCollection<FaultBusinessAViewModel> _FaultReports = null;

        /// <summary>
        /// Representa el objeto asociado a la seleccion
        /// </summary>
        private FaultBusinessAViewModel _SelectedFault = null;

        /// <summary>
        /// Expected response count for the current report read: FaultReports times
        /// RequestMultiplier, set just before the request is queued.
        /// </summary>
        private int _TotalFaultReportsRequests = 0;

        /// <summary>
        /// Report responses received so far, errors included. It is reset only by RefreshFaults,
        /// and completion is detected when it equals the total.
        /// </summary>
        private int _FaultReportsRequests = 0;

        /// <summary>
        /// FaultEvents plus AmountIndex for the selected fault. It is used only for the initial
        /// progress text; completion compares against FaultEvents directly.
        /// </summary>
        private int _TotalFaultEventsRequests = 0;

        /// <summary>
        /// Event responses received for the selected fault. It is reset when a new events request
        /// starts and again when the load completes.
        /// </summary>
        private int _FaultEventsRequests = 0;

        /// <summary>
        /// Text bound to the busy indicator; it names the current operation.
        /// </summary>
        private String _ProgressMessage;

        /// <summary>
        /// Counter text such as received of expected, built from General counter characters.
        /// </summary>
        private String _ProgressLoad;

        /// <summary>
        /// Accumulated error text. CheckError shows the mark from _IsError, not from this text.
        /// </summary>
        private String _ErrorMessage;

        /// <summary>
        /// Loaded-of-total text for reports, set when a report load completes.
        /// </summary>
        private String _TotalFaultsLoaded;

        #endregion

        #region Construction

        /// <summary>
        /// Raised from the SelectedTab getter, not from its setter.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
        /// <summary>
        /// Raised on every CheckRibbonStatus call, even when the selector changes no flag.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        /// <summary>
        /// View Model Default Construction
        /// </summary>
        /// <param name="ribbon">Ribbon status reference</param> 
        /// <param name="equipmentData">Equipment Reference</param>
        /// <param name="engine">SIComEngine Reference</param>
        /// <param name="requests">Commands Reference</param>
        /// <param name="parent">Owner Reference</param>
        public FaultsBusinessAViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, Object parent)
        {
            // The dialog service is resolved before the argument checks, so resolution happens
            // even when the constructor then throws. parent is not checked; it is used only as the
            // owner of dialogs shown through the dispatcher.
            this._DialogService = ServiceLocator.Resolve<IDialogService>();

            if (ribbon == null)
            {
                throw new ArgumentNullException("ribbon");
            }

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

            // The NameArea setter wraps the value in title start and end markers, so the stored
            // text differs from the resource.
            this.NameArea = Resources.WorkspaceNameFaultReports;
            this._RibbonStatus = ribbon;
            this._EquipmentData = equipmentData;
            this._Requests = requests;
            this._SiComEngine = engine;
            this._Parent = parent;
            this.NameArea = Resources.WorkspaceNameFaultReports;
            // This subscription keeps the engine pointing at this instance until Free removes it.
            this._SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Visibility Error Mark
        /// </summary>
        public Visibility VisibilityError
        {
            get
            {
                return this._VisibilityError;
            }
            set
            {
                this._VisibilityError = value;
                this.RaisePropertyChanged("VisibilityError");
            }
        }

        /// <summary>
        /// Visibility Faults Grid
        /// </summary>
        public Visibility VisibilityFaults
        {
            get
            {
                return this._VisibilityFaults;
            }
            set
            {
                this._VisibilityFaults = value;
                this.RaisePropertyChanged("VisibilityFaults");
            }
        }

        /// <summary>
        /// Visibility Events Grid
        /// </summary>
        public Visibility VisibilityEvents
        {
            get
            {
                return this._VisibilityEvents;
            }
            set
            {
                this._VisibilityEvents = value;
                this.RaisePropertyChanged("VisibilityEvents");
            }
        }

        /// <summary>
        /// Visibility ProgressEventMessage
        /// </summary>
        public Visibility VisibilityEventStatus
        {
            get
            {
                return this._VisibilityEventStatus;
            }
            set
            {
                this._VisibilityEventStatus = value;
                this.RaisePropertyChanged("VisibilityEventStatus");
            }
        }

        /// <summary>
        /// Estado del ribbon
        /// </summary>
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
        /// Obtiene o establece el tab seleccionado en el item de la sesion
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Each read of SelectedTab notifies listeners that this workspace is selected,
                // passing the current ribbon status. A binding that re-reads the property
                // therefore raises the event again.
                if (SelectedWorkspace != null)
                {
                    SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }
                return this;
            }
            set
            {
                // The assigned value is ignored. Raising the change makes bindings re-read the
                // getter, which in turn raises SelectedWorkspace.
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Name Area
        /// </summary>
        public String NameArea
        {
            get { return _NameArea; }
            set
            {
                // The getter returns the wrapped text, so assigning NameArea from NameArea would
                // add the markers a second time.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                this.RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// WorkspaceImage
        /// </summary>
        public String WorkspaceImage
        {
            // WPF pack-style path to an image resource in the SICom assembly.
            get { return @"/SICom;component/Images/16x16/FaultReport.png"; }
        }

        /// <summary>
        /// Tool Tip Image
        /// </summary>
        public String ToolTipImage
        {
            get { return Resources.ImageToolTipEvents; }
        }

        /// <summary>
        /// Define si se esta consultando en el SICom para mostrar el Spin 
        /// </summary>
        public Boolean IsSpin
        {
            // True while a request is in flight. It starts true, Node_SelectedItem ignores
            // selections while it is set, and Free stops requests only when it is set.
            get
            {
                return this._IsSpin;
            }
            set
            {
                this._IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Collection of nodes
        /// </summary>
        public ObservableCollection<INode> Nodes
        {
            get
            {
                return _Nodes;
            }
            set
            {
                this._Nodes = value;
                this.RaisePropertyChanged("Nodes");
            }
        }
          
        /// <summary>
        /// Fault Selected
        /// </summary>
        public FaultBusinessAViewModel SelectedFault
        {
            get
            {
                return _SelectedFault;
            }
            set
            {
                this._SelectedFault = value;
                this.RaisePropertyChanged("SelectedFault");
            }
        }

        /// <summary>
        /// Progress Message
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return _ProgressMessage;
            }
            set
            {
                this._ProgressMessage = value;
                this.RaisePropertyChanged("ProgressMessage");
            }
        }

        /// <summary>
        /// Progress Load
        /// </summary>
        public string ProgressLoad
        {
            get
            {
                return _ProgressLoad;
            }
            set
            {
                this._ProgressLoad = value;
                this.RaisePropertyChanged("ProgressLoad");
            }
        }

        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                this._ErrorMessage = value;
                this.RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Total Faults Loaded
        /// </summary>
        public string TotalFaultsLoaded
        {
            get
            {
                return _TotalFaultsLoaded;
            }
            set
            {
                this._TotalFaultsLoaded = value;
                this.RaisePropertyChanged("TotalFaultsLoaded");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Init Data
        /// </summary>
        /// <returns>Operation Supported</returns>
        public Boolean InitData()
        {
            // Becomes true only when _Requests accepts the FaultReportA group.
            Boolean requested = false;

            this.ProgressMessage = Resources.MessageFaultsReadFaults;
            this.ProgressLoad = String.Empty;

            // None matches no case in CheckRibbonStatus, so the flags stay as they are but
            // ChangedRibbonStatus is still raised.
            this.CheckRibbonStatus(StatusSelector.None);

            // The IsDelete and FaultReports flags are read by the Add call, so setting them and
            // calling Add stay inside one lock on the shared requests object.
            lock (_Requests)
            {
                this._Requests.IsDelete = false;
                this._Requests.FaultReports = this._EquipmentData.ProductionEquipmentVersion.FaultReports;
                // Example: 5 fault reports give 10 expected responses.
                this._TotalFaultReportsRequests = this._EquipmentData.ProductionEquipmentVersion.FaultReports * RequestMultiplier;
                this._Requests.Add(DefinitionGroup.FaultReportA);
                // IsAdded is read under the same lock, so it reports on the Add just made.
                requested = this._Requests.IsAdded;
            }

            // The root node is rebuilt before any response arrives; LoadPackageFaultReports later
            // fills it through _Nodes[0].
            this.LoadNode();

            // On rejection only the spinner stops. Unlike RefreshFaults, no not-supported dialog
            // is shown here; the caller gets false.
            if (!requested)
            {
                this.IsSpin = false;
            }

            return requested;
        }

        /// <summary>
        /// Unsubscribe CommandRequestsEvents Events
        /// </summary>
        public void Free()
        {
            // Stop is issued only while a request is marked in flight.
            if (IsSpin)
            {
                lock (_Requests)
                {
                    this._Requests.Stop(DefinitionGroup.FaultReportA);
                }
            }
            this._SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            // After these fields are cleared, any method that uses the engine, requests or
            // equipment data can no longer run, so Free must be the last call.
            this._SiComEngine = null;
            this._Requests = null;
            this._EquipmentData = null;
        }

        #endregion

        #region Reports Operations

        /// <summary>
        /// Delete Faults
        /// </summary>
        public void DeleteFaults()
        {
            Boolean requested = false;

            ConfirmWindowViewModel confirmWindowViewModel = new ConfirmWindowViewModel(Resources.XamlFaultTitle, Resources.ConfirmDeleteFaults);

            // ShowDialog returns a nullable bool; only an explicit true counts as confirmation,
            // and false or null skip the delete.
            Nullable<bool> result = _DialogService.ShowDialog<ConfirmWindow>(this, confirmWindowViewModel);

            if (result == true)
            {
                // The fault buttons are disabled before queuing, so a second delete or refresh
                // cannot start.
                this.CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                lock (_Requests)
                {
                    // IsDelete is raised only for this Add and cleared before the lock is
                    // released. Later Add calls from InitData, RefreshFaults or node selection
                    // therefore do not inherit it.
                    this._Requests.IsDelete = true;
                    this._Requests.Add(DefinitionGroup.FaultReportA);
                    this._Requests.IsDelete = false;
                    requested = this._Requests.IsAdded;
                }

                // When the delete is rejected, this shows the not-supported dialog and re-enables
                // the ribbon according to the events grid.
                this.OperationNotSupported(requested, true, General.IdentifierPackageDeleteFaults);

                // When accepted, the grids are hidden and the tree emptied; the spinner runs until
                // LoadPackageDeleteFaults handles the response.
                if (requested)
                {
                    this.VisibilityFaults = Visibility.Collapsed;
                    this.VisibilityEvents = Visibility.Collapsed;
                    this.VisibilityEventStatus = Visibility.Collapsed;
                    this.LoadNode();
                    this.ProgressMessage = Resources.MessageFaultsDeleteFaults;
                    this.ProgressLoad = String.Empty;
                    this.IsSpin = true;
                }
            }

            // Disposed whatever the answer was.
            confirmWindowViewModel.Dispose();
        }

        /// <summary>
        /// Refresh Faults
        /// </summary>
        public void RefreshFaults()
        {
            Boolean requested = false;

            this.VisibilityFaults = Visibility.Collapsed;

            this.VisibilityEvents = Visibility.Collapsed;

            this.VisibilityEventStatus = Visibility.Collapsed;

            // The tree is rebuilt empty before the new read; LoadPackageFaultReports fills it when
            // all responses are in.
            this.LoadNode();

            this.ProgressLoad = String.Empty;

            this.ProgressMessage = Resources.MessageFaultsReadFaults;

            this.CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

            this.IsSpin = true;

            // Both counters restart at zero, so the completion check in LoadPackageFaultReports
            // counts only this run.
            this._TotalFaultReportsRequests = 0;

            this._FaultReportsRequests = 0;

            // Set through the field, so no SelectedFault change is raised here.
            this._SelectedFault = null;

            // _FaultReports is the cache Node_SelectedItem searches. Emptying it and assigning a
            // fresh collection forces events to be requested again for every fault.
            if (this._FaultReports != null)
            {
                this._FaultReports.Clear();
            }

            this._FaultReports = new ObservableCollection<FaultBusinessAViewModel>();
            
            // Clearing the error flag and text before CheckError hides the error mark for the new
            // run.
            this._IsError = false;
            this.ErrorMessage = String.Empty;

            this.CheckError();

            lock (_Requests)
            {
                this._Requests.IsDelete = false;
                this._Requests.FaultReports = this._EquipmentData.ProductionEquipmentVersion.FaultReports;
                this._TotalFaultReportsRequests = this._EquipmentData.ProductionEquipmentVersion.FaultReports * RequestMultiplier;
                this._Requests.Add(DefinitionGroup.FaultReportA);
                requested = this._Requests.IsAdded;
            }

            // Passing controlVisibility true lets OperationNotSupported re-enable ribbon options
            // after a rejection.
            this.OperationNotSupported(requested, true, General.IdentifierPackageFaultReports);

            // Trace for a rejected refresh: the events grid was collapsed above, so
            // OperationNotSupported enables the partial options. DisableEventsOptions then matches
            // no case in CheckRibbonStatus, which leaves those flags and only raises the event
            // again.
            if (!requested)
            {
                this.IsSpin = false;
                this.CheckRibbonStatus(StatusSelector.DisableEventsOptions);
            }
        }

        /// <summary>
        /// Export Fault Events
        /// </summary>
        public void ExportFaultEvents()
        {
            try
            {
                ISaveFileDialog dialog = ServiceLocator.Resolve<ISaveFileDialog>();

                dialog.CheckFileExists = false;
                dialog.InitialDirectory = Settings.Default.DefaultFaultsFolder;
                dialog.Filter = Resources.FileFilterXml;
                // The suggested name is the equipment identifier, a separator, the selected
                // fault's file name and the XML extension. A fault must be selected; otherwise
                // this line throws and the catch below shows the warning.
                dialog.FileName = this._EquipmentData.Identifier + Resources.FileSeparator + this._SelectedFault.FaultFileName + Resources.ExtensionXml;

                if (this._DialogService.ShowSaveFileDialog(this, dialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // Called before serializing so that _SelectedFault.File holds the events to
                    // write.
                    _SelectedFault.LoadEventsToExport();

                    var serializer = new XmlSerializer(typeof(EventsFileModel));

                    // false overwrites any existing file instead of appending; the output is
                    // UTF-8.
                    StreamWriter textWriter = new StreamWriter(dialog.FileName, false , Encoding.UTF8);

                    serializer.Serialize(textWriter, _SelectedFault.File);

                    // Closing flushes the serialized XML to disk before the success dialog
                    // appears.
                    textWriter.Close();

                    InfoWindowViewModel infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultEventsSaveSuccessfully);

                    _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);

                    infoWindowViewModel.Dispose(); 
                }
            }
            catch
            {
                // Any exception from the dialog, file or serializer ends here; a warning is shown
                // and nothing is rethrown.
                WarningWindowViewModel warningWindowViewModel = new WarningWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultEventsSaveError);

                _DialogService.ShowDialog<WarningWindow>(this, warningWindowViewModel);

                warningWindowViewModel.Dispose(); 
            }
        }

        #endregion

        #region Operational Functions

        /// <summary>
        /// Check Ribbon Status
        /// </summary>
        /// <param name="statusSelector"></param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // Only the three listed selectors change flags; CanDetailFaults is set false in each
            // of them. Any other value, such as None, leaves the flags untouched.
            switch (statusSelector)
            {
                case StatusSelector.DisabledFaultsOptions:
                    this._RibbonStatus.CanDeleteFaults = false;
                    this._RibbonStatus.CanRefreshFaults = false;
                    this._RibbonStatus.CanExportFaults = false;
                    this._RibbonStatus.CanDetailFaults = false;
                    break;
                case StatusSelector.EnablePartialFaultsOptions:
                    this._RibbonStatus.CanDeleteFaults = true;
                    this._RibbonStatus.CanRefreshFaults = true;
                    this._RibbonStatus.CanExportFaults = false;
                    this._RibbonStatus.CanDetailFaults = false;
                    break;
                case StatusSelector.EnableFaultsOptions:
                    this._RibbonStatus.CanDeleteFaults = true;
                    this._RibbonStatus.CanRefreshFaults = true;
                    this._RibbonStatus.CanExportFaults = true;
                    this._RibbonStatus.CanDetailFaults = false;
                    break;
            }

            // Listeners are notified after every call, whether or not a flag changed.
            if (ChangedRibbonStatus != null)
            {
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(this._RibbonStatus));
            }
        }

        /// <summary>
        /// Load Fault Reports
        /// </summary>
        /// <param name="responsePackageName">Package Name</param>
        /// <param name="responseName">Packet Name</param>
        /// <param name="position">Element Order Position</param>
        /// <param name="responses">Responses Reference</param>
        /// <param name="error">Error Operation</param>
        private void LoadFaultReports(String responsePackageName, String responseName, int? position, CommandResponses responses, Boolean error)
        {
            // Package names are matched with string equality in independent checks; a name
            // matching none of them is ignored.
            if (responsePackageName == General.IdentifierPackageFaultReports)
            {
                LoadPackageFaultReports(responseName, position, responses, error);
            }
            if (responsePackageName == General.IdentifierPackageFaultEvents)
            {
                LoadPackageFaultEvents(responseName, position, responses, error);
            }
            if (responsePackageName == General.IdentifierPackageDeleteFaults)
            {
                LoadPackageDeleteFaults(responseName, responses, error);
            }
        }

        /// <summary>
        /// Load Faults Reports
        /// </summary>
        /// <param name="responseName">Packet Name</param>
        /// <param name="position">Element Order Position</param>
        /// <param name="responses">Responses Reference</param>
        /// <param name="error">Error Operation</param>
        private void LoadPackageFaultReports(String responseName, int? position, CommandResponses responses, Boolean error)
        {
            // The response is counted before the error check, so failed responses still advance
            // progress.
            this._FaultReportsRequests++;

            // Both counts are halved to show reports rather than responses. Example: the 3rd of 10
            // responses shows 1 of 5.
            this.ProgressLoad = General.CharStartCounter + (this._FaultReportsRequests / RequestMultiplier).ToString() + General.CharSeparatorCounter + (this._TotalFaultReportsRequests / RequestMultiplier).ToString() + General.CharEndCounter;

            if (error)
            {
                // An even count, the second response of a pair, replaces ErrorMessage with the
                // MessageFaultsErrorWriteIndex text and drops earlier messages. An odd count
                // appends MessageFaultsErrorReadFault after a separator.
                if (this._FaultReportsRequests % RequestMultiplier == 0)
                {
                    this.ErrorMessage = Resources.MessageFaultsErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage = (String.IsNullOrEmpty(this.ErrorMessage) ? String.Empty : this.ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageFaultsErrorReadFault;
                }
                this._IsError = true;
                // On error the count was already advanced, so the pair still counts toward
                // completion and a failed last response still completes the list.
            }

            if (this._TotalFaultReportsRequests == this._FaultReportsRequests)
            {
                // A fresh cache replaces the old one. The root node, which LoadNode puts at index
                // 0 as an EquipmentNodeViewModel, receives only the RequestOscilloReport responses
                // sorted by Position.
                _FaultReports = new ObservableCollection<FaultBusinessAViewModel>();
                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(new ObservableCollection<CommandResponse>(responses.ResponseFaultsA.Where(x => x.Name == General.RequestOscilloReport).OrderBy(x => x.Position)));

                this.Nodes[0].IsExpanded = true;
                this.IsSpin = false;

                // Delete and refresh become available; export waits until a fault's events are
                // loaded.
                this.CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);

                this.VisibilityFaults = Visibility.Visible;
                // Shows the children the node actually loaded against the configured report count.
                // With 4 loaded of 5, the text is built from 4 and 5.
                this.TotalFaultsLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)Nodes[0]).ChildLoaded.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultReports + General.CharEndCounter;
                // The error mark appears if any response in this run was flagged as an error.
                this.CheckError();
            }
        }

        /// <summary>
        /// Load Faults Events
        /// </summary>
        /// <param name="responseName">Packet Name</param>
        /// <param name="position">Element Order Position</param>
        /// <param name="responses">Responses Reference</param>
        /// <param name="error">Error Operation</param>
        private void LoadPackageFaultEvents(String responseName, int? position, CommandResponses responses, Boolean error)
        {
            // This counts every event response, including the two that come before the events
            // themselves.
            this._FaultEventsRequests++;

            // The display subtracts AmountIndex. With FaultEvents 20, responses 1 and 2 show -1
            // and 0, and responses 3 to 22 show 1 to 20.
            this.ProgressLoad = General.CharStartCounter + (this._FaultEventsRequests - AmountIndex).ToString() + General.CharSeparatorCounter + this._EquipmentData.ProductionEquipmentVersion.FaultEvents + General.CharEndCounter;

            // Only the flag is set here; no message is added and the mark is not refreshed until a
            // later CheckError.
            if (error)
            {
                this._IsError = true;
            }

            // Completion comes at FaultEvents plus AmountIndex responses, for example the 22nd
            // response when FaultEvents is 20.
            if ((this._FaultEventsRequests - AmountIndex) == this._EquipmentData.ProductionEquipmentVersion.FaultEvents)
            {
                // IsSpin blocked other selections while loading, so SelectedFault is still the
                // fault created when the request was queued.
                this.SelectedFault.LoadFaultEvents(responses);
                this.IsSpin = false;
                this.CheckRibbonStatus(StatusSelector.EnableFaultsOptions);
                // Raised explicitly because Node_SelectedItem assigned _SelectedFault through the
                // field.
                this.RaisePropertyChanged("SelectedFault");
                // The counter is reset so the next fault's load starts from zero.
                this._FaultEventsRequests = 0;
                this.ProgressLoad = String.Empty;
                this.VisibilityEvents = Visibility.Visible;
            }
        }

        /// <summary>
        /// Load Package Delete Faults
        /// </summary>
        /// <param name="responseName">Packet Name</param>
        /// <param name="responses">Responses Reference</param>
        /// <param name="error">Error Operation</param>
        private void LoadPackageDeleteFaults(String responseName, CommandResponses responses, Boolean error)
        {
            // The tree is emptied in both outcomes; a failed delete leaves it empty until the next
            // refresh.
            this.LoadNode();
            this.IsSpin = false;

            if (error)
            {
                this._IsError = true;
                this.ErrorMessage = Resources.MessageFaultsErrorDeleteFaults;

                // Dispatcher.Invoke runs the delegate on the UI thread and waits for it to return,
                // so the thread raising the progress event is held until the dialog code finishes.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                 new Action(
                    delegate ()
                    {
                        ErrorWindowViewModel errorWindowViewModel = new ErrorWindowViewModel(Resources.XamlFaultTitle, ErrorMessage);

                        // _Parent, the constructor's owner reference, is the dialog owner here
                        // instead of this view model.
                        _DialogService.ShowDialog<ErrorWindow>(_Parent, errorWindowViewModel);

                        errorWindowViewModel.Dispose();
                    }
                ));

                this.CheckError();
                // After a failed delete only delete and refresh are re-enabled.
                this.CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
            }
            else
            {
                // After a successful delete the grids are hidden, the confirmation is shown, and
                // RefreshFaults queues a fresh read. That read runs inside this progress handler
                // and takes the lock on _Requests again.
                this.VisibilityFaults = Visibility.Collapsed;
                this.VisibilityEvents = Visibility.Collapsed;
                this.VisibilityEventStatus = Visibility.Collapsed;

                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new Action(
                        delegate ()
                        {
                            InfoWindowViewModel infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultsDeleteSuccessfully);

                            _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindowViewModel);

                            infoWindowViewModel.Dispose();
                        }
                   ));

                this.RefreshFaults();
            }
        }

        /// <summary>
        /// Operation Not Supported
        /// </summary>
        /// <param name="supported">Condition that is to be evaluated</param>
        /// <param name="controlVisibility">Control Visibility Grid Events</param>
        /// <param name="package">Package Supported</param>
        private void OperationNotSupported(Boolean supported, Boolean controlVisibility, String package)
        {
            // An accepted request needs nothing here; only a rejection shows the dialog and
            // adjusts the ribbon.
            if (!supported)
            {
                this.IsSpin = false;

                // The message is captured in a local before the delegate uses it on the UI thread.
                String message = Resources.MessageOperationNotSupported;

                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new Action(
                        delegate ()
                        {
                            InfoWindowViewModel infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, message);
                            
                            _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindowViewModel);

                            infoWindowViewModel.Dispose();
                        }
                   ));

                // With controlVisibility false, as from node selection, the ribbon is left as the
                // caller set it, which there means all fault options disabled.
                if (controlVisibility)
                {
                    // A visible events grid means a fault's events are loaded, so export is
                    // re-enabled along with delete and refresh.
                    if (this.VisibilityEvents == Visibility.Visible)
                    {
                        this.CheckRibbonStatus(StatusSelector.EnableFaultsOptions);
                        return;
                    }
                    this.CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
                }
                return;
            }
        }
        
        /// <summary>
        /// Load Treeview Elements
        /// </summary>
        private void LoadNode()
        {
            // The old collection is emptied so anything still bound to it sees no nodes; a new
            // instance then replaces it.
            if (_Nodes != null)
            {
                _Nodes.Clear();
            }

            this._Nodes = new ObservableCollection<INode>();

            // A single root node for the FaultReportA group. LoadPackageFaultReports relies on it
            // being at index 0 and of this type.
            EquipmentNodeViewModel unitFaultsNode = new EquipmentNodeViewModel(DefinitionGroup.FaultReportA, _EquipmentData);
            // Selections in this tree reach Node_SelectedItem, which starts the events load.
            unitFaultsNode.SelectedItem += Node_SelectedItem;
            this._Nodes.Add(unitFaultsNode);

            // Raised by hand because the field, not the Nodes setter, was assigned.
            this.RaisePropertyChanged("Nodes");
        }
        
        /// <summary>
        /// Check Error
        /// </summary>
        private void CheckError()
        {
            // The mark follows only _IsError; ErrorMessage has no effect on it.
            if (this._IsError)
            {
                this.VisibilityError = Visibility.Visible;
            }
            else
            {
                this.VisibilityError = Visibility.Collapsed;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Show Fault Event - Node Selected Item
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">View Node Event</param>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            // A selection proceeds only for a fault node with an item, while no request is in
            // flight, and when the item is not marked invalid.
            if (e.NodeTypeSelector == NodeSelector.Fault)
                if (e.Item != null)
                {
                    if (!this.IsSpin)
                    {
                        if (!e.Invalid)
                        {
                            // The item is cast to CommandResponse and its fault is looked up in
                            // the cache. A null result means its events have not been requested
                            // since the last refresh.
                            this._SelectedFault = _FaultReports.Where(x => x.Fault == ((CommandResponse)e.Item).DataFault.Fault).FirstOrDefault();

                            if (this._SelectedFault == null)
                            {
                                Boolean requested = false;

                                this.VisibilityEvents = Visibility.Collapsed;
                                this.VisibilityEventStatus = Visibility.Collapsed;
                                // Events counting starts over for this fault.
                                this._FaultEventsRequests = 0;
                                this.ProgressMessage = Resources.MessageFaultsReadEvents;
                                this.ProgressLoad = String.Empty;
                                // Setting the spinner blocks further selections until
                                // LoadPackageFaultEvents completes.
                                this.IsSpin = true;

                                // The fault is cached before its events arrive, so selecting it
                                // again takes the cached branch below.
                                this._SelectedFault = new FaultBusinessAViewModel(this._EquipmentData, (CommandResponse)e.Item);
                                _FaultReports.Add(this._SelectedFault);

                                this.CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                                lock (_Requests)
                                {
                                    // FaultReport and FaultTotalEvents are set only for this Add
                                    // and nulled before the lock is released, so later report
                                    // reads queued through Add do not carry them.
                                    this._Requests.FaultReport = ((CommandResponse)e.Item).Position;
                                    this._Requests.FaultTotalEvents = this._EquipmentData.ProductionEquipmentVersion.FaultEvents;
                                    // Example: 20 events give 22 expected responses.
                                    this._TotalFaultEventsRequests = _EquipmentData.ProductionEquipmentVersion.FaultEvents + AmountIndex;
                                    this._Requests.Add(DefinitionGroup.FaultReportA);
                                    requested = this._Requests.IsAdded;
                                    this._Requests.FaultTotalEvents = null;
                                    this._Requests.FaultReport = null;
                                }

                                this.OperationNotSupported(requested, false, General.IdentifierPackageFaultEvents);

                                if (requested)
                                {
                                    // The initial progress text shows 0 of FaultEvents, for
                                    // example 0 of 20.
                                    this.ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalFaultEventsRequests - AmountIndex).ToString() + General.CharEndCounter;
                                    this.ProgressMessage = Resources.MessageFaultsReadEvents;
                                }
                            }
                            else
                            {
                                // Cached fault: nothing is requested. The change is raised so the
                                // view rebinds, and the events grid is shown again without
                                // touching the ribbon.
                                this.RaisePropertyChanged("SelectedFault");
                                this.VisibilityEvents = Visibility.Visible;
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Si Com Engine - Progress Change
        /// </summary>
        /// <param name="e">Request Event</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The direct cast throws on any other argument type, so the null check below only
            // screens out a null argument.
            SIComEngineProgressChangedEventArgs args = (SIComEngineProgressChangedEventArgs)e;

            if (args != null)
            {
                DefinitionGroup group = args.Group;

                // Only FaultReportA progress is handled; events for other groups from the same
                // engine are ignored.
                if (group == DefinitionGroup.FaultReportA)
                {
                    this.LoadFaultReports(args.ResponsePackageName, args.ResponseName, args.Position, args.Responses, args.Error);
                }
            }
        }

        #endregion
    }
}
