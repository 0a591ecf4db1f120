/*
 * Shows the demand records read from one piece of equipment in a workspace tab, and drives reading
 * and deleting them through a request queue and an engine passed in by the creator. InitData and
 * RefreshDemands work out how many group requests a full read takes and queue a DemandG read.
 * DeleteDemands queues the same group with the delete flag raised. The engine reports each
 * response through ProgressChanged, routed by package name to the read or delete handler. The read
 * handler counts responses and, on the last expected one, builds the demand view model, rebuilds
 * the node tree and enables the ribbon options. Free must run on closing to stop a pending read
 * and detach from the engine.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModelNode;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace tab for equipment demands. Ribbon capability flags are written into the
    /// RibbonStatus given at construction and announced through ChangedRibbonStatus.
    /// </summary>
    public class DemandsBusinessHViewModel : WorkspaceViewModel
    {
        #region Members

        private const int AmountIndex = 1;
        private readonly IDialogService _DialogService;
        /// <summary>
        /// Same RibbonStatus instance the constructor receives, so flag changes made here are
        /// visible to whoever holds it. The event only tells them to look again.
        /// </summary>
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        /// <summary>
        /// Request queue the constructor receives. Every use is wrapped in lock(_Requests), because
        /// IsDelete and DemandsToRequest are set on it just before Add and must apply to that Add.
        /// </summary>
        private CommandRequests _Requests;
        private bool _IsError;
        /// <summary>
        /// Starts true, so the spinner shows from construction until InitData finds the read could
        /// not be queued or the read completes.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Owner passed to dialogs opened from engine callbacks. The constructor does not check it
        /// for null.
        /// </summary>
        private object _Parent;
        private Visibility _VisibilityError = Visibility.Collapsed;
        private Visibility _VisibilityDemands = Visibility.Collapsed;
        private Visibility _VisibilityDemandStatus = Visibility.Collapsed;
        private ObservableCollection<INode> _Nodes;
        private DemandBusinessHViewModel _SelectedDemand;
        /// <summary>
        /// Number of engine responses a full read produces: the group requests plus one extra.
        /// LoadPackageDemands compares _ReadRequests against it to detect completion.
        /// </summary>
        private int _TotalDemandsRequests;
        private int _TotalDemandsRequestsView;
        /// <summary>
        /// Responses counted for the current read. RefreshDemands resets it to zero, and
        /// LoadPackageDemands increments it once per response.
        /// </summary>
        private int _ReadRequests;
        private string _ProgressMessage;
        private string _ProgressLoad;
        private string _ErrorMessage;

        #endregion Members

        #region Properties

        public Visibility VisibilityError
        {
            get
            {
                return _VisibilityError;
            }
            set
            {
                _VisibilityError = value;
                RaisePropertyChanged("VisibilityError");
            }
        }

        public Visibility VisibilityDemands
        {
            get
            {
                return _VisibilityDemands;
            }
            set
            {
                _VisibilityDemands = value;
                RaisePropertyChanged("VisibilityDemands");
            }
        }

        public Visibility VisibilityDemandStatus
        {
            get
            {
                return _VisibilityDemandStatus;
            }
            set
            {
                _VisibilityDemandStatus = value;
                RaisePropertyChanged("VisibilityDemandStatus");
            }
        }

        public RibbonStatus StatusRibbon
        {
            get
            {
                return _RibbonStatus;
            }
            set
            {
                _RibbonStatus = value;
                RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// The getter has side effects. Each read refreshes three ribbon capabilities from the
        /// equipment data and raises SelectedWorkspace with this tab, then returns this. The setter
        /// ignores the value and only raises change notification.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                CheckRibbonStatusAsync();

                if (SelectedWorkspace != null)
                {
                    SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }

                return this;
            }
            set
            {
                RaisePropertyChanged("SelectedTab");
            }
        }

        public string NameArea
        {
            get
            {
                return _NameArea;
            }
            set
            {
                // The stored value is wrapped in the title start and end resources. The getter
                // returns the wrapped text, so assigning NameArea its own value would wrap it
                // twice.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {

            get
            {
                return "/SICom;component/Images/16x16/Demand.png";
            }
        }

        public string ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipEvents;
            }
        }

        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public ObservableCollection<INode> Nodes
        {
            get
            {
                return _Nodes;
            }
            set
            {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        public DemandBusinessHViewModel SelectedDemand
        {
            get
            {
                return _SelectedDemand;
            }
            set
            {
                _SelectedDemand = value;
                RaisePropertyChanged("SelectedDemand");
            }
        }

        public string ProgressMessage
        {
            get
            {
                return _ProgressMessage;
            }
            set
            {
                _ProgressMessage = value;
                RaisePropertyChanged("ProgressMessage");
            }
        }

        public string ProgressLoad
        {
            get
            {
                return _ProgressLoad;
            }
            set
            {
                _ProgressLoad = value;
                RaisePropertyChanged("ProgressLoad");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }
            set
            {
                _ErrorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        #endregion Properties

        #region Events

        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion Events

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ribbon">Refrence to the RibbonStatus</param>
        /// <param name="equipmentData">Equiment data</param>
        /// <param name="engine">Engine</param>
        /// <param name="requests">Requests list</param>
        /// <param name="parent">Parent window</param>
        public DemandsBusinessHViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            // The dialog service is resolved before the argument checks, so a failed check still
            // leaves a resolve call behind it.
            _DialogService = ServiceLocator.Resolve<IDialogService>();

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

            NameArea = Resources.WorkspaceNameDemands;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            _Parent = parent;
            // This subscription keeps the view model reachable from the engine until Free removes
            // it.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }

        #endregion Construction

        /// <summary>
        /// Init all data of Demands
        /// </summary>
        public bool InitData()
        {
            // Queues a full read of the demands and returns whether the queue accepted it. When it
            // returns false, the spinner is switched off and no responses will arrive.
            bool isAdded = false;
            ProgressMessage = Resources.MessageDemandsReadDemands;
            ProgressLoad = string.Empty;

            // None matches no case in CheckRibbonStatus, so the flags stay as they are, but
            // ChangedRibbonStatus is still raised.
            CheckRibbonStatus(StatusSelector.None);

            #region Engine Task

            lock (_Requests)
            {
                _Requests.IsDelete = false;
                // Keeps the previous total before it is recomputed below.
                _TotalDemandsRequestsView = _TotalDemandsRequests;

                // A null DemandsInGroup counts as 6, and a value of zero would throw
                // DivideByZeroException. Example: 20 demands with group size 6 leaves remainder 2,
                // so 4 requests and 5 expected responses. 18 demands divides evenly, so 3 requests
                // and 4 expected responses.
                if ((_EquipmentData.ProductionEquipmentVersion.Demands % (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6)) == 0)
                {
                    _Requests.DemandsToRequest = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6);
                    _TotalDemandsRequests = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6) + 1;
                }
                else
                {
                    _Requests.DemandsToRequest = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6) + 1;
                    _TotalDemandsRequests = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6) + 1 + 1;
                }

                // IsAdded is read inside the same lock as Add, so it reports on this Add and not
                // on one made from another thread in between.
                _Requests.Add(DefinitionGroup.DemandG);
                isAdded = _Requests.IsAdded;
            }

            #endregion Engine Task

            // Placeholder with no responses loaded, so SelectedDemand and ExportDemands have an
            // object before the read completes.
            _SelectedDemand = new DemandBusinessHViewModel(_EquipmentData);

            LoadNode();

            if (!isAdded)
            {
                IsSpin = false;
            }
            else
            {
                // Shows the counter at zero out of the group requests, which is the total minus
                // the extra response. Example: 5 expected responses gives 0 out of 4.
                ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalDemandsRequests - 1) + General.CharEndCounter;
            }

            return isAdded;
        }

        /// <summary>
        /// Delete all demands
        /// </summary>
        public void DeleteDemands()
        {
            bool isAdded = false;
            // The confirm view model is disposed at the end whatever the answer. When the user
            // declines, isAdded stays false and nothing else changes.
            ConfirmWindowViewModel vm = new ConfirmWindowViewModel(Resources.XamlDemandTitle, Resources.ConfirmDeleteDemands);
            if (_DialogService.ShowDialog<ConfirmWindow>(this, vm) == true)
            {
                // Options are disabled before queueing, so the user cannot start another refresh,
                // delete or export while the delete runs.
                CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);

                #region Engine Task

                lock (_Requests)
                {
                    // The delete flag is raised only around this one Add and lowered again inside
                    // the same lock. Later reads therefore go out as plain reads.
                    _Requests.IsDelete = true;
                    _Requests.Add(DefinitionGroup.DemandG);
                    _Requests.IsDelete = false;
                    isAdded = _Requests.IsAdded;
                }

                #endregion Engine Task

                // This runs only when the confirmation is accepted.
                OperationNotSupported(isAdded, true, General.IdentifierPackageDeleteDemands);
            }

            // Only a queued delete clears the shown demands and starts the spinner. The result
            // arrives later through LoadPackageDeleteDemands.
            if (isAdded)
            {
                VisibilityDemands = Visibility.Collapsed;
                VisibilityDemandStatus = Visibility.Collapsed;
                LoadNode();
                ProgressMessage = Resources.MessageDemandsDelete;
                ProgressLoad = string.Empty;
                IsSpin = true;
            }
            vm.Dispose();
        }

        /// <summary>
        /// Refresh the demands
        /// </summary>
        public void RefreshDemands()
        {
            bool isAdded = false;
            // Clears the shown demands and the tree before the new read, so nothing from the
            // previous read stays visible while it runs.
            VisibilityDemands = Visibility.Collapsed;
            VisibilityDemandStatus = Visibility.Collapsed;
            LoadNode();
            CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
            ProgressLoad = string.Empty;
            ProgressMessage = Resources.MessageDemandsReadDemands;
            IsSpin = true;
            // Restarts the response count, so completion is detected against the newly computed
            // _TotalDemandsRequests.
            _ReadRequests = 0;

            // Replaces the previous demands with an empty view model until the new read completes.
            _SelectedDemand = new DemandBusinessHViewModel(_EquipmentData);

            // Errors from the previous read are forgotten, and CheckError then hides the error
            // area.
            _IsError = false;
            ErrorMessage = string.Empty;
            CheckError();

            (Application.Current as App).NotMvwmHelperServiceDemand.IsEnabled = false;
            (Application.Current as App).NotMvwmHelperServiceDemand.InverseMark -= NotMvwmHelperServiceDemand_InverseMark;

            #region Engine Task

            // Same request count computation as InitData. Example: 20 demands with group size 6
            // gives 4 requests and 5 expected responses.
            lock (_Requests)
            {
                _Requests.IsDelete = false;
                _TotalDemandsRequestsView = _TotalDemandsRequests;

                if ((_EquipmentData.ProductionEquipmentVersion.Demands % (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6)) == 0)
                {
                    _Requests.DemandsToRequest = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6);
                    _TotalDemandsRequests = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6) + 1;
                }
                else
                {
                    _Requests.DemandsToRequest = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6) + 1;
                    _TotalDemandsRequests = _EquipmentData.ProductionEquipmentVersion.Demands / (_EquipmentData.ProductionEquipmentVersion.DemandsInGroup ?? 6) + 1 + 1;
                }

                _Requests.Add(DefinitionGroup.DemandG);
                isAdded = _Requests.IsAdded;
            }

            #endregion Engine Task

            // When the queue refuses the read, this shows the not supported message. Because
            // VisibilityDemands was just collapsed, it leaves the options disabled.
            OperationNotSupported(isAdded, true, General.IdentifierPackageDemands);

            if (!isAdded)
            {
                IsSpin = false;
                // Disables the options again after OperationNotSupported, so a refused read always
                // ends with all three demand options off.
                CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
            }
            else
            {
                ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalDemandsRequests - 1) + General.CharEndCounter;
            }
        }

        /// <summary>
        /// Export the demands of the node selected
        /// </summary>
        public void ExportDemands()
        {
            try
            {
                // CheckFileExists is off so the user can name a new file. The suggested name is
                // the equipment identifier with the XML extension.
                ISaveFileDialog sfd = ServiceLocator.Resolve<ISaveFileDialog>();
                sfd.CheckFileExists = false;
                sfd.Filter = Resources.FileFilterXml;
                sfd.FileName = _EquipmentData.Identifier + Resources.ExtensionXml;

                if (_DialogService.ShowSaveFileDialog(this, sfd) == System.Windows.Forms.DialogResult.OK)
                {
                    // Fills _SelectedDemand.File with the rows to export. It then goes out as a
                    // DemandsFileModelF document in UTF-8, replacing any existing file since
                    // append is false.
                    _SelectedDemand.LoadDemansToExport();
                    XmlSerializer mySerializer = new XmlSerializer(typeof(DemandsFileModelF));
                    StreamWriter streamWriter = new StreamWriter(sfd.FileName, false, Encoding.UTF8);
                    mySerializer.Serialize(streamWriter, _SelectedDemand.File);
                    streamWriter.Close();

                    InfoWindowViewModel vm = new InfoWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsSaveSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(this, vm);
                    vm.Dispose();
                }
            }
            catch
            {
                // Any exception from the dialog, the loading or the writing ends here with a
                // single generic warning. The exception itself is discarded.
                WarningWindowViewModel vm = new WarningWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, vm);
                vm.Dispose();
            }
        }

        /// <summary>
        /// Prepare for closing
        /// </summary>
        public void Free()
        {
            // A spinning workspace means a read or delete is still pending, so the DemandG
            // requests are stopped before the references are dropped.
            if (IsSpin == true)
            {
                lock (_Requests)
                {
                    _Requests.Stop(DefinitionGroup.DemandG);
                }
            }
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            (Application.Current as App).NotMvwmHelperServiceDemand.InverseMark -= NotMvwmHelperServiceDemand_InverseMark;
            // After these assignments InitData, RefreshDemands and DeleteDemands must not be
            // called. Locking a null _Requests throws ArgumentNullException.
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        #region Helpers

        /// <summary>
        /// Check the status of the ribbon
        /// </summary>
        /// <param name="statusSelector">Ribbon definition</param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // DisabledDemandsOptions turns all three options off. EnablePartialDemandsOptions
            // allows refresh and delete but not export. EnableDemandsOptions allows all three. Any
            // other selector leaves them untouched.
            switch (statusSelector)
            {
                case StatusSelector.DisabledDemandsOptions:
                    _RibbonStatus.CanRefreshDemands = false;
                    _RibbonStatus.CanDeleteDemands = false;
                    _RibbonStatus.CanExportDemands = false;
                    break;

                case StatusSelector.EnablePartialDemandsOptions:
                    _RibbonStatus.CanDeleteDemands = true;
                    _RibbonStatus.CanRefreshDemands = true;
                    _RibbonStatus.CanExportDemands = false;
                    break;

                case StatusSelector.EnableDemandsOptions:
                    _RibbonStatus.CanRefreshDemands = true;
                    _RibbonStatus.CanDeleteDemands = true;
                    _RibbonStatus.CanExportDemands = true;
                    break;
            }

            // Raised for every selector, including ones that changed nothing, so listeners re-read
            // the ribbon state.
            if (ChangedRibbonStatus != null)
            {
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Check the status of the ribbon asynchronously
        /// </summary>
        private void CheckRibbonStatusAsync()
        {
            // Skips the update once Free has cleared the equipment data, so reading SelectedTab
            // after closing does not throw.
            if (_EquipmentData != null)
            {
                _RibbonStatus.CanViewSettings = _EquipmentData.HasSettings;
                _RibbonStatus.CanChangeModel = _EquipmentData.HasChangeName;
                _RibbonStatus.CanChangeAccess = _EquipmentData.HasChangeAccess;
            }
        }

        /// <summary>
        /// Load the data by the response name
        /// </summary>
        /// <param name="responsePackageName">Response package name</param>
        /// <param name="position">Position of the record</param>
        /// <param name="responses">Lis of responses</param>
        /// <param name="error">If error or not</param>
        private void LoadDemands(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error)
        {
            // Routes an engine response by package name. Names other than the read and delete
            // packages are ignored.
            if (responsePackageName == General.IdentifierPackageDemands)
            {
                LoadPackageDemands(responseName, position, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageDeleteDemands)
            {
                LoadPackageDeleteDemands(responseName, position, responses, error);
            }
        }

        /// <summary>
        /// Load the data by the response name (demand)
        /// </summary>
        /// <param name="responseName">Response Name</param>
        /// <param name="position">Posistion of the record</param>
        /// <param name="responses">List of responses</param>
        /// <param name="error">If error or not</param>
        private void LoadPackageDemands(string responseName, int? position, CommandResponses responses, bool error)
        {
            // The first response is counted but displayed as zero, and each later one as its count
            // minus one. Example: with 5 expected responses the display goes 0, 1, 2, 3, 4, each
            // shown out of 4.
            _ReadRequests++;
            ProgressLoad = General.CharStartCounter + (_ReadRequests == 1 ? 0 : _ReadRequests - 1) + General.CharSeparatorCounter + (_TotalDemandsRequests - 1) + General.CharEndCounter;

            #region Error

            if (error)
            {
                // A failure on the first response reports the write index message. A failure on a
                // later response reports a read failure with its group number, appended to any
                // earlier errors with the tooltip separator.
                if (_ReadRequests == 1)
                {
                    ErrorMessage = Resources.MessageDemandsErrorWriteIndex;
                }
                else if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    ErrorMessage = ErrorMessage + General.SeparatorToolTipErrors + Resources.MessageDemandsErrorReadDemand + General.CharStartCounter + (_ReadRequests - 1) + General.CharEndCounter;
                }
                else
                {
                    ErrorMessage = Resources.MessageDemandsErrorReadDemand + General.CharStartCounter + (_ReadRequests - 1) + General.CharEndCounter;
                }

                // Errors do not stop counting, so the read still completes and builds from
                // whatever responses arrived.
                _IsError = true;
            }

            #endregion Error

            #region Response
            // Completion is detected only on exact equality, so the final response, and not an
            // earlier one, triggers the build.
            if (_ReadRequests == _TotalDemandsRequests)
            {
                // Builds a fresh demand view model from the collected responses: channels first,
                // then the group rows.
                _SelectedDemand = new DemandBusinessHViewModel(_EquipmentData);
                _SelectedDemand.LoadChannels();
                _SelectedDemand.LoadGroupDataRows(responses);
                // FirstLoad is set here and cleared by the InverseMark handler before each
                // relaunch.
                _SelectedDemand.FirstLoad = true;
                IsSpin = false;
                VisibilityDemands = Visibility.Visible;
                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(_SelectedDemand.Period);
                // Relies on LoadNode having put an EquipmentNodeViewModel at index 0. The cast
                // above would fail otherwise.
                _Nodes[0].IsExpanded = true;
                RaisePropertyChanged("Nodes");
                RaisePropertyChanged("SelectedDemand");

                (Application.Current as App).NotMvwmHelperServiceDemand.IsEnabled = true;
                (Application.Current as App).NotMvwmHelperServiceDemand.InverseMark += NotMvwmHelperServiceDemand_InverseMark;
                (Application.Current as App).NotMvwmHelperServiceDemand.Lauch(_SelectedDemand);
                // All three options are enabled, even when some responses failed. CheckError then
                // shows the error area if any did.
                CheckRibbonStatus(StatusSelector.EnableDemandsOptions);
                CheckError();
            }
            #endregion Response
        }

        /// <summary>
        /// Load the data by the response name (delete demand)
        /// </summary>
        /// <param name="responseName">Response Name</param>
        /// <param name="position">Posistion of the record</param>
        /// <param name="responses">List of responses</param>
        /// <param name="error">If error or not</param>
        private void LoadPackageDeleteDemands(string responseName, int? position, CommandResponses responses, bool error)
        {
            // A delete response rebuilds the tree and stops the spinner, whether it succeeded or
            // not.
            LoadNode();
            IsSpin = false;

            if (error)
            {
                _IsError = true;
                ErrorMessage = Resources.MessageDemandsErrorDeleteDemands;

                // Dialogs are opened through the dispatcher because this handler runs from the
                // engine's progress event. The parent window is the owner.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    ErrorWindowViewModel vm = new ErrorWindowViewModel(Resources.XamlEventTitle, ErrorMessage);
                    this._DialogService.ShowDialog<ErrorWindow>(_Parent, vm);
                    vm.Dispose();
                });

                CheckError();
                // After a failed delete, refresh and delete stay available but export does not,
                // since the demands shown may no longer match the equipment.
                CheckRibbonStatus(StatusSelector.EnablePartialDemandsOptions);
            }
            else
            {
                VisibilityDemands = Visibility.Collapsed;
                VisibilityDemandStatus = Visibility.Collapsed;

                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    InfoWindowViewModel vm = new InfoWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsDeleteSuccessfully);
                    this._DialogService.ShowDialog<InfoWindow>(_Parent, vm);
                    vm.Dispose();
                });

                // A successful delete is followed by a full new read, so the tab shows what is
                // left on the equipment.
                RefreshDemands();
            }
        }

        /// <summary>
        /// OperationNotSupported, if is no supported show message
        /// </summary>
        /// <param name="supported">Is supported or not</param>
        /// <param name="controlVisibility">Control the status visibility</param>
        private void OperationNotSupported(bool supported, bool controlVisibility, string package)
        {
            // Does nothing when the operation was queued. Both callers pass true for
            // controlVisibility.
            if (!supported)
            {
                IsSpin = false;

                string message = Resources.MessageOperationNotSupported;

                //! Notice the use of dispatcher for this because of the thread activity
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    InfoWindowViewModel vm = new InfoWindowViewModel(Resources.XamlDemandTitle, message);
                    this._DialogService.ShowDialog<InfoWindow>(_Parent, vm);
                    vm.Dispose();
                });

                if (controlVisibility)
                {
                    // Options follow what is on screen: all enabled while demands are visible,
                    // otherwise all disabled.
                    if (VisibilityDemands == Visibility.Visible)
                    {
                        CheckRibbonStatus(StatusSelector.EnableDemandsOptions);
                    }
                    else
                    {
                        CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Load the nodes
        /// </summary>
        private void LoadNode()
        {
            if (_Nodes != null)
            {
                // The old collection is emptied before it is replaced, so a view still bound to it
                // shows no stale node.
                _Nodes.Clear();
            }

            _Nodes = new ObservableCollection<INode>();
            // The tree always holds exactly one equipment node for the DemandG group.
            // LoadPackageDemands reads it back as _Nodes[0].
            EquipmentNodeViewModel equipmentNodeViewModel = new EquipmentNodeViewModel(DefinitionGroup.DemandG, _EquipmentData);
            // The handler attached here has an empty body, so selecting a node does nothing in
            // this view model.
            equipmentNodeViewModel.SelectedItem += Node_SelectedItem;
            _Nodes.Add(equipmentNodeViewModel);
            RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Check the visibility of the error information
        /// </summary>
        private void CheckError()
        {
            if (_IsError)
            {
                VisibilityError = Visibility.Visible;
            }
            else
            {
                VisibilityError = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Action to do when select item
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Node event</param>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
        }

        /// <summary>
        /// When the engine progress changes
        /// </summary>
        /// <param name="e">Event args.</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The cast throws if the engine raises this event with another argument type.
            // Responses for groups other than DemandG are ignored.
            SIComEngineProgressChangedEventArgs sice = (SIComEngineProgressChangedEventArgs)e;
            DefinitionGroup requestDefinitionGroup = sice.Group;

            if (requestDefinitionGroup == DefinitionGroup.DemandG)
            {
                LoadDemands(sice.ResponsePackageName, sice.ResponseName, sice.Position, sice.Responses, sice.Error);
            }
        }

        /// <summary>
        /// _SelectedDemand refresh
        /// </summary>
        private void NotMvwmHelperServiceDemand_InverseMark(object sender, EventArgs e)
        {
            // Clears the load flags so the helper service treats the same demand view model as new
            // when it is launched again below.
            _SelectedDemand.FirstLoad = false;
            _SelectedDemand.IsLoaded = false;
            RaisePropertyChanged("SelectedDemand");
            (Application.Current as App).NotMvwmHelperServiceDemand.IsEnabled = true;
            (Application.Current as App).NotMvwmHelperServiceDemand.Lauch(_SelectedDemand);
        }

        #endregion Helpers
    }
}
