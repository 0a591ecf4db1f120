using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace that lists the disturbance recordings of one device and drives their loading,
    /// deletion, refresh and COMTRADE export. All progress arrives through the engine's
    /// ProgressChanged event and is routed by package name in LoadOscillos.
    /// </summary>
    public class OscillosBusinessFViewModel : WorkspaceViewModel
    {
        #region Constants

        /// <summary>
        /// Number of leading responses in a channel or data-row load that are not channels or rows.
        /// Counters subtract it, so 8 channels take 10 responses and the shown progress stays at 0
        /// for the first 2.
        /// </summary>
        private const int AmountIndex = 2;
        /// <summary>
        /// Number of responses each recording produces in the list load. Totals and progress are
        /// divided by it, so 3 recordings mean 6 responses, and after 4 of them the progress shows
        /// 2 of 3.
        /// </summary>
        private const int RequestMultiplier = 2;

        #endregion

        #region Fields

        /// <summary>
        /// Dialog service that display view windows.
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Status of application.
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Identifies if workspace should draw spin activity.
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Name of workspace view model
        /// </summary>
        private string _NameArea;

        /// <summary>
        /// Data of  an IED.
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// SiCom engine.
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// Dto that contains requests.
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Identifies an error on requests.
        /// </summary>
        private bool _IsError;

        /// <summary>
        /// Visibility of Components that is showing oscillos error.
        /// </summary>
        private Visibility _VisibilityError = Visibility.Collapsed;

        /// <summary>
        /// Visibility of oscillo details.
        /// </summary>
        private Visibility _VisibilityOscillo = Visibility.Collapsed;

        /// <summary>
        /// Visibility of oscillos.
        /// </summary>
        private Visibility _VisibilityOscillos = Visibility.Collapsed;

        /// <summary>
        /// Owner of the dialog windows.
        /// </summary>
        private Object _Parent;

        /// <summary>
        /// Graphic structure of data tree.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<INode> _Nodes;

        /// <summary>
        /// List of oscillos.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<OscilloBusinessFViewModel> _Oscillos;

        /// <summary>
        /// Selected oscillo.
        /// </summary>
        private OscilloBusinessFViewModel _SelectedOscillo;

        /// <summary>
        /// Total of oscillos requests.
        /// </summary>
        private int _TotalOscillosRequests;

        /// <summary>
        /// Total of oscillos responses loaded.
        /// </summary>
        private int _OscillosRequests;

        /// <summary>
        /// Total of oscillo features requests.
        /// </summary>
        private int _TotalOscilloFeatures;

        /// <summary>
        /// Counter of features on responses.
        /// </summary>
        private int _OscilloFeaturesRequets;

        /// <summary>
        /// Total of oscillo data rows.
        /// </summary>
        private int _TotalOscilloDataRows;

        /// <summary>
        /// Counter of data rows on responses.
        /// </summary>
        private int _OscilloDataRowsRequets;

        /// <summary>
        /// Message of loading items.
        /// </summary>
        private string _ProgressMessage;

        /// <summary>
        /// Total of loaded request.
        /// </summary>
        private string _ProgressLoad;

        /// <summary>
        /// Errors messages.
        /// </summary>
        private string _ErrorMessage;

        /// <summary>
        /// Counter of oscillos loaded.
        /// </summary>
        private string _TotalOscillosLoaded;

        #endregion

        #region Events

        #region Events Definitions

        /// <summary>
        /// Changed Workspace event handler.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Changed Status event handler.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the OscillosBusinessFViewModel class.
        /// </summary>
        public OscillosBusinessFViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            // The dialog service is resolved before the argument checks, so it is requested even
            // when construction then throws.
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

            // NameArea's setter adds the title prefix and suffix itself. Assigning it twice still
            // stores the wrapped text only once.
            NameArea = Resources.WorkspaceNameOscillos;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            _Parent = parent;

            NameArea = Resources.WorkspaceNameOscillos;
            // This subscription is the only path by which responses reach the workspace. Free
            // removes it, and it must keep doing so, because the engine would otherwise hold on to
            // this instance.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether Components that is showing oscillos error.
        /// </summary>
        /// <value>
        /// <c>VisibilityError</c> is a <see cref="Visibility"/> structure.
        /// </value>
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

        /// <summary>
        /// Gets or sets a value indicating whether Components that is showing oscillo details.
        /// </summary>
        /// <value>
        /// <c>VisibilityOscillo</c> is a <see cref="Visibility"/> structure.
        /// </value>
        public Visibility VisibilityOscillo
        {
            get
            {
                return _VisibilityOscillo;
            }

            set
            {
                _VisibilityOscillo = value;
                RaisePropertyChanged("VisibilityOscillo");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Components that is showing oscillos.
        /// </summary>
        /// <value>
        /// <c>VisibilityOscillos</c> is a <see cref="Visibility"/> structure.
        /// </value>
        public Visibility VisibilityOscillos
        {
            get
            {
                return _VisibilityOscillos;
            }

            set
            {
                _VisibilityOscillos = value;
                RaisePropertyChanged("VisibilityOscillos");
            }
        }

        /// <summary>
        /// Gets or sets the status of application.
        /// </summary>
        /// <value>
        /// <c>StatusRibbon</c> is a <see cref="RibbonStatus"/> structure.
        /// </value>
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
        /// Handles when a tab becomes selected.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Each read of this getter refreshes the ribbon flags and raises
                // SelectedWorkspace. Binding reads therefore have side effects.
                CheckRibbonStatusAsync();
                if (SelectedWorkspace != null)
                {
                    SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }

                return this;
            }

            set
            {
                // The setter ignores the value and only raises the change notification, which
                // makes the binding read the getter again.
                RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Gets or sets the name of the oscillo workspace.
        /// </summary>
        /// <value>
        /// <c>NameArea</c> is a <see cref="String"/> structure.
        /// </value>
        public string NameArea
        {
            get
            {
                return _NameArea;
            }

            set
            {
                // The stored name is always wrapped, so reading NameArea and writing it back wraps
                // it a second time.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Gets a value indicating the image tab.
        /// </summary>
        /// <value>
        /// <c>WorkspaceImage</c> is a <see cref="String"/> structure.
        /// </value>
        public string WorkspaceImage
        {
            get
            {
                return "/SICom;component/Images/16x16/Oscillo.png";
            }
        }

        /// <summary>
        /// Gets a value indicating the image tool tip.
        /// </summary>
        /// <value>
        /// <c>ToolTipImage</c> is a <see cref="String"/> structure.
        /// </value>
        public string ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipOscillos;
            }
        }

        /// <summary>
        /// Gets o sets a value indicating whether spin is shown.
        /// </summary>
        /// <value>
        /// <c>IsSpin</c> is a <see cref="bool"/> structure.
        /// </value>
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

        /// <summary>
        /// Gets or sets Tree Control.
        /// </summary>
        /// <value>
        /// <c>Nodes</c> is a <see cref="System.Collections.ObjectModel.ObservableCollection{INode}"/> structure.
        /// </value>
        public System.Collections.ObjectModel.ObservableCollection<INode> Nodes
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

        /// <summary>
        /// Gets or sets a  OscilloBusinessFViewModel.
        /// </summary>
        /// <value>
        /// <c>SelectedOscillo</c> is a <see cref="OscilloBusinessFViewModel"/> structure.
        /// </value>
        public OscilloBusinessFViewModel SelectedOscillo
        {
            get
            {
                return _SelectedOscillo;
            }

            set
            {
                _SelectedOscillo = value;
                RaisePropertyChanged("SelectedOscillo");
            }
        }

        /// <summary>
        /// Gets or sets message of requests in progress.
        /// </summary>
        /// <value>
        /// <c>ProgressMessage</c> is a <see cref="String"/> structure.
        /// </value>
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

        /// <summary>
        /// Gets or sets value for progress row loaded
        /// </summary>
        /// <value>
        /// <c>progressLoad</c> is a <see cref="String"/> structure.
        /// </value>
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

        /// <summary>
        /// Gets or sets message for errors on requests.
        /// </summary>
        /// <value>
        /// <c>ErrorMessage</c> is a <see cref="String"/> structure.
        /// </value>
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

        /// <summary>
        /// Gets or sets counter of oscillos loaded.
        /// </summary>
        /// <value>
        /// <c>TotalOscillosLoaded</c> is a <see cref="String"/> structure.
        /// </value>
        public string TotalOscillosLoaded
        {
            get
            {
                return _TotalOscillosLoaded;
            }

            set
            {
                _TotalOscillosLoaded = value;
                RaisePropertyChanged("TotalOscillosLoaded");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Read data on equipment.
        /// </summary>
        public bool InitData()
        {
            var supported = false;

            ProgressMessage = Resources.MessageOscillosReadOscillos;
            // None matches no case in CheckRibbonStatus. This call only republishes the current
            // ribbon status.
            CheckRibbonStatus(StatusSelector.None);

            // Request flags are shared state and are set, used by Add and read back under one
            // lock. Otherwise another thread could add with the wrong flags.
            lock (_Requests)
            {
                _Requests.IsDelete = false;
                // A null count makes the engine's first step a query of how many recordings exist.
                // Its answer arrives in LoadPackageNumberOscillos, which adds the real list
                // request.
                _Requests.NumberFaultReports = null;
                _Requests.Add(DefinitionGroup.OscilloF);
                supported = _Requests.IsAdded;
            }

            LoadNode();
            // When the group cannot be added, no response will ever stop the spinner, so it is
            // stopped here.
            if (!supported)
            {
                IsSpin = false;
            }
            
            return supported;
        }

        /// <summary>
        /// Remove data.
        /// </summary>
        public void Free()
        {
            // A stop is sent only while a load is in progress, which IsSpin marks.
            if (IsSpin)
            {
                lock (_Requests)
                {
                    _Requests.Stop(DefinitionGroup.OscilloF);
                }
            }

            // Unsubscribing must come before the engine reference is cleared. After this, every
            // member that uses the engine, requests or equipment data would fail.
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= NotMvwmHelperServiceOscillo_InverseMark;
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        /// <summary>
        /// Delete oscillos.
        /// </summary>
        public void DeleteOscillos()
        {
            var supported = false;

            var window = new ConfirmWindowViewModel(Resources.XamlOscilloTitle, Resources.ConfirmDeleteOscillos);
            if (_DialogService.ShowDialog<ConfirmWindow>(this, window) == true)
            {
                CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                lock (_Requests)
                {
                    // IsDelete is true only for this one Add and is reset inside the lock. Later
                    // adds then do not delete.
                    _Requests.IsDelete = true;
                    _Requests.Add(DefinitionGroup.OscilloF);
                    _Requests.IsDelete = false;
                    supported = _Requests.IsAdded;
                }

                // Passing true lets a refusal also reset the ribbon according to whether details
                // are shown.
                OperationNotSupported(supported, true, General.IdentifierPackageDeleteOscillos);
                if (supported)
                {
                    VisibilityOscillo = Visibility.Collapsed;
                    VisibilityOscillos = Visibility.Collapsed;
                    LoadNode();
                    ProgressMessage = Resources.MessageOscillosDeleteOscillos;
                    ProgressLoad = string.Empty;
                    IsSpin = true;
                }
            }

            // The window is disposed whether the user confirmed or not.
            window.Dispose();
        }

        /// <summary>
        /// Refresh oscillos.
        /// </summary>
        public void RefreshOscillos()
        {
            var supported = false;

            VisibilityOscillo = Visibility.Collapsed;
            VisibilityOscillos = Visibility.Collapsed;
            LoadNode();
            ProgressLoad = string.Empty;
            ProgressMessage = Resources.MessageOscillosReadOscillos;
            CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
            IsSpin = true;
            // Counters and the cache of loaded recordings are reset, so selecting a recording
            // after a refresh requests its channels from the device again.
            _TotalOscillosRequests = 0;
            _OscillosRequests = 0;
            _SelectedOscillo = null;
            _Oscillos?.Clear();
            _Oscillos = new System.Collections.ObjectModel.ObservableCollection<OscilloBusinessFViewModel>();
            _IsError = false;
            ErrorMessage = string.Empty;
            // The error flag is cleared before the request, so errors from an earlier load no
            // longer show.
            CheckError();

            lock (_Requests)
            {
                _Requests.IsDelete = false;
                _Requests.NumberFaultReports = null;
                _Requests.Add(DefinitionGroup.OscilloF);
                supported = _Requests.IsAdded;
            }

            OperationNotSupported(supported, true, General.IdentifierPackageOscillos);
            if (!supported)
            {
                IsSpin = false;
                // Leaves refresh, delete and export disabled when the device does not take the
                // request.
                CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
            }
        }

        /// <summary>
        /// Export oscillos.
        /// </summary>
        public void ExportOscillos()
        {
            try
            {
                var window = ServiceLocator.Resolve<ISaveFileDialog>();
                window.InitialDirectory = Settings.Default.DefaultOscillosFolder;
                window.CheckFileExists = false;
                window.Filter = Resources.FilterFileComtradeHeader;
                // The proposed name is the device identifier, a separator and the recording file
                // name with the header extension.
                window.FileName = _EquipmentData.Identifier + Resources.FileSeparator + _SelectedOscillo.OscilloFileName + Resources.ExtensionHdr;
                if (_DialogService.ShowSaveFileDialog(this, window) == System.Windows.Forms.DialogResult.OK)
                {
                    // The last 4 characters of the chosen name are dropped and replaced per file.
                    // This assumes a 4-character extension such as ".hdr". The three files share
                    // one base name.
                    _SelectedOscillo.GenerateComtradeHdrFile(window.FileName.Substring(0, window.FileName.Length - 4) + Resources.ExtensionHdr);
                    _SelectedOscillo.GenerateComtradeCfgFile(window.FileName.Substring(0, window.FileName.Length - 4) + Resources.ExtensionCfg);
                    _SelectedOscillo.GenerateComtradeDatFile(window.FileName.Substring(0, window.FileName.Length - 4) + Resources.ExtensionDat);

                    var infoWindow = new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscilloSaveSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(this, infoWindow);
                }
            }
            catch (Exception)
            {
                var window = new WarningWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, window);
                window.Dispose();
            }
        }

        /// <summary>
        /// Check status of application's elements graphic.
        /// </summary>
        /// <param name="statusSelector">An <see cref="StatusSelector"/> instance</param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // Selectors with no case here leave the flags unchanged, but the event below is still
            // raised.
            switch (statusSelector)
            {
                case StatusSelector.DisabledOscillosOptions:
                    _RibbonStatus.CanDeleteOscillos = false;
                    _RibbonStatus.CanRefreshOscillos = false;
                    _RibbonStatus.CanExportOscillos = false;
                    break;
                case StatusSelector.EnablePartialOscillosOptions:
                    _RibbonStatus.CanDeleteOscillos = true;
                    _RibbonStatus.CanRefreshOscillos = true;
                    _RibbonStatus.CanExportOscillos = false;
                    break;
                case StatusSelector.EnableOscillosOptions:
                    // Delete is disabled once a recording is shown in full. Only refresh and
                    // export stay available.
                    _RibbonStatus.CanDeleteOscillos = false;
                    _RibbonStatus.CanRefreshOscillos = true;
                    _RibbonStatus.CanExportOscillos = true;
                    break;
            }

            if (ChangedRibbonStatus != null)
            {
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Check status of application's elements graphic.
        /// </summary>
        private void CheckRibbonStatusAsync()
        {
            // Free clears the equipment data, so after Free the flags are left as they were.
            if (_EquipmentData != null)
            {
                _RibbonStatus.CanViewSettings = _EquipmentData.HasSettings;
                _RibbonStatus.CanChangeModel = _EquipmentData.HasChangeName;
                _RibbonStatus.CanChangeAccess = _EquipmentData.HasChangeAccess;
            }
        }

        /// <summary>
        /// Loads oscillos received in responses.
        /// </summary>
        /// <param name="responsePackageName">Respones package name.</param>
        /// <param name="responseName">Response name.</param>
        /// <param name="position">Response position.</param>
        /// <param name="responses">Responses read.</param>
        /// <param name="error">Response has error.</param>
        private void LoadOscillos(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error)
        {
            // Each package name matches at most one branch. Names that match none are ignored.
            if (responsePackageName == General.IdentifierPackageOscillos)
            {
                LoadPackageOscillos(responseName, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageOscilloFeatures)
            {
                LoadPackageOscilloChannel(responseName, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageOscilloDataRows)
            {
                LoadPackageOscilloDataRow(responseName, position, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageDeleteOscillos)
            {
                LoadPackageDeleteOscillos(responseName, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageNumberFaultReports)
            {
                LoadPackageNumberOscillos(responseName, position, responses, error);
            }
        }

        /// <summary>
        /// Loads oscillos package received in responses.
        /// </summary>
        /// <param name="responseName">Response name.</param>
        /// <param name="responses">Responses read.</param>
        /// <param name="error">Response has error.</param>
        private void LoadPackageOscillos(string responseName, CommandResponses responses, bool error)
        {
            // The counter is increased before the error check, so failed responses also count
            // toward progress.
            _OscillosRequests++;
            ProgressLoad = General.CharStartCounter + (_OscillosRequests / RequestMultiplier).ToString() + General.CharSeparatorCounter + (_TotalOscillosRequests / RequestMultiplier).ToString() + General.CharEndCounter;

            if (error)
            {
                // Within each pair, an even count marks the second response and an odd count the
                // first. The message is chosen by that position.
                if (_OscillosRequests % RequestMultiplier == 0)
                {
                    ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    ErrorMessage = Resources.MessageOscillosErrorReadOscillo;
                }

                _IsError = true;
                // No early return: an error on the last response still completes the list.
            }

            // The list is built only when the last expected response has arrived.
            // _TotalOscillosRequests is set in LoadPackageNumberOscillos, before the list request
            // is added.
            if (_TotalOscillosRequests == _OscillosRequests)
            {
                _Oscillos = new System.Collections.ObjectModel.ObservableCollection<OscilloBusinessFViewModel>();

                // The node takes only the recording-report responses, ordered by position,
                // whatever order they arrived in.
                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(new System.Collections.ObjectModel.ObservableCollection<CommandResponse>(from x in responses.ResponseOscilloF where x.Name == General.RequestOscilloReport orderby x.Position select x));

                _Nodes[0].IsExpanded = true;
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                VisibilityOscillos = Visibility.Visible;
                // Shows as loaded/total, where the total is the recording count the device
                // reported.
                TotalOscillosLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)_Nodes[0]).ChildLoaded.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.Oscillos + General.CharEndCounter;

                CheckError();
            }
        }

        /// <summary>
        /// Loads oscillo features package received in responses.
        /// </summary>
        /// <param name="responseName">Response name.</param>
        /// <param name="responses">Responses read.</param>
        /// <param name="error">Response has error.</param>
        private void LoadPackageOscilloChannel(string responseName, CommandResponses responses, bool error)
        {
            // Counts every response of the channel load, including the AmountIndex leading ones.
            _OscilloFeaturesRequets++;
            ProgressLoad = General.CharStartCounter + (_OscilloFeaturesRequets <= AmountIndex ? 0 : _OscilloFeaturesRequets - AmountIndex).ToString() + General.CharSeparatorCounter + _SelectedOscillo.TotalChannels + General.CharEndCounter;

            if (error)
            {
                // The leading responses get the write-index message. Later ones are appended as
                // per-channel errors and counted on the recording.
                if (_OscilloFeaturesRequets <= AmountIndex)
                {
                    ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadChannel + General.CharStartCounter + (_OscilloFeaturesRequets - AmountIndex) + General.CharEndCounter;
                    _SelectedOscillo.ErrorCountChannels++;
                }

                _IsError = true;
            }

            // Completion when channel responses equal the channel count. With 8 channels, that
            // happens at the 10th response.
            if (_OscilloFeaturesRequets - AmountIndex == _SelectedOscillo.TotalChannels)
            {
                // The load is treated as failed only when every channel failed. Partial failures
                // go on to the data rows.
                if (_SelectedOscillo.ErrorCountChannels == (_OscilloFeaturesRequets - AmountIndex))
                {
                    _SelectedOscillo.IsError = true;
                    ProgressLoad = string.Empty;
                    IsSpin = false;
                    // The counter is reset on both branches, so the next selection starts from
                    // zero.
                    _OscilloFeaturesRequets = 0;
                    CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                }
                else
                {
                    bool supported = false;

                    _SelectedOscillo.LoadChannels(responses);
                    ProgressLoad = string.Empty;
                    ProgressMessage = Resources.MessageOscillosReadDataRows;
                    _OscilloFeaturesRequets = 0;

                    lock (_Requests)
                    {
                        // The recording position and row count are set only for this Add and
                        // cleared inside the same lock. Later adds then do not repeat the row
                        // request.
                        _Requests.Oscillo = _SelectedOscillo.Position;
                        _Requests.OscilloTotalDataRows = _SelectedOscillo.TotalDataRows;
                        // Expected responses are the rows plus the leading AmountIndex. With 500
                        // rows, that is 502.
                        _TotalOscilloDataRows = _SelectedOscillo.TotalDataRows + AmountIndex;
                        _Requests.Add(DefinitionGroup.OscilloF);
                        supported = _Requests.IsAdded;
                        _Requests.OscilloTotalDataRows = null;
                        _Requests.Oscillo = null;
                    }

                    // Passing false keeps the ribbon and visibility as they are when the request
                    // is refused.
                    OperationNotSupported(supported, false, General.IdentifierPackageOscilloDataRows);
                    if (supported)
                    {
                        ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalOscilloDataRows - AmountIndex) + General.CharEndCounter;
                        ProgressMessage = Resources.MessageOscillosReadDataRows;
                    }
                }
            }
        }

        /// <summary>
        /// Loads oscillo datarows package received in responses.
        /// </summary>
        /// <param name="responseName">Response name.</param>
        /// <param name="responses">Responses read.</param>
        /// <param name="position">Response position.</param>
        /// <param name="error">Response has error.</param>
        private void LoadPackageOscilloDataRow(string responseName, int? position, CommandResponses responses, bool error)
        {
            _OscilloDataRowsRequets++;
            ProgressLoad = General.CharStartCounter + (_OscilloDataRowsRequets <= AmountIndex ? 0 : _OscilloDataRowsRequets - AmountIndex).ToString() + General.CharSeparatorCounter + _SelectedOscillo.TotalDataRows + General.CharEndCounter;

            if (error)
            {
                // The leading responses get the write-index message. Later ones are appended as
                // per-row errors and counted on the recording.
                if (_OscilloDataRowsRequets <= AmountIndex)
                {
                    ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + (_OscilloDataRowsRequets - AmountIndex) + General.CharEndCounter;
                    _SelectedOscillo.ErrorCountDataRows++;
                }

                _IsError = true;
            }

            // Completion when row responses equal the row count. With 500 rows, that happens at
            // the 502nd response.
            if (_OscilloDataRowsRequets - AmountIndex == _SelectedOscillo.TotalDataRows)
            {
                // Only when every row failed is the recording marked as failed. Otherwise the rows
                // that arrived are loaded.
                if (_SelectedOscillo.ErrorCountDataRows == (_OscilloDataRowsRequets - AmountIndex))
                {
                    ErrorMessage = Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + _SelectedOscillo.ErrorCountDataRows + General.CharEndCounter;
                    _SelectedOscillo.IsError = true;
                    ProgressLoad = string.Empty;
                    IsSpin = false;
                    _OscilloDataRowsRequets = 0;
                    CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                }
                else
                {
                    _SelectedOscillo.IsError = false;
                    _SelectedOscillo.LoadDataRows(responses);
                    // FirstLoad true marks the first drawing after a fresh load. Reopening a
                    // cached recording sets it to false.
                    _SelectedOscillo.FirstLoad = true;
                    _SelectedOscillo.IsLoaded = false;
                    ProgressLoad = string.Empty;
                    IsSpin = false;
                    _OscilloDataRowsRequets = 0;
                    CheckRibbonStatus(StatusSelector.EnableOscillosOptions);
                    // Raised before the chart service is launched, so the view holds the loaded
                    // recording when drawing starts.
                    RaisePropertyChanged("SelectedOscillo");
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= NotMvwmHelperServiceOscillo_InverseMark;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark += NotMvwmHelperServiceOscillo_InverseMark;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
                    VisibilityOscillo = Visibility.Visible;
                }

                CheckError();
            }
        }

        /// <summary>
        /// Loads data received in responses, for package of delete oscillos.
        /// </summary>
        /// <param name="responseName">Response name.</param>
        /// <param name="responses">Responses read.</param>
        /// <param name="error">Response has error.</param>
        private void LoadPackageDeleteOscillos(string responseName, CommandResponses responses, bool error)
        {
            // The tree is rebuilt before the result is known, on both success and error.
            LoadNode();
            IsSpin = false;

            if (error)
            {
                var errorResponse = from x in responses.ResponseFaultsF where x.Name == General.RequestDeleteOscillos select x;
                // Taken from the first matching response. This requires at least one delete
                // response to be present.
                var errorMessage = errorResponse.FirstOrDefault().MessageError;
                _IsError = true;
                ErrorMessage = Resources.MessageFaultsErrorDeleteFaults;
                CheckError();

                // On error, the ribbon is left in a fault-related state rather than one of the
                // recording selectors.
                CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
            }
            else
            {
                VisibilityOscillo = Visibility.Collapsed;

                // Invoke runs the dialog on the UI dispatcher and waits until it closes. Only then
                // does the refresh start.
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var window = new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosDeleteSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, window);
                    window.Dispose();
                }));

                RefreshOscillos();
            }
        }

        /// <summary>
        /// Loads data received in responses, for package of number oscillos.
        /// </summary>
        /// <param name="responseName">Response name.</param>
        /// <param name="position">Response position.</param>
        /// <param name="responses">Responses read.</param>
        /// <param name="error">Response has error.</param>
        private void LoadPackageNumberOscillos(string responseName, int? position, CommandResponses responses, bool error)
        {
            if (error)
            {
                ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageFaultsErrorReadFault;
                _IsError = true;
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                CheckError();
                return;
            }

            // Responses are read in position order, so when several are valid the last one sets
            // the count.
            IOrderedEnumerable<CommandResponse> result = from x in responses.ResponseNumberFaultsF where x.Name == General.RequestNumberDFR orderby x.Position select x;
            foreach (CommandResponse rs in result)
            {
                if (rs.DataNumberFaultF.IsCorrect)
                {
                    // Only responses marked correct update the stored recording count. Otherwise
                    // the previous count is kept.
                    _EquipmentData.ProductionEquipmentVersion.Oscillos = (int)rs.DataNumberFaultF.TotalDFR;
                }
            }

            bool supported = false;
            lock (_Requests)
            {
                _Requests.IsDelete = false;
                _Requests.NumberFaultReports = _EquipmentData.ProductionEquipmentVersion.Oscillos;
                _Requests.Oscillos = _EquipmentData.ProductionEquipmentVersion.Oscillos;
                // The expected response total is set before Add so that LoadPackageOscillos can
                // detect completion. For example, 4 recordings give 8.
                _TotalOscillosRequests = _EquipmentData.ProductionEquipmentVersion.Oscillos * RequestMultiplier;
                _Requests.Add(DefinitionGroup.OscilloF);
                supported = _Requests.IsAdded;
            }

            OperationNotSupported(supported, true, General.IdentifierPackageOscillos);
            CheckError();
        }

        /// <summary>
        /// Process the status of the operation.
        /// </summary>
        /// <param name="supported">Indicates if the operatuion is supported.</param>
        /// <param name="controlVisibility">Indicates if visibility of the interface should be changed.</param>
        /// <param name="package">Package of the current request.</param>
        private void OperationNotSupported(bool supported, bool controlVisibility, string package)
        {
            // Does nothing when the operation was added. On refusal, it stops the spinner and
            // informs the user on the UI dispatcher.
            if (!supported)
            {
                IsSpin = false;
                string message = Resources.MessageOperationNotSupported; 
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var window = new InfoWindowViewModel(Resources.XamlOscilloTitle, message);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, window);
                    window.Dispose();
                }));

                // The ribbon reset depends on whether a recording's details are visible at the
                // time of the refusal.
                if (controlVisibility)
                {
                    if (VisibilityOscillo == Visibility.Visible)
                    {
                        CheckRibbonStatus(StatusSelector.EnableEventsOptions);
                    }
                    else
                    {
                        CheckRibbonStatus(StatusSelector.DisableEventsOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the root node of the data tree.
        /// </summary>
        private void LoadNode()
        {
            // The old collection is cleared before being replaced, so views still bound to it
            // empty out.
            if (_Nodes != null)
            {
                _Nodes.Clear();
            }

            // The tree always has exactly one root, the equipment node. Index 0 elsewhere depends
            // on that.
            _Nodes = new System.Collections.ObjectModel.ObservableCollection<INode>();

            var node = new EquipmentNodeViewModel(DefinitionGroup.OscilloF, _EquipmentData);
            // Each rebuild subscribes the handler on a new node. Old nodes are dropped together
            // with the cleared collection.
            node.SelectedItem += Node_SelectedItem;
            _Nodes.Add(node);
            RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Check error messages.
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
        /// Node selected item event.
        /// </summary>
        /// <param name="sender">Current instance.</param>
        /// <param name="e">Selector node Event args.</param>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            // Selections are ignored while a load is in progress, for non-recording nodes, and for
            // nodes marked invalid. Only one load runs at a time.
            if (e.NodeTypeSelector == NodeSelector.Oscillo && e.Item != null && IsSpin == false && e.Invalid == false)
            {
                ProgressMessage = Resources.MessageOscillosReadChannels;
                ProgressLoad = string.Empty;

                // Recordings already loaded are kept in _Oscillos and matched by fault number, so
                // reselecting one sends no device request.
                _SelectedOscillo = _Oscillos.Where(x => x.Oscillo == ((CommandResponse)e.Item).DataOscilloReport.Fault).FirstOrDefault();
                if (_SelectedOscillo == null)
                {
                    _IsError = false;
                    CheckError();
                    bool supported = false;

                    VisibilityOscillo = Visibility.Collapsed;
                    IsSpin = true;

                    _SelectedOscillo = new OscilloBusinessFViewModel(_EquipmentData, (CommandResponse)e.Item);
                    // The recording is cached before its request is known to succeed, so a refused
                    // or failed load stays cached.
                    _Oscillos.Add(_SelectedOscillo);

                    CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);

                    lock (_Requests)
                    {
                        _Requests.Oscillo = ((CommandResponse)e.Item).Position;
                        _Requests.OscilloTotalFeatures = _SelectedOscillo.TotalChannels;
                        // Expected responses are the channels plus the leading AmountIndex. With 8
                        // channels, that is 10.
                        _TotalOscilloFeatures = _SelectedOscillo.TotalChannels + AmountIndex;
                        _Requests.Add(DefinitionGroup.OscilloF);
                        supported = _Requests.IsAdded;
                        _Requests.OscilloTotalFeatures = null;
                        _Requests.Oscillo = null;
                    }

                    OperationNotSupported(supported, false, General.IdentifierPackageOscilloFeatures);
                    if (supported)
                    {
                        ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalOscilloFeatures - AmountIndex) + General.CharEndCounter;
                        ProgressMessage = Resources.MessageOscillosReadChannels;
                    }
                }
                else
                {
                    // A cached recording that failed earlier is not shown and is not requested
                    // again until a refresh clears the cache.
                    if (!_SelectedOscillo.IsError)
                    {
                        _IsError = false;
                        CheckError();
                        // FirstLoad false marks a redraw of already loaded data.
                        _SelectedOscillo.FirstLoad = false;
                        _SelectedOscillo.IsLoaded = false;
                        RaisePropertyChanged("SelectedOscillo");
                        ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
                        ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
                        VisibilityOscillo = Visibility.Visible;
                        CheckRibbonStatus(StatusSelector.EnableOscillosOptions);
                    }
                    else
                    {
                        RaisePropertyChanged("SelectedOscillo");
                        VisibilityOscillo = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Handles progress event from SiComEngine.
        /// </summary>
        /// <param name="e">Progress event object.</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            var responses = (SIComEngineProgressChangedEventArgs)e;

            // Both groups go to the same router. The recording-count answer arrives under the
            // Faults group, and other groups are ignored.
            switch (responses.Group)
            {
                case DefinitionGroup.OscilloF:
                    LoadOscillos(responses.ResponsePackageName, responses.ResponseName, responses.Position, responses.Responses, responses.Error);
                    break;
                case DefinitionGroup.NumberFaultReportF:
                    LoadOscillos(responses.ResponsePackageName, responses.ResponseName, responses.Position, responses.Responses, responses.Error);
                    break;
            }
        }

        /// <summary>
        /// Inverse mark event.
        /// </summary>
        /// <param name="sender">Current instance.</param>
        /// <param name="e">Empty event args.</param>
        private void NotMvwmHelperServiceOscillo_InverseMark(object sender, EventArgs e)
        {
            // Redraws the current recording with the same settings as reopening a cached one. The
            // service raises this event after it has been launched from a completed data-row load.
            _SelectedOscillo.FirstLoad = false;
            _SelectedOscillo.IsLoaded = false;
            RaisePropertyChanged("SelectedOscillo");
            ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
            ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
        }

        #endregion
    }
}
