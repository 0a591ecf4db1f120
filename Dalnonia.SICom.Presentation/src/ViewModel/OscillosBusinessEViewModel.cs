/*
 * Reads oscillography records from a piece of equipment, shows them as a node tree in a workspace
 * tab, and exports the selected record as COMTRADE header, configuration and data files. Loading
 * runs in three stages: the list, then the channels of one selected oscillo, then its data rows.
 * Each stage sets parameters on the locked CommandRequests object and calls Add. The engine's
 * progress event then sends each response, by package name, to a handler that counts responses
 * until an expected total is reached. IsSpin marks a running stage and blocks node selection,
 * ribbon flags change through CheckRibbonStatus, and Free must be called to detach from the engine
 * and the display helper.
 */
namespace Dalnonia.SICom.Presentation.ViewModel
{
    #region Using Directives
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Dalnonia.SICom.App.Engine;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Infrastructure.Resources;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Properties;
    using Dalnonia.SICom.Presentation.View;
    using Dalnonia.SICom.Presentation.ViewModelNode;
    #endregion

    /// <summary>
    /// Represents a view model for oscillos
    /// </summary>
    public class OscillosBusinessEViewModel : WorkspaceViewModel
    {
        #region Constants

        /// <summary>
        /// Read amount data rows
        /// </summary>
        private const int AmountIndex = 2;

        /// <summary>
        /// Request multiplier for oscillos
        /// </summary>
        private const int RequestMultiplier = 2;

        #endregion

        #region Private Fields

        /// <summary>
        /// Window dialog
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Ribbon status
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Spin indicate initial or process operations
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Name area
        /// </summary>
        private string _NameArea;

        /// <summary>
        /// Error indicator
        /// </summary>
        private bool _IsError;

        /// <summary>
        /// Equipment information
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Communication engine
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// Requests configuration
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Form parent
        /// </summary>
        private object _Parent;

        /// <summary>
        /// Field error visibility
        /// </summary>
        private Visibility _VisibilityError = Visibility.Collapsed;

        /// <summary>
        /// Field visibility data oscillo
        /// </summary>
        private Visibility _VisibilityOscillo = Visibility.Collapsed;

        /// <summary>
        /// Field visibility data oscillos
        /// </summary>
        private Visibility _VisibilityOscillos = Visibility.Collapsed;

        #region Nodes
        
        /// <summary>
        /// Nodes
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// Collection oscillos
        /// </summary>
        private ObservableCollection<OscilloBusinessEViewModel> _Oscillos;

        /// <summary>
        /// Selected oscillo
        /// </summary>
        private OscilloBusinessEViewModel _SelectedOscillo;

        /// <summary>
        /// Total Requests counter oscillos
        /// </summary>
        private int _TotalOscillosRequests;

        /// <summary>
        /// Requests counter oscillos
        /// </summary>
        private int _OscillosRequests;

        /// <summary>
        /// Total Requests counter for oscillo channels
        /// </summary>
        private int _TotalOscilloFeatures;

        /// <summary>
        /// Requests counter for oscillo channels
        /// </summary>
        private int _OscilloFeaturesRequets;

        /// <summary>
        /// Total Requests counter for oscillo data rows
        /// </summary>
        private int _TotalOscilloDataRows;

        /// <summary>
        /// Requests counter for oscillo data rows
        /// </summary>
        private int _OscilloDataRowsRequets;

        #endregion

        #region Progress variables

        /// <summary>
        /// Field describes the operations in progress
        /// </summary>
        private string _ProgressMessage;

        /// <summary>
        /// Field describes loaded oscillo data index requests
        /// </summary>
        private string _ProgressLoad;

        /// <summary>
        /// Field describes the error messages faults
        /// </summary>
        private string _ErrorMessage;

        /// <summary>
        /// Field quantity of oscillos loads
        /// </summary>
        private string _TotalOscillosLoaded;

        #endregion

        #endregion

        #region Public Events

        /// <summary>
        /// Events for changing Ribbon buttons statuses
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Event of changed ribbon
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Constructors

        /// <summary>
        /// Oscillos view model constructor
        /// </summary>
        /// <param name="ribbon"> Ribbon status </param>
        /// <param name="equipmentData"> Equipment information </param>
        /// <param name="engine"> Engine communication </param>
        /// <param name="requests"> Requests configuration </param>
        /// <param name="parent"> Form parent </param>
        public OscillosBusinessEViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            // The dialog service is resolved before the argument checks, so it is obtained even
            // when a null argument makes the constructor throw. The parent is not checked; it is
            // used only as the owner of dialogs shown from engine callbacks.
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

