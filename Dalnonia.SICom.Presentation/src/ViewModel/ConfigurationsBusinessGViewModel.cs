/*
 * Drives a workspace that shows the configuration items of one piece of equipment as a tree and as
 * editable panels, requesting their values through the engine and writing user changes back.
 * Opening a tree node creates an item view model in one shared list and queues read requests on
 * CommandRequests; the engine's ProgressChanged callback later feeds each response to the matching
 * item by Id. Counters of expected versus received responses tell when a read or write batch has
 * finished, and only then is the ribbon state recomputed. Export reopens every item, waits for
 * that read batch to finish, then writes a binary file plus a text file; import deserializes a
 * binary file and applies it to the panels without reading from the engine. InitData must run
 * before any other member that touches the list or the tree, and FreeData detaches from the engine
 * and drops the shared references, after which those members can no longer be used.
 */
#region Headers

using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows;
using System.Runtime.Serialization.Formatters.Binary;

using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Data.File._1_SetupFile.Configurations;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;

using Dalnonia.SICom.Presentation.ViewModelNode;
using Dalnonia.SICom.Presentation.View;

#endregion

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Keeps every open configuration item in one list, _ConfigurationAtomItemBusinessG, and
    /// exposes fifteen filtered views of it, one per kind of sub item or item list. Each view model
    /// in the list is matched to engine responses and tree nodes by the Id of its
    /// SelectedConfigurationAtomItem, so that Id acts as the key of the list. Both SelectNode and
    /// LoadConfigurationsToImport look the Id up before adding, so each item has at most one view
    /// model in the list.
    /// </summary>
    public class ConfigurationsBusinessGViewModel : WorkspaceViewModel
    {
        #region Services

        /// <summary>
        /// Service provider to manage the dialogs.
        /// </summary>
        private readonly IDialogService _DialogService;

        #endregion

        #region Fields

        private string _ProgressMessage = Dalnonia.SICom.Presentation.Properties.Resources.XamlConfigurationLoad;
        /// <summary>
        /// The same RibbonStatus instance passed in by the caller; CheckRibbonStatus and
        /// CheckRibbonStatusAsync change its flags in place, so the owner of the object sees every
        /// change even before ChangedRibbonStatus is raised.
        /// </summary>
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SIComEngine;
        /// <summary>
        /// Request queue shared with the engine; the calls here that add, stop or delete packages
        /// are wrapped in lock(_Requests) so they do not interleave with other code locking the
        /// same object. FreeData sets it to null.
        /// </summary>
        private CommandRequests _Requests;
        private Object _Parent;
        private UserSettingHelper _UserSettingHelper;
        /// <summary>
        /// Starts true, but the constructor sets it to false through the property;
        /// Node_SelectedItem holds it true while a selection is processed, and FreeData stops the
        /// pending read group only when it is true.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Target path of an export; set when the save dialog is accepted, read by
        /// CompleteConfigurationsToExport once the read batch ends, and reset to empty afterwards.
        /// </summary>
        private string _FileName = string.Empty;
        private Visibility _VisibilityCloseButton;
        private Visibility _VisibilityChanged = Visibility.Collapsed;
        private Visibility _VisibilityPanelConfigurations = Visibility.Collapsed;
        /// <summary>
        /// Holds a single EquipmentNodeViewModel after LoadMainNode; every loop over the tree casts
        /// _Nodes[0] to that type, so another root type or an empty collection breaks those loops.
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// Shared list of open item view models, null until InitData creates it. Every filtered
        /// property getter calls Where on it, which throws ArgumentNullException if read before
        /// InitData. SelectNode and LoadConfigurationsToImport replace it with a sorted copy after
        /// each addition.
        /// </summary>
        private ObservableCollection<ConfigurationAtomItemBusinessGViewModel> _ConfigurationAtomItemBusinessG;

        /// <summary>
        /// Read batch bookkeeping: RequestReadConfigurationItemToEngine adds the number of requests
        /// each enqueue reports to _TotalReadRequests, LoadReadConfiguration adds one to
        /// _CurrentReadRequests per callback, and the batch counts as finished when the two are
        /// equal, after which both go back to zero.
        /// </summary>
        private int _TotalReadRequests;
        private int _CurrentReadRequests;
        /// <summary>
        /// Write batch bookkeeping: RequestWiriteConfigurationsToEngine sets the expected response
        /// count and zeroes the current count, and LoadWriteConfiguration raises the current count
        /// by one per callback until the two match.
        /// </summary>
        private int _TotalWriteRequests;
        private int _CurrentWriteRequests;
        /// <summary>
        /// Number of read responses flagged with Error; reset only by ConfigurationsRefresh. While
        /// it is above zero the ribbon is held at EnabledPartialConfigurationsOptions, which keeps
        /// sending disabled, and an export ends with the error dialog.
        /// </summary>
        private int _AmountErrors;
        /// <summary>
        /// Sum of AmountUserUpdates over the open items as of the last CheckUserUpdates call;
        /// ConfigurationsRefresh resets it to zero.
        /// </summary>
        private int _AmountUserUpdates;

        private string _PermissionValue;

        /// <summary>
        /// Export state kept between the start of an export and the end of its read batch:
        /// CheckFile supplies fileExport, LoadConfigurationsToExport opens the text writer, and
        /// CompleteConfigurationsToExport fills, serializes and closes them.
        /// </summary>
        private DeviceSetupFileModel fileExport;
        private StreamWriter fileAscii;
        private ConfigurationAtomFileAscii configurationFileAscii;

        /// <summary>
        /// True except while a drop-down inside an item panel is open, as switched by the item's
        /// drop-down open and close events.
        /// </summary>
        private bool _Fix = true;
        /// <summary>
        /// True from the moment an export file is accepted until its read batch has completed;
        /// while set, LoadRead receives false as its second argument and the end of the batch
        /// writes the export files.
        /// </summary>
        private bool _ConfToSave;
        /// <summary>
        /// Checked when a write batch completes to pick the error dialog over the success messages,
        /// and reset to false there in both cases.
        /// </summary>
        private bool _WriteResponseError;

        #endregion

        #region Events

        /// <summary>
        /// Raised each time the SelectedTab getter runs, carrying this workspace and its ribbon
        /// state.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Raised at the end of every CheckRibbonStatus call, after the ribbon flags and
        /// PermissionValue have been updated.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        /// <summary>
        /// Raised by AskSendConfirmation after it stores the confirmation setting.
        /// </summary>
        public event EventHandler UpdatedUserSettings;

        #endregion

        #region Contructor

        /// <summary>
        /// Takes shared services from the caller and throws ArgumentNullException for a null
        /// ribbon, equipmentData, engine or requests; parent and userSettingHelper are stored
        /// without a check. No data is loaded here, that waits for InitData.
        /// </summary>
        public ConfigurationsBusinessGViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, Object parent, UserSettingHelper userSettingHelper)
            : base(Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsTitle, "/SICom;component/Images/16x16/Configuration.png", Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsImageToolTip, null)
        {
            if (ribbon == null) throw new ArgumentNullException("ribbon");
            if (equipmentData == null) throw new ArgumentNullException("equipmentData");
            if (engine == null) throw new ArgumentNullException("engine");
            if (requests == null) throw new ArgumentNullException("requests");

            // The setter wraps the value, so NameArea ends up as TitleStartEntity +
            // WorkspaceNameConfiguration + TitleEndEntity.
            this.NameArea = Dalnonia.SICom.Presentation.Properties.Resources.WorkspaceNameConfiguration;
            // Goes through the property so bindings get a change notification for the false value
            // that replaces the field's initial true.
            this.IsSpin = false;

            // Resolved once from the service locator and reused by every dialog this view model
            // shows.
            this._DialogService = ServiceLocator.Resolve<IDialogService>();

            this._RibbonStatus = ribbon;
            this._EquipmentData = equipmentData;
            this._Requests = requests;
            this._SIComEngine = engine;
            this._Parent = parent;
            this._UserSettingHelper = userSettingHelper;
        }

        #endregion

        #region Properties

        public Visibility VisibilityCloseButton
        {
            get
            {
                return this._VisibilityCloseButton;
            }
        }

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
        /// The getter has side effects: each read refreshes three ribbon capability flags from the
        /// equipment data and raises SelectedWorkspace, then returns this instance. The setter
        /// ignores the value and only raises a change notification.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                this.CheckRibbonStatusAsync();
                if (this.SelectedWorkspace != null)
                    this.SelectedWorkspace(this, new WorkspaceEventArgs(this, this._RibbonStatus));

                return this;
            }
            set
            {
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Stores the decorated title, so setting "Main" makes the getter return TitleStartEntity +
        /// "Main" + TitleEndEntity; assigning the getter's result back would wrap it a second time.
        /// </summary>
        public string NameArea
        {
            get
            {
                return this._NameArea;
            }
            set
            {
                this._NameArea = Dalnonia.SICom.Presentation.Properties.Resources.TitleStartEntity + value + Dalnonia.SICom.Presentation.Properties.Resources.TitleEndEntity;
                this.RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {
            get
            {
                return "/SICom;component/Images/16x16/Configuration.png";
            }
        }

        public string ToolTipImage
        {
            get
            {
                return Dalnonia.SICom.Presentation.Properties.Resources.ImageToolTipConfiguration;
            }
        }

        public string ProgressMessage
        {
            get { return this._ProgressMessage; }
            set { this._ProgressMessage = value; this.RaisePropertyChanged("ProgressMessage"); }
        }

        public ObservableCollection<INode> Nodes
        {
            get
            {
                return this._Nodes;
            }
            set
            {
                this._Nodes = value;
                this.RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Each getter returns a new collection built from the shared list, here the items whose
        /// output sub item is set, so the view gets a snapshot and adding to or removing from it
        /// leaves the shared list unchanged. A view only sees later changes when the change for its
        /// property name is raised. Every setter of these fifteen properties replaces the same
        /// shared list but announces only its own name.
        /// </summary>
        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemOutputsBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomSubItemOutputBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemDemandsBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomSubItemDemandBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemStatesBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomSubItemStateBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemStatesBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemChannelsBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomSubItemChannelBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessG");
            }
        }

        /// <summary>
        /// The DNP3, 103, 104 and measures views filter on the item list objects, such as
        /// ConfigurationAtomItemListDNP3BusinessG, rather than on single sub items; an item appears
        /// in every view whose member is non-null.
        /// </summary>
        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemDNP3BusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemListDNP3BusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemDNP3AnalogBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemListDNP3AnalogBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemDNP3AnalogMultiplierBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogMultiplierBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemNameValueBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomSubItemNameValueBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemRelayModelBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomSubItemRelayModelBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItem103BusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemList103BusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItem103BusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItem104BinaryBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemList104BinaryBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItem104BinaryBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItem104MeasurementsBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemList104MeasurementsBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItem104MeasurementsBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItem104CountersBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemList104CountersBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItem104CountersBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItem104ManeuversBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemList104ManeuversBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItem104ManeuversBusinessG");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessGViewModel> ConfigurationAtomItemMeasuresBusinessG
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.Where(x => x.ConfigurationAtomItemListMeasuresBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessG = value;
                this.RaisePropertyChanged("ConfigurationAtomItemMeasuresBusinessG");
            }
        }

        /// <summary>
        /// Read-only; holds the count from the last CheckUserUpdates and raises no change
        /// notification of its own.
        /// </summary>
        public int AmountUserUpdates
        {
            get
            {
                return this._AmountUserUpdates;
            }
        }

        /// <summary>
        /// Recomputed by every CheckRibbonStatus call from the equipment's HasSettings flag,
        /// choosing the allowed or not-allowed resource text.
        /// </summary>
        public string PermissionValue
        {
            get
            {
                return this._PermissionValue;
            }
            set
            {
                this._PermissionValue = value;
                this.RaisePropertyChanged("PermissionValue");
            }
        }

        public bool IsSpin
        {
            get { return this._IsSpin; }
            set
            {
                this._IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }

        public Visibility VisibilityPanelConfigurations
        {
            get { return this._VisibilityPanelConfigurations; }
            set 
            {
                this._VisibilityPanelConfigurations = value;
                this.RaisePropertyChanged("VisibilityPanelConfigurations");
            }
        }

        /// <summary>
        /// Bound state that item drop-down events switch off while a drop-down is open and back on
        /// when it closes.
        /// </summary>
        public Boolean Fix
        {
            get { return this._Fix; }
            set
            {
                this._Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }

        public String FileName
        {
            get { return this._FileName; }
            set
            {
                this._FileName = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Set to Visible by the import paths and collapsed by ConfigurationsRefresh, by a write
        /// batch that completes without error, by the start of an export and when the last panel is
        /// closed.
        /// </summary>
        public Visibility VisibilityChanged
        {
            get { return this._VisibilityChanged; }
            set
            {
                this._VisibilityChanged = value;
                this.RaisePropertyChanged("VisibilityChanged");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before the other public methods: it builds the tree, creates the shared list
        /// and subscribes to engine progress. Calling it again adds a second ProgressChanged
        /// handler, so each response would then be processed twice.
        /// </summary>
        public void InitData()
        {
            // The tree has to exist first because the loop below reads _Nodes[0].
            this.LoadMainNode();
            _ConfigurationAtomItemBusinessG = new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>();
            // From here on engine callbacks reach SIComEngine_ProgressChanged, which dispatches
            // read and write responses by group.
            _SIComEngine.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(SIComEngine_ProgressChanged);

            // Only the value General.AskLoad opens every item on startup; any other value, or
            // null, leaves the panel hidden and enables just export and import.
            var valorConfigInicial = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultLoadConfigurations").FirstOrDefault().Value;
            if (valorConfigInicial != null && valorConfigInicial == General.AskLoad)
            {
                VisibilityPanelConfigurations = System.Windows.Visibility.Visible;
                // Each item opened here gets its own read request, so the expected read total
                // grows with every node; the ribbon is recomputed only when that whole batch has
                // answered.
                foreach (ConfigurationAtomNodeViewModel configurationAtomNode in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                {
                    foreach (ConfigurationAtomItemNodeViewModel configurationAtomItemNode in configurationAtomNode.Children)
                    {
                        SelectNode(configurationAtomItemNode.SelectedConfigurationAtomItem, false);
                    }
                }
            }
            else
            {
                // With no items loaded, refresh, send and initial values are disabled while export
                // and import stay enabled.
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions);
                return;
            }

        }

        /// <summary>
        /// Releases this workspace's hold on the engine: stops the pending read group while a
        /// selection is in progress, deletes both request groups and detaches the progress handler.
        /// The three references are nulled afterwards, so later calls that use them throw
        /// NullReferenceException, and CheckRibbonStatusAsync does nothing.
        /// </summary>
        public void FreeData()
        {
            if (IsSpin == true)
            {
                lock (_Requests)
                {
                    _Requests.Stop(DefinitionGroup.ReadConfigurationF);
                }
            }
            _Requests.Delete(DefinitionGroup.ReadConfigurationF);
            _Requests.Delete(DefinitionGroup.WriteConfigurationF);
            // Removing a newly created delegate works because delegates compare equal when they
            // wrap the same method on the same target, so this detaches the handler added by
            // InitData.
            _SIComEngine.ProgressChanged -= new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(SIComEngine_ProgressChanged);
            _SIComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        /// <summary>
        /// Reloads only the items currently open: it zeroes the error and update counts, clears the
        /// list and reselects each tree item whose IsLoaded is true, which queues a fresh read for
        /// each. The wait cursor set here stays through the loop because SelectNode only swaps the
        /// cursor when it is Arrow.
        /// </summary>
        public void ConfigurationsRefresh()
        {
            _AmountErrors = 0;
            _AmountUserUpdates = 0;
            Mouse.OverrideCursor = Cursors.Wait;
            this._ConfigurationAtomItemBusinessG.Clear();
            VisibilityChanged = Visibility.Collapsed;
            foreach (ConfigurationAtomNodeViewModel configurationAtomNode in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                foreach (ConfigurationAtomItemNodeViewModel configurationAtomItemNode in configurationAtomNode.Children)
                {
                    if (configurationAtomItemNode.IsLoaded == true)
                    {
                        SelectNode(configurationAtomItemNode.SelectedConfigurationAtomItem, false);
                    }
                }
            }
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Sends pending user changes, going through AskSendConfirmation first when the setting is
        /// null or equals General.AskConfirmation; any other stored value sends at once.
        /// </summary>
        public void ConfigurationsSend()
        {
            var valorConfigSend = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultAskConfirmationConfigurations").FirstOrDefault().Value;
            if (valorConfigSend != null)
            {
                if (valorConfigSend == General.AskConfirmation)
                {
                    if (AskSendConfirmation() == true)
                    {
                        RequestWiriteConfigurationsToEngine();
                    }
                }
                else
                {
                    RequestWiriteConfigurationsToEngine();
                }
            }
            else
            {
                if (AskSendConfirmation() == true)
                {
                    RequestWiriteConfigurationsToEngine();
                }
            }
        }

        /// <summary>
        /// Resets each open item to its default values through the item's own
        /// LoadDefaultConfiguration; nothing is sent to the engine here.
        /// </summary>
        public void ConfigurationsSetInitialValues()
        {
            LoadDefaultConfiguration();
        }

        /// <summary>
        /// Starts an export in two stages: here the file is chosen and checked and every item is
        /// reopened so fresh values are read; the file is written only later, when
        /// LoadReadConfiguration sees the read batch complete while _ConfToSave is set.
        /// </summary>
        public void ConfigurationsExport()
        {
            try
            {
                ISaveFileDialog saveFileDialogService = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialogService.CheckFileExists = false;
                saveFileDialogService.OverwritePrompt = false;
                saveFileDialogService.InitialDirectory = Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultConfigurationFolder;
                saveFileDialogService.Filter = Dalnonia.SICom.Presentation.Properties.Resources.FileFilterConfiguration;
                // The suggested name is the alias, or the equipment name when no alias is set,
                // followed by the model and the ExtensionSec resource; alias "Feeder" and model
                // "A1" give "FeederA1" plus the extension.
                if (_EquipmentData.EquipmentNameAlias != null)
                {
                    saveFileDialogService.FileName = _EquipmentData.EquipmentNameAlias + _EquipmentData.Model + Dalnonia.SICom.Presentation.Properties.Resources.ExtensionSec;
                }
                else
                {
                    saveFileDialogService.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model + Dalnonia.SICom.Presentation.Properties.Resources.ExtensionSec;
                }
                if (this._DialogService.ShowSaveFileDialog(this._Parent, saveFileDialogService) == System.Windows.Forms.DialogResult.OK)
                {
                    this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);
                    _FileName = saveFileDialogService.FileName;
                    _ConfToSave = true;
                    // A false result means the chosen file could not be used, so no read batch
                    // waits to be saved and the flag is cleared again.
                    if (!LoadConfigurationsToExport(_FileName))
                    {
                        _ConfToSave = false;
                    }
                }
                // Runs right after the reads have been queued, so the ribbon is enabled again
                // while the export batch is still being read.
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions);
            }
            catch (Exception)
            {
                // Any exception while choosing or preparing the file ends in the same Error3
                // warning and a re-enabled ribbon.
                WarningWindowViewModel infoWindow = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError3);
                this._DialogService.ShowDialog<WarningWindow>(_Parent, infoWindow);
                infoWindow.Dispose();
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions);
            }
        }

        /// <summary>
        /// Reads a binary configuration file and applies it to the panels without contacting the
        /// engine. A file with no ConfigurationItems is skipped with no message, one whose
        /// IsConfigurations is false gets the Error9 warning, one for another equipment, model or
        /// version gets Error5, and any exception, including a failed cast of the deserialized
        /// object, gets Error4.
        /// </summary>
        public void ConfigurationsImport()
        {
            bool isOk = false;
            try
            {
                IOpenFileDialog openFileDialogService = ServiceLocator.Resolve<IOpenFileDialog>();
                openFileDialogService.InitialDirectory = Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultConfigurationFolder;
                openFileDialogService.Filter = Dalnonia.SICom.Presentation.Properties.Resources.FileFilterConfiguration;
                if (this._DialogService.ShowOpenFileDialog(this._Parent, openFileDialogService) == System.Windows.Forms.DialogResult.OK)
                {
                    BinaryFormatter bin = new BinaryFormatter();
                    // The binder decides which types the BinaryFormatter resolves while reading
                    // the stream; CheckFile sets the same binder.
                    bin.Binder = new MainWindowViewModel.ConfigurationFileBinder();
                    FileStream fileBin = new FileStream(openFileDialogService.FileName, FileMode.Open);
                    // The cast throws InvalidCastException when the stream holds another root
                    // type, which lands in the catch below.
                    DeviceSetupFileModel fileImport = (DeviceSetupFileModel)bin.Deserialize(fileBin);
                    if (fileImport.ConfigurationItems == null)
                    {
                        isOk = false;
                    }
                    else
                    {
                        isOk = true;
                    }
                    fileBin.Dispose();
                    if (isOk)
                    {
                        if (fileImport.IsConfigurations == true)
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            // Returns false only when the file's equipment name, model or version
                            // id differ from the current equipment.
                            if (LoadConfigurationsToImport(fileImport))
                            {
                                Mouse.OverrideCursor = Cursors.Arrow;
                                InfoWindowViewModel info = new InfoWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.MessageConfigurationLoadSuccessfully);
                                VisibilityChanged = System.Windows.Visibility.Visible;
                                this._DialogService.ShowDialog<InfoWindow>(_Parent, info);
                                info.Dispose();
                            }
                            else
                            {
                                Mouse.OverrideCursor = Cursors.Arrow;
                                WarningWindowViewModel info = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError5);
                                this._DialogService.ShowDialog<WarningWindow>(_Parent, info);
                                info.Dispose();
                            }
                        }
                        else
                        {
                            Mouse.OverrideCursor = Cursors.Arrow;
                            WarningWindowViewModel info = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError9);
                            VisibilityChanged = System.Windows.Visibility.Visible;
                            this._DialogService.ShowDialog<WarningWindow>(_Parent, info);
                            info.Dispose();
                        }
                    }
                }
            }
            catch (Exception)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                WarningWindowViewModel info = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError4);
                this._DialogService.ShowDialog<WarningWindow>(_Parent, info);
                info.Dispose();
            }
        }

        /// <summary>
        /// Maps a status to the five ribbon flags, then recomputes PermissionValue and raises
        /// ChangedRibbonStatus. The four states are: all off; all on; only export and import on;
        /// and everything but send on. A value not listed leaves the flags as they were but still
        /// updates the permission text and raises the event.
        /// </summary>
        private void CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum statusSelector)
        {
            switch (statusSelector)
            {
                case (ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions):
                    {
                        _RibbonStatus.CanRefreshConfiguration = false;
                        _RibbonStatus.CanSendConfiguration = false;
                        _RibbonStatus.CanConfigurationSetInitialValues = false;
                        _RibbonStatus.CanExportConfiguration = false;
                        _RibbonStatus.CanImportConfiguration = false;
                        break;
                    }
                case (ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions):
                    {
                        _RibbonStatus.CanRefreshConfiguration = true;
                        _RibbonStatus.CanSendConfiguration = true;
                        _RibbonStatus.CanConfigurationSetInitialValues = true;
                        _RibbonStatus.CanExportConfiguration = true;
                        _RibbonStatus.CanImportConfiguration = true;
                        break;
                    }
                case (ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions):
                    {
                        _RibbonStatus.CanRefreshConfiguration = false;
                        _RibbonStatus.CanSendConfiguration = false;
                        _RibbonStatus.CanConfigurationSetInitialValues = false;
                        _RibbonStatus.CanExportConfiguration = true;
                        _RibbonStatus.CanImportConfiguration = true;
                        break;
                    }
                case (ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions):
                    {
                        _RibbonStatus.CanRefreshConfiguration = true;
                        _RibbonStatus.CanSendConfiguration = false;
                        _RibbonStatus.CanConfigurationSetInitialValues = true;
                        _RibbonStatus.CanExportConfiguration = true;
                        _RibbonStatus.CanImportConfiguration = true;
                        break;
                    }
            }
            // PermissionValue depends only on HasSettings, not on the status chosen above.
            PermissionValue = _EquipmentData.HasSettings == true ? Dalnonia.SICom.Presentation.Properties.Resources.XamlPermissionAllowed : Dalnonia.SICom.Presentation.Properties.Resources.XamlPermissionNotAllowed;
            if (this.ChangedRibbonStatus != null)
                this.ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        /// <summary>
        /// Copies three capability flags from the equipment data into the ribbon object; it runs
        /// synchronously on the caller's thread and does nothing once FreeData has cleared the
        /// equipment data. It raises no event itself; SelectedTab raises SelectedWorkspace right
        /// after calling it.
        /// </summary>
        private void CheckRibbonStatusAsync()
        {
            if (_EquipmentData != null)
            {
                this._RibbonStatus.CanViewSettings = this._EquipmentData.HasSettings;
                this._RibbonStatus.CanChangeModel = this._EquipmentData.HasChangeName;
                this._RibbonStatus.CanChangeAccess = this._EquipmentData.HasChangeAccess;
            }
        }

        /// <summary>
        /// Rebuilds the tree as a single equipment root. The old collection is cleared before being
        /// replaced so bindings still holding it see it empty, and the new one is announced at the
        /// end.
        /// </summary>
        private void LoadMainNode()
        {
            if (this._Nodes != null)
            {
                this._Nodes.Clear();
            }
            this._Nodes = new ObservableCollection<INode>();
            // The root is built for the ConfigurationF group with ConfigurationAtom as its
            // selector, and its SelectedItem event is the only path here from tree clicks into
            // this view model.
            EquipmentNodeViewModel equipmentData = new EquipmentNodeViewModel(DefinitionGroup.ConfigurationF, NodeSelector.ConfigurationAtom, this._EquipmentData);
            equipmentData.SelectedItem += new EventHandler<NodeSelectorEventArgs>(Node_SelectedItem);
            this._Nodes.Add(equipmentData);
            ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode();
            this._Nodes[0].IsExpanded = true;
            this.RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Opens an item, or closes it when manageFound is true and it is already open. Opening
        /// waits for the item's sub items where needed, adds a new view model with its four event
        /// handlers, re-sorts the list by Position, notifies every filtered view and queues a read;
        /// selecting an open item with manageFound false does nothing.
        /// </summary>
        private void SelectNode(ConfigurationAtomItem selectedConfigurationAtomItem, bool manageFound)
        {
            try
            {
                ConfigurationAtom configurationAtom = null;
                bool wait = false;
                // The wait cursor is set, and later restored, only when the current override is
                // Arrow, so a caller that already shows the wait cursor keeps it and a null
                // override is left alone.
                if (System.Windows.Input.Mouse.OverrideCursor == System.Windows.Input.Cursors.Arrow) { System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait; wait = true; }
                // Only these eight item types go through the sub item wait; any other type, such
                // as outputs, channels or the 104 types, skips it.
                if (selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand
                    || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3
                    || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103
                    || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMeasure || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
                {
                    // When the item has no sub items yet, the atom is fetched through the service
                    // for this equipment name and the thread sleeps in 25 ms steps until the
                    // item's sub item count equals the count of the matching item from the
                    // service; the method continues only after the two counts agree.
                    if (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() == 0)
                    {
                        configurationAtom = IoCFactory.Resolve<IConfigurationAtomService>(this._EquipmentData.EquipmentName).FindConfigurationAtomById(selectedConfigurationAtomItem.ConfigurationAtom.Id);
                        for (int i = 0; i < configurationAtom.ConfigurationAtomItems.Count(); i += 1)
                        {
                            if (selectedConfigurationAtomItem.Id == configurationAtom.ConfigurationAtomItems[i].Id)
                            {
                                while (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() != configurationAtom.ConfigurationAtomItems[i].ConfigurationAtomSubItems.Count())
                                {
                                    Thread.Sleep(25);
                                }
                            }
                        }
                    }
                }
                if (wait == true) { System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow; }

                // The Id lookup decides between opening a new panel and handling one already open.
                ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel = _ConfigurationAtomItemBusinessG.Where(x => x.SelectedConfigurationAtomItem.Id == selectedConfigurationAtomItem.Id).FirstOrDefault();
                if (itemConfigurationItemViewModel == null)
                {
                    itemConfigurationItemViewModel = new ConfigurationAtomItemBusinessGViewModel(selectedConfigurationAtomItem, this._EquipmentData, false, this._Parent);
                    itemConfigurationItemViewModel.ConfigurationItemUserUpdated += new EventHandler(ConfigurationAtomItem_UserUpdated);
                    itemConfigurationItemViewModel.ConfigurationItemDropDownOpen += new EventHandler(ConfigurationAtomItem_DropDownOpen);
                    itemConfigurationItemViewModel.ConfigurationItemDropDownClose += new EventHandler(ConfigurationAtomItem_DropDownClose);
                    itemConfigurationItemViewModel.ConfigurationItemClose += new EventHandler<ConfigurationAtomItemEventArgs>(ConfigurationAtomItem_Close);

                    _ConfigurationAtomItemBusinessG.Add(itemConfigurationItemViewModel);
                    // Sorting yields a new collection instance that keeps the list in Position
                    // order, so items at positions 3 and 1 are stored as 1 then 3; code holding
                    // the previous instance does not see later additions.
                    this._ConfigurationAtomItemBusinessG = new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.OrderBy(x => x.Position).ToList());

                    // All fifteen views are rebuilt on every read, so each name is raised for the
                    // views to fetch a fresh snapshot.
                    RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemStatesBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogMultiplierBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem103BusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104BinaryBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104MeasurementsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104CountersBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104ManeuversBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemMeasuresBusinessG");

                    // The view model is added before the read is queued so the response, looked up
                    // by Id in LoadReadConfiguration, finds it.
                    RequestReadConfigurationItemToEngine(selectedConfigurationAtomItem);
                }
                else
                {
                    // Only ConfigurationAtomItem_Close passes true, so clicking an already open
                    // item in the tree leaves it open.
                    if (manageFound == true)
                    {
                        _ConfigurationAtomItemBusinessG.Remove(itemConfigurationItemViewModel);
                        ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(null, selectedConfigurationAtomItem.Id);
                        // After a close the ribbon follows the remaining items: none left disables
                        // everything but export and import, counted errors keep the partial state,
                        // otherwise pending user updates decide.
                        if (_ConfigurationAtomItemBusinessG.Count == 0)
                        {
                            this.VisibilityChanged = System.Windows.Visibility.Collapsed;
                            this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions);
                        }
                        else
                        {
                            if (_AmountErrors == 0)
                            {
                                this.CheckUserUpdates();
                            }
                            else
                            {
                                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
                            }
                        }
                        RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemStatesBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogMultiplierBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItem103BusinessG");
                        RaisePropertyChanged("ConfigurationAtomItem104BinaryBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItem104MeasurementsBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItem104CountersBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItem104ManeuversBusinessG");
                        RaisePropertyChanged("ConfigurationAtomItemMeasuresBusinessG");
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Handles one read callback. Every call counts toward the batch, even when no response
        /// matches the name; a match updates the open item and its tree node and counts an error
        /// when flagged. When the counts meet (two items that each reported 3 requests give a total
        /// of 6, and the sixth callback ends the batch) the counters reset, the ribbon is
        /// recomputed, and a pending export is written and the list cleared.
        /// </summary>
        private void LoadReadConfiguration(String name, CommandResponses responses)
        {
            _CurrentReadRequests++;
            CommandResponse responseConfigurationItem = responses.Where(x => x.Name == name).FirstOrDefault();
            if (responseConfigurationItem != null && responseConfigurationItem.DataConfigurationItem != null)
            {
                ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel = _ConfigurationAtomItemBusinessG.Where(x => x.SelectedConfigurationAtomItem.Id == responseConfigurationItem.DataConfigurationItem.Id).FirstOrDefault();
                if (itemConfigurationItemViewModel != null)
                {
                    // The second argument is false while an export is pending.
                    itemConfigurationItemViewModel.LoadRead(responseConfigurationItem, !_ConfToSave);
                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(responseConfigurationItem, itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Id);
                }
                // Errors are counted even when the item has been closed meanwhile, since this
                // check sits outside the item lookup.
                if (responseConfigurationItem.Error)
                {
                    _AmountErrors++;
                }
            }
            if (_TotalReadRequests == _CurrentReadRequests)
            {
                _TotalReadRequests = 0;
                _CurrentReadRequests = 0;
                if (_AmountErrors == 0)
                {
                    this.CheckUserUpdates();
                }
                else
                {
                    this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
                }
                // The export is completed on the callback that finishes the batch, and the list is
                // cleared afterwards, so the panels opened for the export disappear once it is
                // written.
                if (_ConfToSave == true)
                {
                    CompleteConfigurationsToExport();
                    _ConfToSave = false;
                    Mouse.OverrideCursor = Cursors.Arrow;
                    _ConfigurationAtomItemBusinessG.Clear();
                }
            }
        }

        /// <summary>
        /// Handles one write callback, looking the name up in ResponsesWriteConfigurationItems. A
        /// callback with no matching response still counts but cannot complete the batch, since the
        /// completion check sits inside the match. isReset is local, so the choice between the
        /// reset warning and the plain info message comes from the item in the final response
        /// alone.
        /// </summary>
        private void LoadWriteConfiguration(String name, CommandResponses responses)
        {
            _CurrentWriteRequests++;
            Boolean isReset = false;
            CommandResponse responseConfigurationItem = responses.ResponsesWriteConfigurationItems.Where(x => x.Name == name).FirstOrDefault();
            if (responseConfigurationItem != null)
            {
                if (responseConfigurationItem.DataWriteOperationConfiguration != null)
                {
                    ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel = _ConfigurationAtomItemBusinessG.Where(x => x.SelectedConfigurationAtomItem.Id == responseConfigurationItem.DataWriteOperationConfiguration.Id).FirstOrDefault();
                    if (itemConfigurationItemViewModel != null)
                    {
                        // LoadWrite updates the item from the response, and IsNeedReset is read
                        // right after it.
                        itemConfigurationItemViewModel.LoadWrite(responseConfigurationItem);
                        if (itemConfigurationItemViewModel.IsNeedReset)
                        {
                            isReset = true;
                        }
                    }
                }
                // The counters stay as they are here; RequestWiriteConfigurationsToEngine zeroes
                // the current count at the start of the next send.
                if (_TotalWriteRequests == _CurrentWriteRequests)
                {
                    if (!_WriteResponseError)
                    {
                        this.VisibilityChanged = System.Windows.Visibility.Collapsed;
                        if (isReset)
                        {
                            // Dispatcher.Invoke runs the dialog on the UI thread and blocks this
                            // callback until the dialog has closed.
                            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                            {
                                WarningWindowViewModel info = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsWarning13);
                                this._DialogService.ShowDialog<WarningWindow>(_Parent, info);
                                info.Dispose();
                            }));
                        }
                        else
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                            {
                                InfoWindowViewModel info = new InfoWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsInfo13);
                                this._DialogService.ShowDialog<InfoWindow>(_Parent, info);
                                info.Dispose();
                            }));
                        }
                    }
                    else
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                        {
                            ErrorWindowViewModel infoWindow = new ErrorWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.MessageOperationNotSupported);
                            this._DialogService.ShowDialog<ErrorWindow>(_Parent, infoWindow);
                            infoWindow.Dispose();
                        }));
                    }
                    // Clearing the flag and moving the ribbon to the partial state, which disables
                    // send, happen for both outcomes.
                    _WriteResponseError = false;
                    this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
                }
            }
        }

        private void LoadDefaultConfiguration()
        {
            foreach (ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel in _ConfigurationAtomItemBusinessG)
            {
                itemConfigurationItemViewModel.LoadDefaultConfiguration();
            }
        }

        /// <summary>
        /// Shows no dialog and always returns true: it stores General.AskConfirmation under
        /// DefaultAskConfirmationConfigurations and raises UpdatedUserSettings, so callers go on to
        /// send.
        /// </summary>
        private Boolean? AskSendConfirmation()
        {
            Boolean? result = true;
            _UserSettingHelper.UpdateUserSetting("DefaultAskConfirmationConfigurations", General.AskConfirmation);
            EventHandler handler = this.UpdatedUserSettings;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
            return result;
        }

        /// <summary>
        /// Sums pending user changes over the open items; items with 0 and 2 changes give 2, which
        /// enables every ribbon option including send, while a sum of 0 keeps send disabled.
        /// </summary>
        private void CheckUserUpdates()
        {
            _AmountUserUpdates = _ConfigurationAtomItemBusinessG.Sum(x => x.AmountUserUpdates);
            if (_AmountUserUpdates == 0)
            {
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
            }
            else
            {
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions);
            }
        }

        /// <summary>
        /// Queues reads for one item under the request lock. A false return from
        /// AddPackageReadConfigurations is treated as failure, so requestRead is true then: the
        /// item shows the Error6 message and nothing is added to the expected total. On success the
        /// count reported through numberRequestRead is added, which is how one item can account for
        /// several responses.
        /// </summary>
        private void RequestReadConfigurationItemToEngine(ConfigurationAtomItem selectedConfigurationAtomItem)
        {
            Int32 numberRequestRead;
            bool requestRead;
            lock (_Requests)
            {
                requestRead = !_Requests.AddPackageReadConfigurations(selectedConfigurationAtomItem, out numberRequestRead);
            }
            if (requestRead)
            {
                ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel = _ConfigurationAtomItemBusinessG.Where(x => x.SelectedConfigurationAtomItem.Id == selectedConfigurationAtomItem.Id).FirstOrDefault();
                if (itemConfigurationItemViewModel != null)
                {
                    itemConfigurationItemViewModel.LoadConfigurationItemError(Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError6);
                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(selectedConfigurationAtomItem.Id);
                }
            }
            else
            {
                _TotalReadRequests = _TotalReadRequests + numberRequestRead;
            }
        }

        /// <summary>
        /// Queues a write for each item with IsUserUpdated and works out how many responses to
        /// expect: one per item plus extras for some types. For an outputs item and a DNP3 item
        /// with DNP3Iterations of 5, the total is 2 + 5 = 7; if the outputs item fails to queue, it
        /// is marked with Error7 and the total drops to 6.
        /// </summary>
        private void RequestWiriteConfigurationsToEngine()
        {
            this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);
            bool requestWrite;
            _CurrentWriteRequests = 0;
            _TotalWriteRequests = _ConfigurationAtomItemBusinessG.Where(x => x.IsUserUpdated == true).Count();
            lock (_Requests)
            {
                // Earlier write packages are deleted first so only this send's items go out.
                _Requests.Delete(DefinitionGroup.WriteConfigurationF);
                foreach (ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel in _ConfigurationAtomItemBusinessG.Where(x => x.IsUserUpdated == true))
                {
                    requestWrite = false;
                    // The item type, as a string, selects which data property of the view model is
                    // written; an item whose type matches none of these is still part of the
                    // expected total and is told through LoadProgress that the write is under way.
                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomOutputs)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDemand);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataMaskEvent);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomChannels)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataChannel);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataNameValue);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataRelayModel);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDNP3);
                        // DNP3Iterations is nullable and read through Value, so a version without
                        // it throws InvalidOperationException here; the 103 branch reads
                        // IEC103Iterarions the same way.
                        _TotalWriteRequests = _TotalWriteRequests + _EquipmentData.ProductionEquipmentVersion.DNP3Iterations.Value;
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDNP3Analog);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data103);
                        _TotalWriteRequests = _TotalWriteRequests + _EquipmentData.ProductionEquipmentVersion.IEC103Iterarions.Value;
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Binary)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data104Binary);
                        // The 104 binary, measurement and counter writes add fixed counts of 16, 4
                        // and 4 responses, and measures and DNP3 analog multipliers add one more,
                        // on top of the one already counted for the item.
                        _TotalWriteRequests = _TotalWriteRequests + 16;
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Mesaurement)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data104Measurements);
                        _TotalWriteRequests = _TotalWriteRequests + 4;
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Counter)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data104Counters);
                        _TotalWriteRequests = _TotalWriteRequests + 4;
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Maneuver)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data104Maneuvers);
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMeasure)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataMeasures);
                        _TotalWriteRequests++;
                    }
                    else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
                    {
                        requestWrite = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDNP3AnalogMultiplier);
                        _TotalWriteRequests++;
                    }

                    ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModelCurrent = _ConfigurationAtomItemBusinessG.Where(x => x.SelectedConfigurationAtomItem.Id == itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Id).FirstOrDefault();
                    if (requestWrite)
                    {
                        if (itemConfigurationItemViewModelCurrent != null)
                        {
                            itemConfigurationItemViewModelCurrent.LoadConfigurationItemError(Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError7);
                            ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Id);
                            // A failed item removes one expected response from the total.
                            _TotalWriteRequests--;
                        }
                    }
                    else
                    {
                        if (itemConfigurationItemViewModelCurrent != null)
                        {
                            // Items queued successfully are told through LoadProgress that their
                            // write is under way until the response arrives.
                            itemConfigurationItemViewModelCurrent.LoadProgress();
                        }
                    }
                }
                // The send package is queued only when at least one response is expected.
                if (_TotalWriteRequests > 0)
                {
                    requestWrite = !_Requests.AddPackageSendConfigurations();
                }
            }
        }

        /// <summary>
        /// Prepares an export and triggers the reads, returning CheckFile's verdict. An existing
        /// file for the same equipment, model and version is reused, so its other sections are kept
        /// and only the configuration items list is replaced, while a missing file starts a fresh
        /// model.
        /// </summary>
        private Boolean LoadConfigurationsToExport(String fileName)
        {
            bool exists;
            bool deleteProtectionSettings = true;
            bool deleteDeviceSettings = true;

            exists = CheckFile(fileName, out fileExport, out deleteProtectionSettings, out deleteDeviceSettings);
            if (exists)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                configurationFileAscii = new ConfigurationAtomFileAscii();
                fileAscii = configurationFileAscii.OpenFile(fileName);
                // The text file gets its first line now; rows are appended for output items when
                // the export completes.
                configurationFileAscii.WriteFirstLine(fileAscii);
                // These header fields are the ones CheckFile and import compare later, so an
                // exported file only matches this equipment name, model and version id.
                fileExport.Version = _EquipmentData.EquipmentMainVersionDescription;
                fileExport.VersionId = _EquipmentData.ProductionEquipmentVersionId;
                fileExport.Model = _EquipmentData.Model;
                fileExport.Equipment = _EquipmentData.EquipmentName;
                fileExport.IsConfigurations = true;
                fileExport.ConfigurationItems = new List<ConfigurationAtomItemFileModel>();
                if (deleteProtectionSettings == true)
                {
                    fileExport.IsSettings = false;
                    fileExport.ProtectionTables = null;
                }
                if (deleteDeviceSettings == true)
                {
                    fileExport.IsHybrids = false;
                    fileExport.HybridSettings = null;
                    fileExport.HybridConfigurationItems = null;
                }
                // Reopening every tree item from an empty list queues a read for each, and
                // LoadReadConfiguration finishes the export when that batch completes.
                this._ConfigurationAtomItemBusinessG.Clear();
                this.VisibilityChanged = System.Windows.Visibility.Collapsed;
                foreach (ConfigurationAtomNodeViewModel configurationAtomNode in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                {
                    foreach (ConfigurationAtomItemNodeViewModel configurationAtomItemNode in configurationAtomNode.Children)
                    {
                        SelectNode(configurationAtomItemNode.SelectedConfigurationAtomItem, false);
                        configurationAtomItemNode.MarkTreeItems = false;
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// Builds one file entry per open item, copying the values for its type, writes the binary
        /// model over the target path, closes the text file, then shows the error dialog when any
        /// read error was counted since the last refresh and the success dialog otherwise. It
        /// returns true whenever it finishes; exceptions are not caught here.
        /// </summary>
        private Boolean CompleteConfigurationsToExport()
        {
            ConfigurationAtomItemFileModel configurationItem;
            foreach (ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel in _ConfigurationAtomItemBusinessG)
            {
                configurationItem = new ConfigurationAtomItemFileModel();
                // Each entry keeps both the atom Id and the item Id; import uses the atom Id to
                // find the item's definition in the equipment data.
                configurationItem.ConfigurationId = itemConfigurationItemViewModel.SelectedConfigurationAtomItem.ConfigurationAtom.Id;
                configurationItem.ConfigurationItemId = itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Id;
                if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand)
                {
                    configurationItem.ConfigurationSubItemDemand = new ConfigurationAtomSubItemDemandFileModel();
                    configurationItem.ConfigurationSubItemDemand.LevelDemand = itemConfigurationItemViewModel.ConfigurationAtomSubItemDemandBusinessG.LevelDemand;
                    configurationItem.ConfigurationSubItemDemand.TimeDemand = itemConfigurationItemViewModel.ConfigurationAtomSubItemDemandBusinessG.TimeDemand;
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomOutputs)
                {
                    configurationItem.ConfigurationSubItemOutput = new ConfigurationAtomSubItemOutputFileModel();
                    configurationItem.ConfigurationSubItemOutput.Name = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.Name;
                    configurationItem.ConfigurationSubItemOutput.Period = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.Period;
                    configurationItem.ConfigurationSubItemOutput.SemiPeriod = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SemiPeriod;
                    configurationItem.ConfigurationSubItemOutput.FirstMemory = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.FirstMemory;
                    configurationItem.ConfigurationSubItemOutput.SecondMemory = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SecondMemory;
                    configurationItem.ConfigurationSubItemOutput.ThirdMemory = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.ThirdMemory;
                    configurationItem.ConfigurationSubItemOutput.FourthMemory = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.FourthMemory;
                    configurationItem.ConfigurationSubItemOutput.FirstCriterion = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFirstState.Criterion;
                    configurationItem.ConfigurationSubItemOutput.SecondCriterion = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedSecondState.Criterion;
                    configurationItem.ConfigurationSubItemOutput.ThirdCriterion = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedThirdState.Criterion;
                    configurationItem.ConfigurationSubItemOutput.FourthCriterion = itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFourthState.Criterion;
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic1)
                    {
                        // With the NOT flag set the stored criterion bit gets 32768 added, which
                        // sets the top bit of the 16-bit value: bit 5 is stored as 32773, and as 5
                        // without the flag.
                        configurationItem.ConfigurationSubItemOutput.FirstBitCriterion = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFirstStateItem.Bit + 32768);
                    }
                    else
                    {
                        configurationItem.ConfigurationSubItemOutput.FirstBitCriterion = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFirstStateItem.Bit;
                    }
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic2)
                    {
                        configurationItem.ConfigurationSubItemOutput.SecondBitCriterion = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedSecondStateItem.Bit + 32768);
                    }
                    else
                    {
                        configurationItem.ConfigurationSubItemOutput.SecondBitCriterion = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedSecondStateItem.Bit;
                    }
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic3)
                    {
                        configurationItem.ConfigurationSubItemOutput.ThirdBitCriterion = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedThirdStateItem.Bit + 32768);
                    }
                    else
                    {
                        configurationItem.ConfigurationSubItemOutput.ThirdBitCriterion = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedThirdStateItem.Bit;
                    }
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic4)
                    {
                        configurationItem.ConfigurationSubItemOutput.FourthBitCriterion = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFourthStateItem.Bit + 32768);
                    }
                    else
                    {
                        configurationItem.ConfigurationSubItemOutput.FourthBitCriterion = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFourthStateItem.Bit;
                    }
                    // LogicGate stores the numeric Value of the selected gate result, cast to 16
                    // bits.
                    configurationItem.ConfigurationSubItemOutput.LogicGate = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedLogicGateResult.Value;

                    // Only output items produce text rows: equipment full name, serial and item
                    // name, the output name, then for each of the four inputs the state name,
                    // state item name and NOT or -, then gate, operation, period and semi period.
                    // The last field is the only one written with true.
                    configurationFileAscii.WriteInFile(fileAscii, _EquipmentData.EquipmentFullName, false);
                    configurationFileAscii.WriteInFile(fileAscii, _EquipmentData.Serial, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.Name, false);

                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFirstState.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFirstStateItem.Name, false);
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic1)
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "NOT", false);
                    }
                    else
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "-", false);
                    }
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedSecondState.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedSecondStateItem.Name, false);
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic2)
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "NOT", false);
                    }
                    else
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "-", false);
                    }
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedThirdState.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedThirdStateItem.Name, false);
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic3)
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "NOT", false);
                    }
                    else
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "-", false);
                    }
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFourthState.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedFourthStateItem.Name, false);
                    if (itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic4)
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "NOT", false);
                    }
                    else
                    {
                        configurationFileAscii.WriteInFile(fileAscii, "-", false);
                    }
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedLogicGate.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedLogicGateOperation.Name, false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.Period.ToString(), false);
                    configurationFileAscii.WriteInFile(fileAscii, itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SemiPeriod.ToString(), true);
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents)
                {
                    configurationItem.ConfigurationSubItemState = new ConfigurationAtomSubItemStateFileModel();
                    // WriteFlags is called before the two masks are copied, so the file gets the
                    // masks as they stand after that call.
                    itemConfigurationItemViewModel.WriteFlags();
                    configurationItem.ConfigurationSubItemState.MaskEventsDown = itemConfigurationItemViewModel.ConfigurationAtomSubItemStateBusinessG.MaskEventsDown;
                    configurationItem.ConfigurationSubItemState.MaskEventsUp = itemConfigurationItemViewModel.ConfigurationAtomSubItemStateBusinessG.MaskEventsUp;
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomChannels)
                {
                    configurationItem.ConfigurationSubItemChannel = new ConfigurationAtomSubItemChannelFileModel();
                    configurationItem.ConfigurationSubItemChannel.Address = itemConfigurationItemViewModel.ConfigurationAtomSubItemChannelBusinessG.Address;
                    configurationItem.ConfigurationSubItemChannel.Criterion = itemConfigurationItemViewModel.ConfigurationAtomSubItemChannelBusinessG.SelectedState.Criterion;
                    configurationItem.ConfigurationSubItemChannel.BitCriterion = itemConfigurationItemViewModel.ConfigurationAtomSubItemChannelBusinessG.SelectedStateItem.Bit.Value;
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue)
                {
                    configurationItem.ConfigurationSubItemNameValue = new ConfigurationAtomSubItemNameValueFileModel();
                    configurationItem.ConfigurationSubItemNameValue.NameValue = itemConfigurationItemViewModel.ConfigurationAtomSubItemNameValueBusinessG.NameValue;
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
                {
                    configurationItem.ConfigurationAtomSubItemDNP3 = new ObservableCollection<ConfigurationAtomSubItemDNP3FileModel>();
                    // The entry count comes from the version's DNP3Binarys, and each index is read
                    // from the item's sub item list, so that list has to hold at least that many
                    // entries.
                    for (int i = 0; i < this._EquipmentData.ProductionEquipmentVersion.DNP3Binarys; i++)
                    {
                        ConfigurationAtomSubItemDNP3FileModel configurationAtomSubItemDNP3File = new ConfigurationAtomSubItemDNP3FileModel();
                        configurationAtomSubItemDNP3File.Address = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].Address;
                        configurationAtomSubItemDNP3File.Criterion = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].SelectedState.Criterion;
                        // An empty state item selection is written as bit 0.
                        configurationAtomSubItemDNP3File.BitCriterion = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].SelectedStateItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].SelectedStateItem.Bit.Value : 0;
                        configurationAtomSubItemDNP3File.PositionDNP3 = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].PositionDNP3;
                        configurationItem.ConfigurationAtomSubItemDNP3.Add(configurationAtomSubItemDNP3File);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
                {
                    configurationItem.ConfigurationAtomSubItemDNP3Analog = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogFileModel>();
                    for (int i = 0; i < this._EquipmentData.ProductionEquipmentVersion.DNP3Analogs; i++)
                    {
                        ConfigurationAtomSubItemDNP3AnalogFileModel configurationAtomSubItemDNP3Analog = new ConfigurationAtomSubItemDNP3AnalogFileModel();
                        configurationAtomSubItemDNP3Analog.Index = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3AnalogBusinessG.ConfigurationAtomSubItemListDNP3AnalogBusinessG[i].SelectedMeasure.Index;
                        configurationAtomSubItemDNP3Analog.PositionDNP3Analog = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3AnalogBusinessG.ConfigurationAtomSubItemListDNP3AnalogBusinessG[i].PositionDNP3Analog;
                        configurationItem.ConfigurationAtomSubItemDNP3Analog.Add(configurationAtomSubItemDNP3Analog);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
                {
                    configurationItem.ConfigurationAtomSubItem103 = new ObservableCollection<ConfigurationAtomSubItem103FileModel>();
                    for (int i = 0; i < this._EquipmentData.ProductionEquipmentVersion.IEC103Binarys; i++)
                    {
                        ConfigurationAtomSubItem103FileModel configurationAtomSubItem103 = new ConfigurationAtomSubItem103FileModel();
                        configurationAtomSubItem103.Address = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].Address;
                        configurationAtomSubItem103.Criterion = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedState.Criterion;
                        // Missing state item or type selections are written as 0, while the cause
                        // of transmission is cast from the selected enum item's Value.
                        configurationAtomSubItem103.BitCriterion = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedStateItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedStateItem.Bit.Value : 0);
                        configurationAtomSubItem103.Cot = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedCotSettingEnumItem.Value;
                        configurationAtomSubItem103.Function = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].Function;
                        configurationAtomSubItem103.Information = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].Information;
                        configurationAtomSubItem103.Type = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedTypeSettingEnumItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedTypeSettingEnumItem.Value : 0);
                        configurationAtomSubItem103.OnCommand = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedOnCommand.Key;
                        configurationAtomSubItem103.OffCommand = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].SelectedOffCommand.Key;
                        configurationAtomSubItem103.Position103 = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG[i].Position103;
                        configurationItem.ConfigurationAtomSubItem103.Add(configurationAtomSubItem103);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Binary)
                {
                    configurationItem.ConfigurationAtomSubItem104Binary = new ObservableCollection<ConfigurationAtomSubItem104BinaryFileModel>();
                    // The 104 lists are copied with fixed lengths of 256 binaries, 64
                    // measurements, 64 counters and 32 maneuvers, each indexed from the matching
                    // sub item list.
                    for (int i = 0; i < 256; i++)
                    {
                        ConfigurationAtomSubItem104BinaryFileModel configurationAtomSubItem104Binary = new ConfigurationAtomSubItem104BinaryFileModel();
                        configurationAtomSubItem104Binary.Address = itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].Address;
                        configurationAtomSubItem104Binary.Criterion = itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedState.Criterion;

                        configurationAtomSubItem104Binary.Bit0 = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedStateItem0 != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedStateItem0.Bit.Value : 0);
                        configurationAtomSubItem104Binary.Bit1 = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedStateItem1 != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedStateItem1.Bit.Value : 0);

                        configurationAtomSubItem104Binary.Cot = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedCotSettingEnumItem;
                        configurationAtomSubItem104Binary.Type = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedTypeSettingEnumItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].SelectedTypeSettingEnumItem.Value : 0);
                        configurationAtomSubItem104Binary.IOA = itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].IOA;
                        configurationAtomSubItem104Binary.Position104 = itemConfigurationItemViewModel.ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG[i].Position104;
                        configurationItem.ConfigurationAtomSubItem104Binary.Add(configurationAtomSubItem104Binary);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Mesaurement)
                {

                    configurationItem.ConfigurationAtomSubItem104Measurement = new ObservableCollection<ConfigurationAtomSubItem104MeasurementsFileModel>();
                    for (int i = 0; i < 64; i++)
                    {
                        ConfigurationAtomSubItem104MeasurementsFileModel configurationAtomSubItem104Measurement = new ConfigurationAtomSubItem104MeasurementsFileModel();
                        configurationAtomSubItem104Measurement.Address = itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].Address;
                        configurationAtomSubItem104Measurement.Index = itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].SelectedMeasure.Index;
                        configurationAtomSubItem104Measurement.Cot = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].SelectedCotSettingEnumItem;
                        configurationAtomSubItem104Measurement.Type = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].SelectedTypeSettingEnumItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].SelectedTypeSettingEnumItem.Value : 0);
                        configurationAtomSubItem104Measurement.IOA = itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].IOA;
                        configurationAtomSubItem104Measurement.Position104 = itemConfigurationItemViewModel.ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].Position104;
                        configurationItem.ConfigurationAtomSubItem104Measurement.Add(configurationAtomSubItem104Measurement);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Counter)
                {

                    configurationItem.ConfigurationAtomSubItem104Counter = new ObservableCollection<ConfigurationAtomSubItem104CountersFileModel>();
                    for (int i = 0; i < 64; i++)
                    {
                        ConfigurationAtomSubItem104CountersFileModel configurationAtomSubItem104Counter = new ConfigurationAtomSubItem104CountersFileModel();
                        configurationAtomSubItem104Counter.Address = itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].Address;
                        configurationAtomSubItem104Counter.Key = itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].SelectedCounter.Key;
                        configurationAtomSubItem104Counter.Cot = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].SelectedCotSettingEnumItem;
                        configurationAtomSubItem104Counter.Type = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].SelectedTypeSettingEnumItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].SelectedTypeSettingEnumItem.Value : 0);
                        configurationAtomSubItem104Counter.IOA = itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].IOA;
                        configurationAtomSubItem104Counter.Position104 = itemConfigurationItemViewModel.ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG[i].Position104;
                        configurationItem.ConfigurationAtomSubItem104Counter.Add(configurationAtomSubItem104Counter);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Maneuver)
                {
                    configurationItem.ConfigurationAtomSubItem104Maneuver = new ObservableCollection<ConfigurationAtomSubItem104ManeuversFileModel>();
                    for (int i = 0; i < 32; i++)
                    {
                        ConfigurationAtomSubItem104ManeuversFileModel configurationAtomSubItem104Maneuver = new ConfigurationAtomSubItem104ManeuversFileModel();
                        configurationAtomSubItem104Maneuver.Address = itemConfigurationItemViewModel.ConfigurationAtomItemList104ManeuversBusinessG.ConfigurationAtomSubItemList104ManeuversBusinessG[i].Address;
                        configurationAtomSubItem104Maneuver.OnCmmd = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList104ManeuversBusinessG.ConfigurationAtomSubItemList104ManeuversBusinessG[i].SelectedManeuverOn.Key;
                        configurationAtomSubItem104Maneuver.OffCmmd = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList104ManeuversBusinessG.ConfigurationAtomSubItemList104ManeuversBusinessG[i].SelectedManeuverOff.Key;
                        configurationAtomSubItem104Maneuver.IOA = itemConfigurationItemViewModel.ConfigurationAtomItemList104ManeuversBusinessG.ConfigurationAtomSubItemList104ManeuversBusinessG[i].IOA;
                        configurationAtomSubItem104Maneuver.Position104 = itemConfigurationItemViewModel.ConfigurationAtomItemList104ManeuversBusinessG.ConfigurationAtomSubItemList104ManeuversBusinessG[i].Position104;
                        configurationItem.ConfigurationAtomSubItem104Maneuver.Add(configurationAtomSubItem104Maneuver);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMeasure)
                {
                    configurationItem.ConfigurationAtomSubItemMeasure = new ObservableCollection<ConfigurationAtomSubItemMeasuresFileModel>();
                    // Measures are copied for as many entries as the equipment has measures.
                    for (int i = 0; i < _EquipmentData.Measures.Count(); i++)
                    {
                        ConfigurationAtomSubItemMeasuresFileModel configurationAtomSubItemMeasure = new ConfigurationAtomSubItemMeasuresFileModel();
                        configurationAtomSubItemMeasure.Position = itemConfigurationItemViewModel.ConfigurationAtomItemListMeasuresBusinessG.ConfigurationAtomSubItemListMeasuresBusinessG[i].Position;
                        // Value passes through a 16-bit cast before being widened to 32 bits.
                        configurationAtomSubItemMeasure.Value = (UInt32)(UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemListMeasuresBusinessG.ConfigurationAtomSubItemListMeasuresBusinessG[i].Value;
                        configurationItem.ConfigurationAtomSubItemMeasure.Add(configurationAtomSubItemMeasure);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
                {
                    configurationItem.ConfigurationAtomSubItemDNP3AnalogMultiplier = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogMultiplierFileModel>();
                    // DNP3 analog multipliers are always four entries.
                    for (int i = 0; i < 4; i++)
                    {
                        ConfigurationAtomSubItemDNP3AnalogMultiplierFileModel ConfigurationAtomSubItemDNP3AnalogMultiplier = new ConfigurationAtomSubItemDNP3AnalogMultiplierFileModel();
                        ConfigurationAtomSubItemDNP3AnalogMultiplier.Index = (UInt32)itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG.ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG[i].SelectedMeasure.Index;
                        ConfigurationAtomSubItemDNP3AnalogMultiplier.Value = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG.ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG[i].Value;
                        configurationItem.ConfigurationAtomSubItemDNP3AnalogMultiplier.Add(ConfigurationAtomSubItemDNP3AnalogMultiplier);
                    }
                }
                // An item whose type matches none of the branches is still added, with only its
                // two Ids filled in.
                fileExport.ConfigurationItems.Add(configurationItem);
            }
            var bf = new BinaryFormatter();
            // FileMode.Create truncates an existing file, so the model loaded by CheckFile, with
            // its new configuration items, replaces it completely.
            using (var file = new FileStream(_FileName, FileMode.Create))
                bf.Serialize(file, fileExport);
            configurationFileAscii.CloseFile(fileAscii);
            Mouse.OverrideCursor = Cursors.Arrow;
            // Because _AmountErrors is reset only by ConfigurationsRefresh, errors from earlier
            // reads also turn this into the error dialog.
            if (_AmountErrors > 0)
            {
                ErrorWindowViewModel info = new ErrorWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.MessageDownloadConfigurationError);
                this._DialogService.ShowDialog<ErrorWindow>(_Parent, info);
                info.Dispose();
            }
            else
            {
                InfoWindowViewModel info = new InfoWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.MessageConfigurationSaveSuccessfully);
                this._DialogService.ShowDialog<InfoWindow>(_Parent, info);
                info.Dispose();
            }
            // Cleared so the next export starts without a target.
            _FileName = string.Empty;
            return true;
        }

        /// <summary>
        /// Decides whether fileName can take the export. A missing file yields a new model stamped
        /// with the current time and true; an existing file is deserialized and accepted only when
        /// equipment name, model and version id all match, with LastUpdate set to now; a mismatch
        /// shows the Error5 warning and returns false; any exception shows the Error3 warning, sets
        /// both delete flags and returns a null model and false.
        /// </summary>
        private Boolean CheckFile(String fileName, out DeviceSetupFileModel file, out Boolean deleteProtectionSettings, out Boolean deleteDeviceSettings)
        {
            Boolean result = false;
            deleteProtectionSettings = false;
            deleteDeviceSettings = false;
            try
            {
                if (System.IO.File.Exists(fileName))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new MainWindowViewModel.ConfigurationFileBinder();
                    FileStream fileRead = new FileStream(fileName, FileMode.Open);
                    file = (DeviceSetupFileModel)bf.Deserialize(fileRead);
                    fileRead.Dispose();
                    // All three keys must match; a file from the same equipment and model but
                    // another version id is refused.
                    if (file.Equipment == _EquipmentData.EquipmentName && file.Model == _EquipmentData.Model && file.VersionId == _EquipmentData.ProductionEquipmentVersionId)
                    {
                        file.LastUpdate = DateTime.Now;
                        result = true;
                    }
                    else
                    {
                        WarningWindowViewModel infoWindow = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError5);
                        this._DialogService.ShowDialog<WarningWindow>(_Parent, infoWindow);
                        infoWindow.Dispose();
                        result = false;
                    }
                }
                else
                {
                    file = new DeviceSetupFileModel();
                    file.CreationDateTime = DateTime.Now;
                    file.LastUpdate = file.CreationDateTime;
                    result = true;
                }
            }
            catch (Exception)
            {
                WarningWindowViewModel infoWindow = new WarningWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlTitleApp, Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsError3);
                this._DialogService.ShowDialog<WarningWindow>(_Parent, infoWindow);
                infoWindow.Dispose();
                deleteProtectionSettings = true;
                deleteDeviceSettings = true;
                file = null;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Applies each file entry to an open item, creating one when needed, then updates its tree
        /// node and notifies all views. New panels are created with true as third argument and
        /// IsSpin false and never get a read request, so they show only the imported values. An
        /// atom Id absent from the equipment data makes the FirstOrDefault chain throw
        /// NullReferenceException, which ConfigurationsImport reports as Error4.
        /// </summary>
        private Boolean LoadConfigurationsToImport(DeviceSetupFileModel file)
        {
            if (file.Equipment == _EquipmentData.EquipmentName && file.Model == _EquipmentData.Model && file.VersionId == _EquipmentData.ProductionEquipmentVersionId)
            {
                this.VisibilityPanelConfigurations = System.Windows.Visibility.Visible;
                ConfigurationAtomItemBusinessGViewModel itemConfigurationItemViewModel;
                foreach (ConfigurationAtomItemFileModel configurationAtomItem in file.ConfigurationItems)
                {
                    itemConfigurationItemViewModel = this._ConfigurationAtomItemBusinessG.Where(x => x.SelectedConfigurationAtomItem.Id == configurationAtomItem.ConfigurationItemId).FirstOrDefault();
                    if (itemConfigurationItemViewModel == null)
                    {
                        itemConfigurationItemViewModel = new ConfigurationAtomItemBusinessGViewModel(_EquipmentData.ConfigurationsAtom.Where(x => x.Id == configurationAtomItem.ConfigurationId).FirstOrDefault().ConfigurationAtomItems.Where(x => x.Id == configurationAtomItem.ConfigurationItemId).FirstOrDefault(), this._EquipmentData, true, this._Parent);
                        itemConfigurationItemViewModel.ConfigurationItemUserUpdated += new EventHandler(ConfigurationAtomItem_UserUpdated);
                        itemConfigurationItemViewModel.ConfigurationItemDropDownOpen += new EventHandler(ConfigurationAtomItem_DropDownOpen);
                        itemConfigurationItemViewModel.ConfigurationItemDropDownClose += new EventHandler(ConfigurationAtomItem_DropDownClose);
                        itemConfigurationItemViewModel.ConfigurationItemClose += new EventHandler<ConfigurationAtomItemEventArgs>(ConfigurationAtomItem_Close);

                        itemConfigurationItemViewModel.IsSpin = false;
                        itemConfigurationItemViewModel.VisibilityConfigurationItem = System.Windows.Visibility.Visible;
                        this.VisibilityChanged = System.Windows.Visibility.Visible;
                        _ConfigurationAtomItemBusinessG.Add(itemConfigurationItemViewModel);
                        // Re-sorting by Position creates a new list instance, as in SelectNode.
                        this._ConfigurationAtomItemBusinessG = new ObservableCollection<ConfigurationAtomItemBusinessGViewModel>(this._ConfigurationAtomItemBusinessG.OrderBy(x => x.Position).ToList());
                    }
                    itemConfigurationItemViewModel.ImportConfigurationItem(configurationAtomItem);
                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(configurationAtomItem.ConfigurationItemId);
                    RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemStatesBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogMultiplierBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem103BusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104BinaryBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104MeasurementsBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104CountersBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItem104ManeuversBusinessG");
                    RaisePropertyChanged("ConfigurationAtomItemMeasuresBusinessG");
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Handles tree clicks: an item node opens that item, an atom node opens all its items and
        /// toggles its expansion, and the equipment node only toggles its expansion. The panel is
        /// made visible in all three cases, and IsSpin is true only while the selection runs.
        /// </summary>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            this.VisibilityPanelConfigurations = System.Windows.Visibility.Visible;
            this.IsSpin = true;
            if (e.NodeTypeSelector == NodeSelector.ConfigurationAtomItem)
            {
                if (e.SelectedConfigurationAtomItem != null)
                {
                    SelectNode(e.SelectedConfigurationAtomItem, false);
                }
            }
            if (e.NodeTypeSelector == NodeSelector.ConfigurationAtom)
            {
                foreach (ConfigurationAtomNodeViewModel configurationAtomNode in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                {
                    // The node's Id is a string, so the atom Id is compared through ToString.
                    if (configurationAtomNode.Id == e.SelectedConfigurationAtom.Id.ToString())
                    {
                        foreach (ConfigurationAtomItemNodeViewModel configurationAtomItemNode in configurationAtomNode.Children)
                        {
                            SelectNode(configurationAtomItemNode.SelectedConfigurationAtomItem, false);
                        }
                        configurationAtomNode.IsExpanded = !configurationAtomNode.IsExpanded;
                    }
                }
            }
            if (e.NodeTypeSelector == NodeSelector.Equipment)
            {
                ((EquipmentNodeViewModel)_Nodes[0]).IsExpanded = !((EquipmentNodeViewModel)_Nodes[0]).IsExpanded;
            }
            this.IsSpin = false;
        }

        /// <summary>
        /// Called by the engine for each processed response; the cast throws InvalidCastException
        /// if other event args arrive, and groups other than the two configuration groups are
        /// ignored.
        /// </summary>
        private void SIComEngine_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            SIComEngineProgressChangedEventArgs result = (SIComEngineProgressChangedEventArgs)e;
            switch (result.Group)
            {
                case DefinitionGroup.ReadConfigurationF:
                    this.LoadReadConfiguration(result.ResponseName, result.Responses);
                    break;
                case DefinitionGroup.WriteConfigurationF:
                    this.LoadWriteConfiguration(result.ResponseName, result.Responses);
                    break;
            }
        }

        /// <summary>
        /// An edit in a panel recomputes the ribbon: with read errors counted it stays partial,
        /// otherwise the sum of user updates decides whether send is enabled.
        /// </summary>
        private void ConfigurationAtomItem_UserUpdated(Object sender, EventArgs e)
        {
            if (_AmountErrors == 0)
            {
                this.CheckUserUpdates();
            }
            else
            {
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
            }
        }

        private void ConfigurationAtomItem_DropDownOpen(Object sender, EventArgs e)
        {
            // Cleared while a drop-down is open and set back by
            // ConfigurationAtomItem_DropDownClose.
            Fix = false;
        }

        private void ConfigurationAtomItem_DropDownClose(Object sender, EventArgs e)
        {
            Fix = true;
        }

        /// <summary>
        /// Closing a panel deselects its tree item and calls SelectNode with manageFound true,
        /// which removes the view model and recomputes the ribbon; every tree item with that Id is
        /// handled.
        /// </summary>
        private void ConfigurationAtomItem_Close(Object sender, ConfigurationAtomItemEventArgs e)
        {
            foreach (ConfigurationAtomNodeViewModel configurationAtomNode in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                foreach (ConfigurationAtomItemNodeViewModel configurationAtomItemNode in configurationAtomNode.Children)
                {
                    if (configurationAtomItemNode.SelectedConfigurationAtomItem.Id == e.Id)
                    {
                        configurationAtomItemNode.IsSelected = false;
                        SelectNode(configurationAtomItemNode.SelectedConfigurationAtomItem, true);
                    }
                }
            }
        }

        #endregion
    }
}
