/*
 * Requests the demand records of one piece of equipment from the engine, follows their arrival and
 * exposes the result, progress, errors and ribbon state to a bound view. InitData, RefreshDemands
 * and DeleteDemands queue a DemandA request on the shared CommandRequests under a lock. The engine
 * then reports each response through ProgressChanged, which is routed by package name either to
 * read handling or to delete handling. Reading counts responses until the index plus every demand
 * has arrived, then builds the demand view model, updates the equipment node, starts the helper
 * service and enables the ribbon options. Free must be called at the end to detach event handlers
 * and release the engine references.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Serialization;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel {
    /// <summary>
    /// Workspace tab for the demands area; its ribbon flags change only through CheckRibbonStatus,
    /// which also announces them through ChangedRibbonStatus.
    /// </summary>
    public class DemandsBusinessAViewModel : WorkspaceViewModel {
        /// <summary>
        /// Response count that stands for the index request; the demand responses are counted after
        /// it.
        /// </summary>
        private const int AmountIndex = 1;
        private readonly IDialogService _DialogService;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private bool _IsError;
        private object _Parent;
        /// <summary>
        /// Starts true so the busy spinner shows until the first request is sent or refused.
        /// </summary>
        private bool _IsSpin = true;
        private Visibility _VisibilityError = Visibility.Collapsed;
        private Visibility _VisibilityDemands = Visibility.Collapsed;
        private Visibility _VisibilityDemandStatus = Visibility.Collapsed;
        private ObservableCollection<INode> _Nodes;
        private DemandBusinessAViewModel _SelectedDemand;
        /// <summary>
        /// Demands reported by the equipment plus one for the index request; the read is complete
        /// when _ReadRequests reaches it.
        /// </summary>
        private int _TotalDemandsRequests;
        /// <summary>
        /// Responses counted so far for the current read; only RefreshDemands resets it to zero.
        /// </summary>
        private int _ReadRequests;
        private string _ProgressMessage;
        private string _ProgressLoad;
        private string _ErrorMessage;

        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        /// <summary>
        /// The dialog service is resolved before the argument checks; parent may be null and is
        /// only used as the owner of dialogs shown from the progress handlers.
        /// </summary>
        public DemandsBusinessAViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent) {
            _DialogService = ServiceLocator.Resolve<IDialogService>();

            if (ribbon == null)
                throw new ArgumentNullException("ribbon");

            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            if (engine == null)
                throw new ArgumentNullException("engine");

            if (requests == null)
                throw new ArgumentNullException("requests");

            NameArea = Resources.WorkspaceNameDemands;

            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            _Parent = parent;

            // Kept until Free removes it, so progress events from the engine reach this workspace
            // for its whole lifetime.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }

        #region public properties

        public Visibility VisibilityError {
            get { return _VisibilityError; }
            set {
                _VisibilityError = value;
                RaisePropertyChanged("VisibilityError");
            }
        }

        public Visibility VisibilityDemands {
            get { return _VisibilityDemands; }
            set {
                _VisibilityDemands = value;
                RaisePropertyChanged("VisibilityDemands");
            }
        }

        public Visibility VisibilityDemandStatus {
            get { return _VisibilityDemandStatus; }
            set {
                _VisibilityDemandStatus = value;
                RaisePropertyChanged("VisibilityDemandStatus");
            }
        }

        public RibbonStatus StatusRibbon {
            get { return _RibbonStatus; }
            set {
                _RibbonStatus = value;
                RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Reading the property raises SelectedWorkspace with this workspace and its ribbon status,
        /// so a binding read doubles as a selection notice; the setter ignores the value and only
        /// raises change notification.
        /// </summary>
        public WorkspaceViewModel SelectedTab {
            get {
                var tabSelected = SelectedWorkspace;

                if (tabSelected != null)
                    tabSelected(this, new WorkspaceEventArgs(this, _RibbonStatus));

                return this;
            }

            set { RaisePropertyChanged("SelectedTab"); }
        }

        public string NameArea {
            get { return _NameArea; }

            set {
                // The stored name is wrapped in the title start and end texts, so the getter never
                // returns the raw value that was assigned.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage {
            get { return @"/SICom;component/Images/16x16/Demand.png"; }
        }

        public string ToolTipImage {
            get { return Resources.ImageToolTipEvents; }
        }

        public bool IsSpin {
            get { return _IsSpin; }
            set {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public ObservableCollection<INode> Nodes {
            get { return _Nodes; }
            set {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        public DemandBusinessAViewModel SelectedDemand {
            get { return _SelectedDemand; }

            set {
                _SelectedDemand = value;
                RaisePropertyChanged("SelectedDemand");
            }
        }

        public string ProgressMessage {
            get { return _ProgressMessage; }

            set {
                _ProgressMessage = value;
                RaisePropertyChanged("ProgressMessage");
            }
        }

        public string ProgressLoad {
            get { return _ProgressLoad; }
            set {
                _ProgressLoad = value;
                RaisePropertyChanged("ProgressLoad");
            }
        }

        public string ErrorMessage {
            get { return _ErrorMessage; }

            set {
                _ErrorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Queues the first read and returns whether the request was accepted; on refusal the
        /// spinner stops and no counter is shown.
        /// </summary>
        public bool InitData() {
            var sent = false;
            ProgressMessage = Resources.MessageDemandsReadDemands;
            ProgressLoad = string.Empty;
            CheckRibbonStatus(StatusSelector.None);

            // The request object is shared with other workspaces, so the flags and the Add call
            // are set together under its lock.
            lock (_Requests) {
                _Requests.IsDelete = false;
                _Requests.DemandsToRequest = _EquipmentData.ProductionEquipmentVersion.Demands;
                // With 3 demands the total is 4: one index response and three demand responses.
                _TotalDemandsRequests = _EquipmentData.ProductionEquipmentVersion.Demands + 1;
                _Requests.Add(DefinitionGroup.DemandA);
                sent = _Requests.IsAdded;
            }

            // An empty demand model stands in until all responses arrive, so exporting before that
            // has no loaded data.
            _SelectedDemand = new DemandBusinessAViewModel(_EquipmentData);
            LoadNode();

            // The counter starts as 0 over the number of demands, e.g. 0/3 when the equipment
            // reports 3.
            if (!sent)
                IsSpin = false;
            else
                ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter +
                               (_TotalDemandsRequests - 1) + General.CharEndCounter;

            return sent;
        }

        /// <summary>
        /// Asks for confirmation, then queues a delete request; nothing changes if the user
        /// declines.
        /// </summary>
        public void DeleteDemands() {
            var sent = false;

            var viewModel = new ConfirmWindowViewModel(Resources.XamlDemandTitle, Resources.ConfirmDeleteDemands);
            var result = _DialogService.ShowDialog<ConfirmWindow>(this, viewModel);
            if (result == true) {
                // Ribbon options stay off while the delete is pending; OperationNotSupported turns
                // them back on if the request is refused.
                CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);

                lock (_Requests) {
                    // IsDelete is set only for this Add and cleared again inside the lock, so
                    // later reads of the shared object are not taken as deletes.
                    _Requests.IsDelete = true;
                    _Requests.Add(DefinitionGroup.DemandA);
                    _Requests.IsDelete = false;
                    sent = _Requests.IsAdded;
                }

                OperationNotSupported(sent, true, General.IdentifierPackageDeleteDemands);
            }

            // On acceptance the current demands are hidden and the spinner shows until the delete
            // response arrives.
            if (sent) {
                VisibilityDemands = Visibility.Collapsed;
                VisibilityDemandStatus = Visibility.Collapsed;

                LoadNode();
                ProgressMessage = Resources.MessageDemandsDelete;
                ProgressLoad = string.Empty;
                IsSpin = true;
            }

            // The confirmation view model is disposed on every path, accepted or not.
            viewModel.Dispose();
        }

        /// <summary>
        /// Clears all state of the previous read and queues a new one; it is also the final step
        /// after a successful delete.
        /// </summary>
        public void RefreshDemands() {
            var sent = false;

            VisibilityDemands = Visibility.Collapsed;
            VisibilityDemandStatus = Visibility.Collapsed;
            LoadNode();
            CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);

            ProgressLoad = string.Empty;
            ProgressMessage = Resources.MessageDemandsReadDemands;

            IsSpin = true;

            // Counter, demand model and error state are reset here, otherwise the next responses
            // would count on from the previous read.
            _ReadRequests = 0;
            _SelectedDemand = new DemandBusinessAViewModel(_EquipmentData);
            _IsError = false;
            ErrorMessage = string.Empty;
            CheckError();

            ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.IsEnabled = false;
            ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.InverseMark -= NotMvwmHelperServiceDemand_InverseMark;

            lock (_Requests) {
                _Requests.IsDelete = false;
                _Requests.DemandsToRequest = _EquipmentData.ProductionEquipmentVersion.Demands;
                _TotalDemandsRequests = _EquipmentData.ProductionEquipmentVersion.Demands + 1;
                _Requests.Add(DefinitionGroup.DemandA);
                sent = _Requests.IsAdded;
            }

            // When the request is refused this shows the not-supported message and stops the
            // spinner.
            OperationNotSupported(sent, true, General.IdentifierPackageDemands);
            if (!sent) {
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
                return;
            }

            // Counter text for a new read, e.g. 0/5 for five demands.
            ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter +
                           (_TotalDemandsRequests - 1) + General.CharEndCounter;
        }

        /// <summary>
        /// Saves the loaded demands as UTF-8 XML to the chosen file, overwriting it; any failure
        /// while preparing, serializing or writing shows a warning instead.
        /// </summary>
        public void ExportDemands() {
            try {
                var saveFile = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFile.CheckFileExists = false;
                saveFile.Filter = Resources.FileFilterXml;
                saveFile.FileName = _EquipmentData.Identifier + Resources.ExtensionXml;

                var result = _DialogService.ShowSaveFileDialog(this, saveFile);

                if (result == DialogResult.OK) {
                    // Fills the File model from the demand view model before it is serialized.
                    _SelectedDemand.LoadDemansToExport();

                    var xmlDemansSerializer = new XmlSerializer(typeof (DemandsFileModelA));
                    var textWriter = new StreamWriter(saveFile.FileName, false, Encoding.UTF8);

                    xmlDemansSerializer.Serialize(textWriter, _SelectedDemand.File);
                    textWriter.Close();

                    var viewModel = new InfoWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsSaveSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(this, viewModel);
                    viewModel.Dispose();
                }
            }
            catch {
                var viewModel = new WarningWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, viewModel);
                viewModel.Dispose();
            }
        }

        /// <summary>
        /// Stops a request that is still in progress, detaches both handlers and drops the
        /// references; methods using these fields must not be called afterwards.
        /// </summary>
        public void Free() {
            // IsSpin is true only while a request is still pending, so Stop is called only then.
            if (IsSpin)
                lock (_Requests)//Release sicom resources
                    _Requests.Stop(DefinitionGroup.DemandA);

            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.InverseMark -= NotMvwmHelperServiceDemand_InverseMark;

            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sets the three ribbon flags for the chosen selector and always raises
        /// ChangedRibbonStatus; with StatusSelector.None the flags are left as they are and only
        /// the event is raised.
        /// </summary>
        private void CheckRibbonStatus(StatusSelector statusSelector) {
            switch (statusSelector) {
                case StatusSelector.DisabledDemandsOptions:
                    _RibbonStatus.CanRefreshDemands = false;
                    _RibbonStatus.CanDeleteDemands = false;
                    _RibbonStatus.CanExportDemands = false;
                    break;

                // After a failed delete, refresh and delete stay possible but export is off.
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

            var changed = ChangedRibbonStatus;

            if (changed != null)
                changed(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        /// <summary>
        /// Routes a response by package name; names matching neither package are ignored.
        /// </summary>
        private void LoadDemands(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error) {
            if (responsePackageName == General.IdentifierPackageDemands) {
                LoadPackageDemands(responseName, position, responses, error);
            }
            if (responsePackageName == General.IdentifierPackageDeleteDemands) {
                LoadPackageDeleteDemands(responseName, position, responses, error);
            }
        }

        /// <summary>
        /// Handles one read response: updates the counter, collects errors, and on the last
        /// response builds the demand model and enables the view.
        /// </summary>
        private void LoadPackageDemands(string responseName, int? position, CommandResponses responses, bool error) {
            _ReadRequests++;

            // The counter shows demands received so far, e.g. with 3 demands the index response
            // shows 0/3, the next 1/3 and the fourth 3/3.
            ProgressLoad = General.CharStartCounter + (_ReadRequests == AmountIndex ? 0 : (_ReadRequests - 1)) + General.CharSeparatorCounter + (_TotalDemandsRequests - 1) + General.CharEndCounter;
            if (error) {
                // An error on the index response gets its own message; later errors are joined
                // with the separator, each with its demand number (the third response is demand
                // 2).
                if (_ReadRequests == AmountIndex) {
                    ErrorMessage = Resources.MessageDemandsErrorWriteIndex;
                }
                else {
                    if (string.IsNullOrEmpty(ErrorMessage))
                        ErrorMessage = Resources.MessageDemandsErrorReadDemand + General.CharStartCounter + (_ReadRequests - 1) + General.CharEndCounter;
                    else
                        ErrorMessage = ErrorMessage + General.SeparatorToolTipErrors + Resources.MessageDemandsErrorReadDemand + General.CharStartCounter + (_ReadRequests - 1) + General.CharEndCounter;
                }

                _IsError = true;
            }

            // Completion is detected only when the count equals the total exactly, so every
            // response, failed or not, must be counted.
            if (_ReadRequests == _TotalDemandsRequests) {
                // A new model is built from the collected responses, and data is shown even when
                // some responses reported errors.
                _SelectedDemand = new DemandBusinessAViewModel(_EquipmentData);
                _SelectedDemand.LoadChannels();
                _SelectedDemand.LoadDataRows(responses);
                _SelectedDemand.FirstLoad = true;
                IsSpin = false;
                VisibilityDemands = Visibility.Visible;

                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(_SelectedDemand.Period);
                // Index 0 is the single equipment node that LoadNode creates.
                _Nodes[0].IsExpanded = true;

                RaisePropertyChanged("Nodes");
                RaisePropertyChanged("SelectedDemand");

                ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.IsEnabled = true;
                ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.InverseMark += NotMvwmHelperServiceDemand_InverseMark;
                ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.Lauch(_SelectedDemand);

                // Options are enabled first, then the error banner is shown if any response
                // failed.
                CheckRibbonStatus(StatusSelector.EnableDemandsOptions);
                CheckError();
            }
        }

        /// <summary>
        /// Handles the delete response: on error it keeps refresh and delete enabled; on success it
        /// confirms and starts a new read.
        /// </summary>
        private void LoadPackageDeleteDemands(string responseName, int? position, CommandResponses responses, bool error) {
            LoadNode();
            IsSpin = false;

            if (error) {
                _IsError = true;
                ErrorMessage = Resources.MessageDemandsErrorDeleteDemands;
                CheckError();

                CheckRibbonStatus(StatusSelector.EnablePartialDemandsOptions);
                return;
            }

            VisibilityDemands = Visibility.Collapsed;
            VisibilityDemandStatus = Visibility.Collapsed;

            // Dispatcher.Invoke shows the dialog on the UI thread, whichever thread raised the
            // progress event, and waits until it closes.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                var viewModel = new InfoWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsDeleteSuccessfully);
                _DialogService.ShowDialog<InfoWindow>(_Parent, viewModel);
                viewModel.Dispose();
            }));

            // Re-reading after a delete resets counters and errors and requests the demand list
            // again.
            RefreshDemands();
        }

        /// <summary>
        /// Acts only when the request was refused: stops the spinner, tells the user, and, if
        /// asked, resets the ribbon to match whether demands are shown.
        /// </summary>
        private void OperationNotSupported(bool supported, bool controlVisibility, string package) {
            if (!supported) {
                IsSpin = false;
                // The message text is read before entering the dispatcher delegate.
                var message = Resources.MessageOperationNotSupported;
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                    var viewModel = new InfoWindowViewModel(Resources.XamlDemandTitle, message);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, viewModel);
                    viewModel.Dispose();
                }));

                // Visible demands keep all options enabled; otherwise all are disabled.
                if (controlVisibility) {
                    if (VisibilityDemands == Visibility.Visible)
                        CheckRibbonStatus(StatusSelector.EnableDemandsOptions);
                    else
                        CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
                }
            }
        }

        /// <summary>
        /// Replaces the tree with a fresh collection holding one equipment node for DemandA.
        /// </summary>
        private void LoadNode() {
            // The old collection is cleared first so a view still bound to it empties before the
            // new one is announced.
            if (_Nodes != null)
                _Nodes.Clear();

            _Nodes = new ObservableCollection<INode>();

            var equipment = new EquipmentNodeViewModel(DefinitionGroup.DemandA, _EquipmentData);
            equipment.SelectedItem += Node_SelectedItem;

            _Nodes.Add(equipment);

            RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// The error banner follows _IsError, which only RefreshDemands clears.
        /// </summary>
        private void CheckError() {
            if (_IsError)
                VisibilityError = Visibility.Visible;
            else
                VisibilityError = Visibility.Collapsed;
        }

        #endregion

        #region event handles

        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e) {
        }

        /// <summary>
        /// Engine progress arrives as the base event args and is cast to the engine's own type;
        /// only DemandA responses are handled.
        /// </summary>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e) {
            var args = (SIComEngineProgressChangedEventArgs)e;
            var group = args.Group;

            if (group == DefinitionGroup.DemandA) {
                LoadDemands(args.ResponsePackageName, args.ResponseName, args.Position, args.Responses, args.Error);
            }
        }

        /// <summary>
        /// When the helper service raises InverseMark, the demand is marked not loaded and the same
        /// model is launched again in the service.
        /// </summary>
        private void NotMvwmHelperServiceDemand_InverseMark(object sender, EventArgs e) {
            _SelectedDemand.FirstLoad = false;
            _SelectedDemand.IsLoaded = false;
            RaisePropertyChanged("SelectedDemand");
            ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.IsEnabled = true;
            ((App)System.Windows.Application.Current).NotMvwmHelperServiceDemand.Lauch(_SelectedDemand);
        }
        #endregion
    }
}