            // The NameArea setter wraps the value in the title start and end resources, so the
            // property holds the decorated title, not the raw resource text.
            NameArea = Resources.WorkspaceNameOscillos;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            _Parent = parent;
            NameArea = Resources.WorkspaceNameOscillos;

            // Through this handler the engine holds a reference to this view model. Free removes
            // it, so Free has to run before the tab is dropped, or progress events keep reaching
            // this instance.
            _SiComEngine.ProgressChanged += this.SiComEngine_ProgressChanged;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets VisibilityError
        /// </summary>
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
        /// Gets or sets VisibilityOscillo
        /// </summary>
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
        /// Gets or sets VisibilityOscillos
        /// </summary>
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
        /// Gets or sets status the ribbon controls
        /// </summary>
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
        /// Gets this view model
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Every read of SelectedTab raises SelectedWorkspace with this view model and the
                // current ribbon status, so each binding read pushes the ribbon state to
                // listeners.
                if (SelectedWorkspace != null)
                {
                    SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }

                return this;
            }
            // The assigned value is ignored. The setter only raises change notification, which
            // makes the binding read the getter again and fire SelectedWorkspace.
            set
            {
                RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Gets or sets name of the area
        /// </summary>
        public string NameArea
        {
            get
            {
                return _NameArea;
            }

            // Assigning the current NameArea back wraps it a second time, because the getter
            // returns the already decorated text.
            set
            {
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Gets the area image
        /// </summary>
        public string WorkspaceImage
        {
            get
            {
                return "/SICom;component/Images/16x16/Oscillo.png";
            }
        }

        /// <summary>
        /// Gets the image of tooltip area
        /// </summary>
        public string ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipOscillos;
            }
        }

        /// <summary>
        /// A value indicating whether to realize or results operations this area
        /// </summary>
        public bool IsSpin
        {
            // IsSpin starts true, so the tab shows as busy until the first list read completes or
            // InitData finds the request not accepted. While it is true, Node_SelectedItem ignores
            // selections, and Free stops the group on the request queue.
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
        /// Gets or sets node oscillo
        /// </summary>
        public ObservableCollection<INode> Nodes
        {
            get
            {
                return _Nodes;
            }

            // LoadNode does not use this setter; it writes the field directly and raises the same
            // notification itself.
            set
            {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Gets or sets selected oscillo
        /// </summary>
        public OscilloBusinessEViewModel SelectedOscillo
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
        /// Gets or sets message operation progress
        /// </summary>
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
        /// Gets or sets counter change operation progress
        /// </summary>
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
        /// Gets or sets errors messages progress
        /// </summary>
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
        /// Gets or sets quantity oscillos loaded
        /// </summary>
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

        #region Public Methods

        /// <summary>
        /// Load oscillos nodes
        /// </summary>
        /// <returns>It is satisfactory operation in the equipment</returns>
        public bool InitData()
        {
            bool areSupported = false;

            ProgressMessage = Resources.MessageOscillosReadOscillos;

            // StatusSelector.None is not one of the cases that CheckRibbonStatus handles, so the
            // ribbon flags stay unchanged and only ChangedRibbonStatus is raised.
            this.CheckRibbonStatus(StatusSelector.None);

            // Every write to _Requests in this class happens under a lock on that object, so
            // setting parameters and calling Add form one step for any code that locks the same
            // object.
            lock (_Requests)
            {
                // IsDelete is cleared so that this Add queues a read of the list and not a delete.
                _Requests.IsDelete = false;
                _Requests.Oscillos = _EquipmentData.ProductionEquipmentVersion.Oscillos;
                // Two responses are counted per oscillo. For example, equipment reporting 5
                // oscillos gives a total of 10, and LoadPackageOscillos completes on the tenth
                // response.
                _TotalOscillosRequests = _EquipmentData.ProductionEquipmentVersion.Oscillos * RequestMultiplier;
                _Requests.Add(DefinitionGroup.OscilloE);
                // IsAdded reports whether Add accepted the group. When it is false, no responses
                // will arrive for this stage.
                areSupported = _Requests.IsAdded;
            }

            // The tree is rebuilt even when the request was not accepted, so the tab still has its
            // root node.
            this.LoadNode();

            // No response will clear the spinner, so it is cleared here. Unlike RefreshOscillos,
            // no not-supported dialog is shown; the caller reacts to the returned value.
            if (!areSupported)
            {
                IsSpin = false;
            }

            return areSupported;
        }

        /// <summary>
        /// Free resources loaded
        /// </summary>
        public void Free()
        {
            // A stage is still running only while IsSpin is true, so the group is stopped on the
            // request queue only then.
            if (IsSpin)
            {
                lock (_Requests)
                {
                    _Requests.Stop(DefinitionGroup.OscilloE);
                }
            }

            // Both handlers are removed so that neither the engine nor the display helper calls
            // this instance again. Removing InverseMark also works when it was never added,
            // because removing an unknown delegate does nothing.
            _SiComEngine.ProgressChanged -= this.SiComEngine_ProgressChanged;
            ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= this.NotMvwmHelperServiceOscillo_InverseMark;
            // No other method may run after these fields are cleared, since they all dereference
            // them.
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }
        
        /// <summary>
        /// Deletes oscillos in equipment
        /// </summary>
        public void DeleteOscillos()
        {
            bool areSupported = false;

            ConfirmWindowViewModel dialogViewModel =
            new ConfirmWindowViewModel(Resources.XamlOscilloTitle, Resources.ConfirmDeleteOscillos);
            // ShowDialog returns a nullable result. Only an explicit true counts as confirmation,
            // so false or null leaves the equipment untouched.
            bool? result = _DialogService.ShowDialog<ConfirmWindow>(this, dialogViewModel);

            if (result == true)
            {
                // DisabledFaultsOptions falls outside the switch in CheckRibbonStatus, so the
                // flags keep their values and only the ribbon event is raised.
                this.CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                lock (_Requests)
                {
                    // IsDelete stays true only for this one Add. The queued request is therefore a
                    // delete, while later Add calls, such as the reread after a successful delete,
                    // queue reads again.
                    _Requests.IsDelete = true;
                    _Requests.Add(DefinitionGroup.OscilloE);
                    _Requests.IsDelete = false;
                    areSupported = _Requests.IsAdded;
                }

                // Passing true lets a request that was not accepted also raise a ribbon update,
                // besides the dialog and clearing the spinner.
                this.OperationNotSupported(areSupported, true, General.IdentifierPackageDeleteOscillos);

                // On acceptance, both panels are hidden and the tree is emptied. The busy state
                // shows until LoadPackageDeleteOscillos receives the delete response.
                if (areSupported)
                {
                    VisibilityOscillo = Visibility.Collapsed;
                    VisibilityOscillos = Visibility.Collapsed;
                    LoadNode();
                    ProgressMessage = Resources.MessageOscillosDeleteOscillos;
                    ProgressLoad = string.Empty;
                    IsSpin = true;
                }
            }

            // The confirmation view model is disposed on both the confirmed and the cancelled
            // path.
            dialogViewModel.Dispose();
        }
        
        /// <summary>
        /// Refresh oscillos
        /// </summary>
        public void RefreshOscillos()
        {
            bool areSupported = false;

            // Both panels are hidden and the tree is reset to an empty root before the list is
            // read again.
            this.VisibilityOscillo = Visibility.Collapsed;
            VisibilityOscillos = Visibility.Collapsed;
            this.LoadNode();

            this.ProgressLoad = string.Empty;
            ProgressMessage = Resources.MessageOscillosReadOscillos;
            // Delete, refresh and export stay disabled until LoadPackageOscillos completes the new
            // list.
            CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
            IsSpin = true;
            // The counters restart at zero for this reread. The total is set again below, under
            // the lock, from the equipment's oscillo count.
            _TotalOscillosRequests = 0;
            _OscillosRequests = 0;
            _SelectedOscillo = null;
            // The old cache is emptied before it is replaced, so any binding that still holds it
            // sees it cleared. The new empty cache means channels and data rows are read again for
            // every oscillo selected after the refresh.
            _Oscillos?.Clear();
            _Oscillos = new ObservableCollection<OscilloBusinessEViewModel>();
            // The error flag and message are cleared, and CheckError hides the error indicator
            // before the new read starts.
            _IsError = false;
            this.ErrorMessage = string.Empty;
            this.CheckError();

            lock (_Requests)
            {
                _Requests.IsDelete = false;
                _Requests.Oscillos = _EquipmentData.ProductionEquipmentVersion.Oscillos;
                _TotalOscillosRequests = _EquipmentData.ProductionEquipmentVersion.Oscillos * RequestMultiplier;
                _Requests.Add(DefinitionGroup.OscilloE);
                areSupported = _Requests.IsAdded;
            }

            // If the request was not accepted, a dialog appears and the ribbon event is raised.
            // Because VisibilityOscillo was just collapsed, the DisableEventsOptions path is
            // taken.
            this.OperationNotSupported(areSupported, true, General.IdentifierPackageOscillos);

            // No list will arrive, so the options are disabled once more and the spinner is
            // cleared.
            if (!areSupported)
            {
                IsSpin = false;
                this.CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
            }
        }

        /// <summary>
        /// Saves the comtrade format
        /// </summary>
        public void ExportOscillos()
        {
            // Any exception from the dialogs or file generation goes to the warning dialog instead
            // of propagating, including the case where no oscillo is selected and _SelectedOscillo
            // is null.
            try
            {
                ISaveFileDialog saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialog.InitialDirectory = Settings.Default.DefaultOscillosFolder;
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.Filter = Resources.FilterFileComtradeHeader;
                // The suggested name is the equipment identifier, the file separator, the selected
                // oscillo's file name and the header extension.
                saveFileDialog.FileName = _EquipmentData.Identifier + Resources.FileSeparator + this._SelectedOscillo.OscilloFileName + Resources.ExtensionHdr;

                // Nothing is written unless the user confirms the save dialog with OK.
                if (_DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // The last four characters of the chosen path are dropped and replaced by each
                    // extension. A name ending in a four-character extension, dot included,
                    // therefore gives three files that share one base name. A path shorter than
                    // four characters makes Substring throw, and the catch shows the warning.
                    this._SelectedOscillo.GenerateComtradeHdrFile(saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.Length - 4) + Resources.ExtensionHdr);
                    this._SelectedOscillo.GenerateComtradeCfgFile(saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.Length - 4) + Resources.ExtensionCfg);
                    this._SelectedOscillo.GenerateComtradeDatFile(saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.Length - 4) + Resources.ExtensionDat);

                    InfoWindowViewModel dialogViewModel =
                    new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscilloSaveSuccessfully);

                    _DialogService.ShowDialog<InfoWindow>(this, dialogViewModel);
                }
            }
            catch (Exception)
            {
                // The warning view model is disposed once ShowDialog returns.
                WarningWindowViewModel dialogViewModel =
                new WarningWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosSaveError);

                _DialogService.ShowDialog<WarningWindow>(this, dialogViewModel);
                dialogViewModel.Dispose();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Check ribbon status
        /// </summary>
        /// <param name="statusSelector"> Selector ribbon status </param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // Any selector other than the three cases below leaves all three flags unchanged. In
            // every case ChangedRibbonStatus is raised afterwards with the same status object.
            switch (statusSelector)
            {
                case StatusSelector.DisabledOscillosOptions:
                    // Delete is enabled only in the partial state, while the list is shown and no
                    // oscillo is fully loaded.
                    _RibbonStatus.CanDeleteOscillos = false;
                    _RibbonStatus.CanRefreshOscillos = false;
                    _RibbonStatus.CanExportOscillos = false;
                    break;
                // Reached after a list read completes, or after every channel or every data row of
                // the selected oscillo failed. Export stays off because no oscillo is fully
                // loaded.
                case StatusSelector.EnablePartialOscillosOptions:
                    _RibbonStatus.CanDeleteOscillos = true;
                    _RibbonStatus.CanRefreshOscillos = true;
                    _RibbonStatus.CanExportOscillos = false;
                    break;
                // Reached after an oscillo's data rows load, or when a cached oscillo is shown
                // again. Export then acts on SelectedOscillo.
                case StatusSelector.EnableOscillosOptions:
                    _RibbonStatus.CanDeleteOscillos = false;
                    _RibbonStatus.CanRefreshOscillos = true;
                    _RibbonStatus.CanExportOscillos = true;
                    break;
            }

            if (ChangedRibbonStatus != null)
            {
                // The status object itself is passed on, so handlers see the flags exactly as set
                // above.
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }
        
        /// <summary>
        /// Loads fields report groups
        /// </summary>
        /// <param name="responsePackageName"> Package response Name </param>
        /// <param name="responseName"> Response name </param>
        /// <param name="position">Position fault or oscillo or channel</param>
        /// <param name="responses"> Collection responses </param>
        /// <param name="error"> Error indicator </param>
        private void LoadOscillos(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error)
        {
            // The package name decides which stage a response belongs to. A name that matches none
            // of the four identifiers is ignored. Position is passed on only to the data-row
            // handler.
            if (responsePackageName == General.IdentifierPackageOscillos)
            {
                this.LoadPackageOscillos(responseName, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageOscilloFeatures)
            {
                this.LoadPackageOscilloChannel(responseName, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageOscilloDataRows)
            {
                this.LoadPackageOscilloDataRow(responseName, position, responses, error);
            }

            if (responsePackageName == General.IdentifierPackageDeleteOscillos)
            {
                this.LoadPackageDeleteOscillos(responseName, responses, error);
            }
        }

        /// <summary>
        /// Load oscillos
        /// </summary>
        /// <param name="responseName">Name response</param>
        /// <param name="responses">Response Collection</param>
        /// <param name="error">True if is error</param>
        private void LoadPackageOscillos(string responseName, CommandResponses responses, bool error)
        {
            // Every response is counted, failed ones included, so a failure never stalls
            // completion.
            _OscillosRequests++;
            // Progress shows finished oscillos by halving both counts with integer division. For
            // example, the third of 10 responses shows 1 of 5.
            this.ProgressLoad = General.CharStartCounter + _OscillosRequests / RequestMultiplier + General.CharSeparatorCounter + _TotalOscillosRequests / RequestMultiplier + General.CharEndCounter;

            if (error)
            {
                // Within each pair, a failed even-numbered response gets the write-index message
                // and a failed odd one the read-oscillo message; a failure on response 4 reports a
                // write-index error. Each failure replaces ErrorMessage, so only the latest text
                // remains.
                if (_OscillosRequests % RequestMultiplier == 0)
                {
                    this.ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage = Resources.MessageOscillosErrorReadOscillo;
                }

                // There is no early return: the failed response still counts toward the total, so
                // after a failed last response the list is still built and the spinner cleared.
                _IsError = true;
            }

            // The list is built only when the count equals the total exactly.
            if (_TotalOscillosRequests == _OscillosRequests)
            {
                // The cache is replaced, so oscillos loaded earlier are read again when selected.
                _Oscillos = new ObservableCollection<OscilloBusinessEViewModel>();
                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(new ObservableCollection<CommandResponse>(responses.ResponseOscilloE.Where(x => x.Name == General.RequestOscilloReport).OrderBy(x => x.Position)));
                // Only responses named as oscillo report requests, sorted by Position, become
                // child nodes of the root; the root is then expanded.
                _Nodes[0].IsExpanded = true;
                IsSpin = false;
                this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                VisibilityOscillos = Visibility.Visible;
                // Shows the number of children loaded by the root node against the oscillo count
                // of the equipment's production version.
                this.TotalOscillosLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)_Nodes[0]).ChildLoaded.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.Oscillos + General.CharEndCounter;
                // The error indicator appears if any response in this list read failed.
                this.CheckError();
            }
        }

        /// <summary>
        /// Load channels
        /// </summary>
        /// <param name="responseName">Response name</param>
        /// <param name="responses">Response Collection</param>
        /// <param name="error">True if is error</param>
        private void LoadPackageOscilloChannel(string responseName, CommandResponses responses, bool error)
        {
            // The first RequestMultiplier responses of this stage are index writes; each response
            // after them is one channel.
            _OscilloFeaturesRequets++;
            // Progress shows 0 during the leading responses and then counts channels. With 4
            // channels, responses 1 and 2 show 0 of 4, and response 3 shows 1 of 4.
            this.ProgressLoad = General.CharStartCounter + (_OscilloFeaturesRequets <= RequestMultiplier ? 0 : _OscilloFeaturesRequets - RequestMultiplier) + General.CharSeparatorCounter + _SelectedOscillo.TotalChannels + General.CharEndCounter;

            if (error)
            {
                // A failure among the leading responses replaces the message with the write-index
                // text. A channel failure appends its channel number after a separator (the third
                // response is channel 1) and increments the oscillo's channel error count.
                if (this._OscilloFeaturesRequets <= RequestMultiplier)
                {
                    this.ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage = (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : this.ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadChannel + General.CharStartCounter + (_OscilloFeaturesRequets - RequestMultiplier) + General.CharEndCounter;
                    _SelectedOscillo.ErrorCountChannels++;
                }

                _IsError = true;
            }

            // The stage completes when the channel part of the count reaches TotalChannels; with 4
            // channels, that is the sixth response.
            if (this._OscilloFeaturesRequets - RequestMultiplier == this._SelectedOscillo.TotalChannels)
            {
                // If every channel failed, the oscillo is marked as failed and no data rows are
                // requested. The counter is reset so the next selection counts from zero, and
                // selecting this oscillo again only hides the panel.
                if (this._SelectedOscillo.ErrorCountChannels == _OscilloFeaturesRequets - RequestMultiplier)
                {
                    _SelectedOscillo.IsError = true;
                    this.ProgressLoad = string.Empty;
                    IsSpin = false;
                    _OscilloFeaturesRequets = 0;
                    this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);

                    return;
                }

                bool areSupported = false;

                // Channels are built from the accumulated responses. The counter is reset before
                // the data-row stage starts.
                this._SelectedOscillo.LoadChannels(responses);
                this.ProgressLoad = string.Empty;
                this.ProgressMessage = Resources.MessageOscillosReadDataRows;
                _OscilloFeaturesRequets = 0;

                // The oscillo position and row count are set only for this Add and cleared again
                // inside the same lock, so later Add calls, such as a list refresh, do not carry
                // them.
                lock (_Requests)
                {
                    _Requests.Oscillo = _SelectedOscillo.Position;
                    _Requests.OscilloTotalDataRows = _SelectedOscillo.TotalDataRows;
                    // Two leading responses plus one per data row are expected; for example, 100
                    // rows give a total of 102.
                    _TotalOscilloDataRows = _SelectedOscillo.TotalDataRows + RequestMultiplier;
                    _Requests.Add(DefinitionGroup.OscilloE);
                    areSupported = _Requests.IsAdded;
                    _Requests.OscilloTotalDataRows = null;
                    _Requests.Oscillo = null;
                }

                // Passing false means a request that was not accepted only shows the dialog and
                // clears the spinner, with no ribbon update.
                this.OperationNotSupported(areSupported, false, General.IdentifierPackageOscilloDataRows);

                if (areSupported)
                {
                    // Progress starts at 0 of the data-row count, which is the total minus the two
                    // leading responses.
                    this.ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalOscilloDataRows - RequestMultiplier) + General.CharEndCounter;
                    this.ProgressMessage = Resources.MessageOscillosReadDataRows;
                }
            }
        }

        /// <summary>
        /// Load data rows
        /// </summary>
        /// <param name="responseName">Name response</param>
        /// <param name="position">Position oscillo or fault</param>
        /// <param name="responses">Reponse Collection</param>
        /// <param name="error">True if is error</param>
        private void LoadPackageOscilloDataRow(string responseName, int? position, CommandResponses responses, bool error)
        {
            // Counting follows the channel stage: two leading index-write responses, then one per
            // data row.
            _OscilloDataRowsRequets++;
            this.ProgressLoad = General.CharStartCounter + (_OscilloDataRowsRequets <= RequestMultiplier ? 0 : _OscilloDataRowsRequets - RequestMultiplier) + General.CharSeparatorCounter + _SelectedOscillo.TotalDataRows + General.CharEndCounter;

            if (error)
            {
                // Unlike the list and channel stages, a failed index write here is appended to
                // earlier messages instead of replacing them.
                if (this._OscilloDataRowsRequets <= RequestMultiplier)
                {
                    this.ErrorMessage = (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : this.ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage = (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : this.ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + (_OscilloDataRowsRequets - RequestMultiplier) + General.CharEndCounter;
                    this._SelectedOscillo.ErrorCountDataRows++;
                }

                _IsError = true;
            }

            // The stage completes when the row part of the count reaches TotalDataRows; with 100
            // rows, that is response 102.
            if (this._OscilloDataRowsRequets - RequestMultiplier == this._SelectedOscillo.TotalDataRows)
            {
                // If every row failed, the accumulated messages are replaced by one entry that
                // carries the failed-row count, the oscillo is marked as failed, and the panel
                // stays hidden.
                if (this._SelectedOscillo.ErrorCountDataRows == _OscilloDataRowsRequets - RequestMultiplier)
                {
                    this.ErrorMessage = Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + this._SelectedOscillo.ErrorCountDataRows + General.CharEndCounter;
                    this._SelectedOscillo.IsError = true;
                    this.ProgressLoad = string.Empty;
                    IsSpin = false;
                    _OscilloDataRowsRequets = 0;
                    this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                }
                else
                {
                    // Otherwise the oscillo is loaded and shown even if some rows failed; partial
                    // failures leave its IsError false.
                    this._SelectedOscillo.IsError = false;
                    this._SelectedOscillo.LoadDataRows(responses);
                    // This first display after loading sets FirstLoad to true. The reselect and
                    // InverseMark paths set it to false instead.
                    this._SelectedOscillo.FirstLoad = true;
                    this._SelectedOscillo.IsLoaded = false;
                    this.ProgressLoad = string.Empty;
                    IsSpin = false;
                    _OscilloDataRowsRequets = 0;
                    this.CheckRibbonStatus(StatusSelector.EnableOscillosOptions);

                    // Node_SelectedItem set the field directly, so notification is raised here for
                    // bindings to pick up the loaded oscillo.
                    this.RaisePropertyChanged("SelectedOscillo");
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= this.NotMvwmHelperServiceOscillo_InverseMark;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark += this.NotMvwmHelperServiceOscillo_InverseMark;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
                    // The panel becomes visible only after the display helper has been launched
                    // with the oscillo. The handler was removed just before it was added, so
                    // repeated loads leave a single InverseMark subscription.
                    VisibilityOscillo = Visibility.Visible;
                }

                // _IsError was cleared when the oscillo was selected, so the indicator reflects
                // only failures from this channel and row read.
                this.CheckError();
            }
        }

        /// <summary>
        /// Load delete oscillos response
        /// </summary>
        /// <param name="responseName">Name response</param>
        /// <param name="responses">Response Collection</param>
        /// <param name="error">True if is error</param>
        private void LoadPackageDeleteOscillos(string responseName, CommandResponses responses, bool error)
        {
            // The tree is rebuilt and the spinner cleared whether the delete succeeded or not.
            this.LoadNode();
            IsSpin = false;

            // On a failed delete, the list is not reread; refresh and delete stay usable.
            if (error)
            {
                this._IsError = true;
                this.ErrorMessage = Resources.MessageFaultsErrorDeleteFaults;
                this.CheckError();
                // This selector falls outside the switch in CheckRibbonStatus, so only
                // ChangedRibbonStatus is raised.
                this.CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
                return;
            }

            VisibilityOscillo = Visibility.Collapsed;
            // Dispatcher.Invoke runs the message on the application's dispatcher thread and
            // returns only after the delegate finishes. The reread below therefore starts after
            // the success dialog has been handled.
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                delegate()
                {
                    InfoWindowViewModel dialogViewModel =
                    new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosDeleteSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(this._Parent, dialogViewModel);
                    dialogViewModel.Dispose();

                    return;
                }));

            // The list is read again from the equipment. RefreshOscillos resets the counters and
            // the cache and turns the spinner back on.
            RefreshOscillos();
        }

        /// <summary>
        /// Verify operation is supported
        /// </summary>
        /// <param name="supported">Indicate is supported</param>
        /// <param name="controlVisibility">Indicate control visibility</param>
        /// <param name="package">Name package</param>
        private void OperationNotSupported(bool supported, bool controlVisibility, string package)
        {
            // A request that was accepted returns here without any effect.
            if (!supported)
            {
                IsSpin = false;
                string messageFormat = Resources.MessageOperationNotSupported;

                // The dialog runs on the application's dispatcher thread with _Parent as owner,
                // and the call waits for it to finish.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate()
                    {
                        InfoWindowViewModel dialogViewModel =
                            new InfoWindowViewModel(Resources.XamlOscilloTitle, messageFormat);
                        _DialogService.ShowDialog<InfoWindow>(this._Parent, dialogViewModel);
                        dialogViewModel.Dispose();
                        return;
                    }));

                // List reads and deletes pass true; channel and data-row requests pass false. The
                // selector depends on whether the oscillo panel is visible, but neither value is
                // handled in CheckRibbonStatus's switch, so only the ribbon event is raised.
                if (controlVisibility)
                {
                    if (this.VisibilityOscillo == Visibility.Visible)
                    {
                        this.CheckRibbonStatus(StatusSelector.EnableEventsOptions);
                    }
                    else
                    {
                        this.CheckRibbonStatus(StatusSelector.DisableEventsOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Factory nodes
        /// </summary>
        private void LoadNode()
        {
            // The old collection is cleared first, so bindings still attached to it see it empty
            // before the replacement arrives.
            if (_Nodes != null)
            {
                _Nodes.Clear();
            }

            _Nodes = new ObservableCollection<INode>();
            EquipmentNodeViewModel node = new EquipmentNodeViewModel(DefinitionGroup.OscilloE, _EquipmentData);
            // Each new root node is subscribed so that tree selections reach Node_SelectedItem.
            node.SelectedItem += Node_SelectedItem;
            _Nodes.Add(node);
            // Notification is raised here because the field was written directly and not through
            // the Nodes setter.
            this.RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Check error flag
        /// </summary>
        private void CheckError()
        {
            // The error indicator's visibility mirrors _IsError. Callers set the flag first and
            // then call this method.
            if (_IsError)
            {
                VisibilityError = Visibility.Visible;
            }
            else
            {
                VisibilityError = Visibility.Collapsed;
            }
        }
        
        #endregion

        #region Node events

        /// <summary>
        /// Node selected
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Events arguments</param>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            // Selections are ignored while a stage runs, and for other node types, empty items or
            // invalid nodes. This keeps to one channel or data-row read at a time, which the
            // shared counters and _SelectedOscillo require.
            if (e.NodeTypeSelector == NodeSelector.Oscillo && e.Item != null && !IsSpin && !e.Invalid)
            {
                ProgressMessage = Resources.MessageOscillosReadChannels;
                ProgressLoad = string.Empty;
                // A cached oscillo is found by comparing its Oscillo value with the Fault field of
                // the selected report data; the first match is taken.
                _SelectedOscillo = _Oscillos.Where(x => x.Oscillo == ((CommandResponse)e.Item).DataOscilloReport.Fault).FirstOrDefault();

                // If nothing is cached, a new view model is built from the report response and
                // added to the cache before its channels arrive, so a later selection takes the
                // cached path.
                if (_SelectedOscillo == null)
                {
                    // Error state from the previous selection is cleared before the new read.
                    _IsError = false;
                    this.CheckError();

                    bool areSupported = false;
                    VisibilityOscillo = Visibility.Collapsed;
                    IsSpin = true;
                    _SelectedOscillo = new OscilloBusinessEViewModel(this._EquipmentData, (CommandResponse)e.Item);
                    _Oscillos.Add(_SelectedOscillo);
                    this.CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);

                    // As in the data-row stage, the position and channel count are set only for
                    // this Add and cleared again inside the lock.
                    lock (_Requests)
                    {
                        _Requests.Oscillo = ((CommandResponse)e.Item).Position;
                        _Requests.OscilloTotalFeatures = _SelectedOscillo.TotalChannels;
                        // Two leading responses plus one per channel are expected; for example, 4
                        // channels give a total of 6.
                        _TotalOscilloFeatures = _SelectedOscillo.TotalChannels + RequestMultiplier;
                        _Requests.Add(DefinitionGroup.OscilloE);
                        areSupported = _Requests.IsAdded;
                        _Requests.OscilloTotalFeatures = null;
                        _Requests.Oscillo = null;
                    }

                    // Passing false means a request that was not accepted shows the dialog and
                    // clears the spinner, with no ribbon update.
                    this.OperationNotSupported(areSupported, false, General.IdentifierPackageOscilloFeatures);

                    if (areSupported)
                    {
                        ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalOscilloFeatures - RequestMultiplier) + General.CharEndCounter;
                        ProgressMessage = Resources.MessageOscillosReadChannels;
                    }
                }
                else
                {
                    // A cached oscillo that loaded successfully is shown again without any
                    // request, and the helper is launched with FirstLoad set to false.
                    if (!_SelectedOscillo.IsError)
                    {
                        _IsError = false;
                        this.CheckError();
                        _SelectedOscillo.FirstLoad = false;
                        _SelectedOscillo.IsLoaded = false;

                        this.RaisePropertyChanged("SelectedOscillo");
                        ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
                        ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
                        VisibilityOscillo = Visibility.Visible;
                        this.CheckRibbonStatus(StatusSelector.EnableOscillosOptions);
                    }
                    else
                    {
                        // A cached oscillo that failed is published but kept hidden, and no new
                        // read starts. Only a refresh, which clears the cache, lets it be read
                        // again.
                        this.RaisePropertyChanged("SelectedOscillo");
                        VisibilityOscillo = Visibility.Collapsed;
                    }
                }
            }
        }
        #endregion

        #region Engine events

        /// <summary>
        /// Progress update
        /// </summary>
        /// <param name="e">Events arguments</param>
        private void SiComEngine_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            // This is a direct cast, so an argument of any other type throws InvalidCastException.
            // Progress for groups other than OscilloE is ignored.
            SIComEngineProgressChangedEventArgs argument = (SIComEngineProgressChangedEventArgs)e;
            DefinitionGroup group = argument.Group;

            if (group == DefinitionGroup.OscilloE)
            {
                this.LoadOscillos(argument.ResponsePackageName, argument.ResponseName, argument.Position, argument.Responses, argument.Error);
            }
        }

        /// <summary>
        /// Inverse mark event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Events arguments</param>
        private void NotMvwmHelperServiceOscillo_InverseMark(object sender, EventArgs e)
        {
            // Raised by the display helper; it relaunches the helper for the current oscillo with
            // both flags reset. It is subscribed only after a data-row load, needs
            // _SelectedOscillo to be set, and Free removes it.
            _SelectedOscillo.FirstLoad = false;
            _SelectedOscillo.IsLoaded = false;
            this.RaisePropertyChanged("SelectedOscillo");
            ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
            ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
        }

        #endregion
    }
}
