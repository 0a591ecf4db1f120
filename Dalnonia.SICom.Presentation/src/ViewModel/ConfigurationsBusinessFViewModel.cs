/*
 * Runs a configurations workspace for one piece of equipment. It builds a tree of configuration
 * atoms and items from the equipment data and opens a ConfigurationAtomItemBusinessFViewModel for
 * each item the user selects. For each opened item it queues read requests on the shared
 * CommandRequests object, then counts the engine's progress events until all expected responses
 * have arrived. Sending queues write packages for user-edited items, and export and import move
 * item values to and from a binary device setup file. After each step the ribbon flags are
 * recomputed and broadcast. InitData must run before any other action because it creates the node
 * tree, the item collection and the engine subscription; FreeData undoes these and must be the
 * last call.
 */
namespace Dalnonia.SICom.Presentation.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Dalnonia.SICom.App.Engine;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Services;
    using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
    using Dalnonia.SICom.Infrastructure.Data.File;
    using Dalnonia.SICom.Infrastructure.Resources;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Properties;
    using Dalnonia.SICom.Presentation.View;
    using Dalnonia.SICom.Presentation.ViewModelNode;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.IO;

    /// <summary>
    /// Workspace viewmodel for configurations
    /// </summary>
    public class ConfigurationsBusinessFViewModel : WorkspaceViewModel
    {
        #region Private Fields

        #region Services

        /// <summary>
        /// Service to manage dialogs
        /// </summary>
        private readonly IDialogService _DialogService;

        #endregion

        #region Local Board Detail

        /// <summary>
        /// Status of NavigationTab Content
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Name of workspace
        /// </summary>
        private string _NameArea;

        /// <summary>
        /// Equipment data
        /// </summary>
        private EquipmentData _EquipmentData;

        #endregion

        #region Others

        /// <summary>
        /// Engine
        /// </summary>
        private SIComEngine _SIComEngine;

        /// <summary>
        /// Requests
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Parent of the viewmodel
        /// </summary>
        private object _Parent;

        /// <summary>
        /// Local model user setting
        /// </summary>
        private UserSettingHelper _UserSettingHelper;

        #endregion

        #region Visibility

        /// <summary>
        /// Flag for visibility button close 
        /// </summary>
        private Visibility _VisibilityCloseButton;

        #endregion

        #region Lists

        /// <summary>
        /// Items inside node
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// Collection configurations atom item
        /// </summary>
        private ObservableCollection<ConfigurationAtomItemBusinessFViewModel> _ConfigurationAtomItemBusinessF;

        #endregion

        #region Equipment counters

        /// <summary>
        /// Total read requests
        /// </summary>
        private int _TotalReadRequests;

        /// <summary>
        /// Current read requests
        /// </summary>
        private int _CurrentReadRequests;

        /// <summary>
        /// Total write requests
        /// </summary>
        private int _TotalWriteRequests;

        /// <summary>
        /// Current write requests
        /// </summary>
        private int _CurrentWriteRequests;

        /// <summary>
        /// Amount errors
        /// </summary>
        private int _AmountErrors;

        /// <summary>
        /// Amount user updates
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Permission value
        /// </summary>
        private string _PermissionValue;

        #endregion

        #region Persistence

        /// <summary>
        /// Equipment File
        /// </summary>
        private DeviceSetupFileModel fileExport;

        #endregion

        #region Flags

        /// <summary>
        /// True -> The action is saving
        /// False -> Other action
        /// </summary>
        private bool _ConfToSave;

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Add the workspace in the tab
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Get the ribbon status
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        /// <summary>
        /// Updated user settings
        /// </summary>
        public event EventHandler UpdatedUserSettings;

        #endregion

        #region ApplicationViewModel

        /// <summary>
        /// Progress messages
        /// </summary>
        private string _ProgressMessage = Resources.XamlConfigurationLoad;

        /// <summary>
        /// True -> It is working 
        /// False -> It is free
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// File to save
        /// </summary>
        private string _FileName = string.Empty;

        /// <summary>
        /// Visibility of button
        /// </summary>
        private Visibility _VisibilityChanged = Visibility.Collapsed;

        /// <summary>
        /// Visibility of Panel Configurations
        /// </summary>
        private Visibility _VisibilityPanelConfigurations = Visibility.Collapsed;

        /// <summary>
        /// It fix the information opened
        /// </summary>
        private bool _Fix = true;

        #endregion


        #region Contructor

        /// <summary>
        /// Start a new instance of the ViewModel
        /// </summary>
        /// <param name="ribbon">Navigation Tab Content</param>
        /// <param name="equipmentData">Equipment Data</param>
        /// <param name="engine">Engine</param>
        /// <param name="requests">Commands</param>
        /// <param name="parent">Board parent</param>
        /// <param name="userSettingHelper">Local User Setting Helper</param>
        /// <example>
        /// ConfigurationsBusinessFViewModel viewModel = new ConfigurationsBusinessFViewModel(new RibbonStatus(), new EquipmentData(), new SIComEngine(), new CommandRequests(), new object(), new UserSettingHelper());
        /// </example>
        public ConfigurationsBusinessFViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent, UserSettingHelper userSettingHelper)
            : base(Resources.XamlWindowConfigurationsTitle, "/SICom;component/Images/16x16/Configuration.png", Resources.XamlWindowConfigurationsImageToolTip, null)
        {
            // Only ribbon, equipmentData, engine and requests are validated. parent and
            // userSettingHelper are stored as given; InitData and ConfigurationsSend read
            // _UserSettingHelper.UserSettings directly.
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

            // The setter wraps the resource name between the title start and end resources, so
            // NameArea holds the wrapped text and not the raw name.
            this.NameArea = Resources.WorkspaceNameConfiguration;

            // The field initializer sets _IsSpin to true. It is switched off through the property
            // so that bound views get a PropertyChanged notification and the busy indicator starts
            // idle.
            this.IsSpin = false;

            // The dialog service is resolved once here and used for every file dialog and message
            // window this workspace shows.
            this._DialogService = ServiceLocator.Resolve<IDialogService>();

            // The ribbon status object is kept by reference. CheckRibbonStatus and
            // CheckRibbonStatusAsync change its flags in place, so the caller's instance sees
            // every change, and the same instance is also passed in the event arguments.
            this._RibbonStatus = ribbon;
            this._EquipmentData = equipmentData;
            this._Requests = requests;
            this._SIComEngine = engine;
            this._Parent = parent;
            this._UserSettingHelper = userSettingHelper;
        }

        #endregion

        #region Properties

        #region ApplicationViewModel

        /// <summary>
        /// Gets the current visibility close button
        /// </summary>
        /// <example>
        /// var visibilityCloseButton = viewModel.VisibilityCloseButton;
        /// </example>
        public Visibility VisibilityCloseButton
        {
            // _VisibilityCloseButton is not assigned anywhere in this class, so this returns the
            // enum default, Visibility.Visible.
            get { return _VisibilityCloseButton; }
        }

        /// <summary>
        /// Gets the current ribbon Status
        /// </summary>
        /// <example>
        /// viewModel.StatusRibbon = new RibbonStatus();
        /// </example>
        public RibbonStatus StatusRibbon
        {
            // Returns the same shared instance that CheckRibbonStatus changes in place.
            get
            {
                return _RibbonStatus;
            }

            // Replacing the instance also changes which object later CheckRibbonStatus calls
            // change and send out in ChangedRibbonStatus.
            set
            {
                _RibbonStatus = value;

                base.RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Gets the current selected tab
        /// </summary>
        /// <example>
        /// var selectedTab = viewModel.SelectedTab;
        /// </example>
        public WorkspaceViewModel SelectedTab
        {
            // The getter has side effects. Each time a binding reads it, the view, model and
            // access capability flags are copied into the ribbon status, and SelectedWorkspace is
            // raised with this workspace and the current status. It always returns this instance.
            get
            {
                // Refreshes the three capability flags before the event carries the status out, so
                // handlers see current values.
                this.CheckRibbonStatusAsync();

                // The handler is copied to a local before the null check, so a subscriber removed
                // between the check and the call cannot leave a null delegate to invoke.
                EventHandler<WorkspaceEventArgs> handler = this.SelectedWorkspace;

                if (handler != null)
                {
                    handler(this, new WorkspaceEventArgs(this, this._RibbonStatus));
                }

                return this;
            }

            // The assigned value is ignored. The setter only raises PropertyChanged, which makes
            // the binding read the getter again and so raise SelectedWorkspace once more.
            set
            {
                base.RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Gets the current name of the workspace
        /// </summary>
        /// <example>
        /// viewModel.NameArea = "Name";
        /// </example>
        public string NameArea
        {
            // Returns the wrapped form stored by the setter.
            get
            {
                return _NameArea;
            }

            // Reading NameArea and assigning the result back wraps it a second time, because the
            // setter always adds the start and end resources.
            set
            {
                // Concatenation with a null value still yields the start and end resources,
                // because string concatenation treats null as empty.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;

                base.RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Gets the current icon of the workspace
        /// </summary>
        /// <example>
        /// var workspaceImage = viewModel.WorkspaceImage;
        /// </example>
        public string WorkspaceImage
        {
            // The same fixed pack image path that is passed to the base constructor.
            get { return "/SICom;component/Images/16x16/Configuration.png"; }
        }

        /// <summary>
        /// Gets the current path icon of the workspace
        /// </summary>
        /// <example>
        /// var toolTipImage = viewModel.ToolTipImage;
        /// </example>
        public string ToolTipImage
        {
            // Read from the resources on each call.
            get { return Resources.ImageToolTipConfiguration; }
        }

        /// <summary>
        /// Gets and sets the current progress message
        /// </summary>
        /// <example>
        /// var progressMessage = viewModel.ProgressMessage;
        /// viewModel.ProgressMessage = "This is a string";
        /// </example>
        public string ProgressMessage
        {
            // Starts as the configuration-load resource text from the field initializer.
            get
            {
                return _ProgressMessage;
            }

            // Nothing in this class assigns ProgressMessage after construction; it is set through
            // this property from outside.
            set
            {
                _ProgressMessage = value;

                base.RaisePropertyChanged("ProgressMessage");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item nodes collection
        /// </summary>
        /// <example>
        /// var nodes = viewModel.Nodes;
        /// viewModel.Nodes = new MainViewModelNode().FirstLevel;
        /// </example>
        public ObservableCollection<INode> Nodes
        {
            // Returns the collection built by LoadMainNode. Its first element is always the
            // equipment root node, which every tree walk in this class casts to
            // EquipmentNodeViewModel and reads as _Nodes[0].
            get
            {
                return _Nodes;
            }

            // Replacing the collection changes what _Nodes[0] refers to in every later tree walk,
            // so the new collection must also start with an EquipmentNodeViewModel.
            set
            {
                _Nodes = value;

                base.RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item collection
        /// </summary>
        /// <example>
        /// var configurationAtomItem = viewModel.ConfigurationAtomItemOutputsBusinessF;
        /// viewModel.ConfigurationAtomItemOutputsBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>();
        /// </example>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemOutputsBusinessF
        {
            // Each read builds a new collection filtered from the shared item list. Bindings
            // therefore only see changes when PropertyChanged is raised for this name, which is
            // why SelectNode and LoadConfigurationsToImport raise all eight filtered names.
            // Reading it before InitData throws, because Where is given a null source.
            get
            {
                // Keeps only items whose output sub-item is not null, in the order of the shared
                // list, which SelectNode keeps sorted by Position.
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomSubItemOutputBusinessF != null));
            }

            // Every one of the eight filtered properties writes this same backing field. Assigning
            // any of them replaces the source for all filtered views, but only its own name is
            // announced.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessF");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item demand collection
        /// </summary>
        /// <example>
        /// var configurationAtomItem = viewModel.ConfigurationAtomItemDemandsBusinessF;
        /// viewModel.ConfigurationAtomItemDemandsBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>();
        /// </example>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemDemandsBusinessF
        {
            // Keeps only items whose demand sub-item is not null.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomSubItemDemandBusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessF");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item state collection
        /// </summary>
        /// <example>
        /// var configurationAtomItem = viewModel.ConfigurationAtomItemStatesBusinessF;
        /// viewModel.ConfigurationAtomItemStatesBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>();
        /// </example>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemStatesBusinessF
        {
            // Keeps only items whose state sub-item is not null. These are the mask-events items
            // that CompleteConfigurationsToExport writes as ConfigurationSubItemState.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomSubItemStateBusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemStatesBusinessF");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item channel collection
        /// </summary>
        /// <example>
        /// var configurationAtomItem = viewModel.ConfigurationAtomItemChannelsBusinessF;
        /// viewModel.ConfigurationAtomItemChannelsBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>();
        /// </example>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemChannelsBusinessF
        {
            // Keeps only items whose channel sub-item is not null.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomSubItemChannelBusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessF");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item dnp3.
        /// </summary>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemDNP3BusinessF
        {
            // Keeps only items whose DNP3 list is not null.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomItemListDNP3BusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessF");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom dnp3 analog business f.
        /// </summary>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemDNP3AnalogBusinessF
        {
            // Keeps only items whose DNP3 analog list is not null.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomItemListDNP3AnalogBusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessF");
            }
        }


        /// <summary>
        /// Gets and sets the current configuration atom item name value.
        /// </summary>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemNameValueBusinessF
        {
            // Keeps only items whose name/value sub-item is not null.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomSubItemNameValueBusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessF");
            }
        }

        /// <summary>
        /// Gets and sets the current configuration atom item relay model
        /// </summary>
        /// <example>
        /// var configurationAtomItem = viewModel.ConfigurationAtomItemRelayModelBusinessF;
        /// viewModel.ConfigurationAtomItemRelayModelBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>();
        /// </example>
        public ObservableCollection<ConfigurationAtomItemBusinessFViewModel> ConfigurationAtomItemRelayModelBusinessF
        {
            // Keeps only items whose relay model sub-item is not null.
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.Where(x => x.ConfigurationAtomSubItemRelayModelBusinessF != null));
            }

            // Replaces the shared item list for all eight views but notifies only this name.
            set
            {
                _ConfigurationAtomItemBusinessF = value;

                base.RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessF");
            }
        }

        /// <summary>
        /// Gets the current configurations user update counter
        /// </summary>
        /// <example>
        /// var amountUserUpdates = viewModel.AmountUserUpdates;
        /// </example>
        public int AmountUserUpdates
        {
            // Holds the last total computed by CheckUserUpdates; ConfigurationsRefresh resets it
            // to zero. No PropertyChanged is raised when it changes, so bindings do not refresh on
            // their own.
            get
            {
                return _AmountUserUpdates;
            }
        }

        /// <summary>
        /// Gets and sets the current value of the permission
        /// </summary>
        /// <example>
        /// viewModel.PermissionValue = "Allowed";
        /// </example>
        public string PermissionValue
        {
            // Set by every CheckRibbonStatus call from the equipment's HasSettings flag to the
            // allowed or not-allowed resource text.
            get
            {
                return _PermissionValue;
            }

            // Raises PropertyChanged on every assignment, even when the text is unchanged.
            set
            {
                _PermissionValue = value;

                base.RaisePropertyChanged("PermissionValue");
            }
        }

        /// <summary>
        /// Gets and sets if the application is busy
        /// </summary>
        /// <example>
        /// viewModel.IsSpin = true;
        /// </example>
        public bool IsSpin
        {
            // FreeData also reads the backing field to decide whether pending read requests must
            // be stopped before they are deleted.
            get
            {
                return _IsSpin;
            }

            // Node_SelectedItem sets it to true and back to false around its work, and the
            // constructor clears it.
            set
            {
                _IsSpin = value;

                base.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Gets and sets the current visibility Panel configurations
        /// </summary>
        /// <example>
        /// viewModel.VisibilityPanelConfigurations = Visibility.Visible;
        /// </example>
        public Visibility VisibilityPanelConfigurations
        {
            // Starts collapsed. It becomes visible on the AskLoad start path, on any tree
            // selection and on a successful import.
            get
            {
                return _VisibilityPanelConfigurations;
            }

            // Nothing in this class collapses the panel again once it has been shown.
            set
            {
                _VisibilityPanelConfigurations = value;

                base.RaisePropertyChanged("VisibilityPanelConfigurations");
            }
        }

        /// <summary>
        /// Gets and sets the current property that stop mvvm
        /// </summary>
        /// <example>
        /// viewModel.Fix = true;
        /// </example>
        public bool Fix
        {
            // Starts true. It is false while an item's drop-down is open and true again when the
            // drop-down closes, through the two drop-down event handlers.
            get
            {
                return _Fix;
            }

            // Raises PropertyChanged each time a drop-down opens or closes.
            set
            {
                _Fix = value;

                base.RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// Gets and sets the file name
        /// </summary>
        /// <example>
        /// viewModel.FileName = "Configuration.sec";
        /// </example>
        public string FileName
        {
            // Export writes the backing field _FileName directly, so selecting a file does not
            // raise PropertyChanged for FileName.
            get
            {
                return _FileName;
            }

            // CompleteConfigurationsToExport writes the file at _FileName and then clears it, so
            // this value only holds a path between the file dialog and the end of the export.
            set
            {
                _FileName = value;

                base.RaisePropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Gets and sets the current status of button
        /// </summary>
        /// <example>
        /// viewModel.VisibilityChanged = Visibility.Visible;
        /// </example>
        public Visibility VisibilityChanged
        {
            // Becomes visible when import loads values and collapses after a refresh, a successful
            // write, an export or when the last open item is closed.
            get
            {
                return _VisibilityChanged;
            }

            // Several of those paths run on the engine's progress callback, through
            // LoadWriteConfiguration's dispatcher block or through SelectNode.
            set
            {
                _VisibilityChanged = value;

                base.RaisePropertyChanged("VisibilityChanged");
            }
        }

        #endregion

        #endregion

        #region Methods
        #region ApplicationViewModel

        /// <summary>
        /// The initial data
        /// </summary>
        /// <example>
        /// viewModel.InitData(); 
        /// </example>
        public void InitData()
        {
            // The tree is built first because both the AskLoad loop below and every later tree
            // walk read _Nodes[0].
            this.LoadMainNode();

            // The item list must exist before SelectNode runs, since SelectNode searches and adds
            // to it. Creating it here also discards any items from an earlier call.
            _ConfigurationAtomItemBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>();

            // From here on, every engine progress event reaches SIComEngine_ProgressChanged.
            // FreeData removes this subscription.
            _SIComEngine.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(this.SIComEngine_ProgressChanged);

            // selected is the value stored under the DefaultLoadConfigurations user setting key.
            var selected = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultLoadConfigurations").FirstOrDefault().Value;

            // A null setting takes the else branch: nothing is opened and only export and import
            // are enabled.
            if (selected != null)
            {
                // With the AskLoad setting, every item of every atom is opened at once. Each
                // SelectNode call creates the item view model and queues its read requests;
                // manageFound is false, so items that are already open are left alone.
                if (selected == General.AskLoad)
                {
                    VisibilityPanelConfigurations = Visibility.Visible;
                    // Walks the root's children as atom nodes and their children as item nodes;
                    // the casts assume the tree holds only these node types at these levels.
                    foreach (ConfigurationAtomNodeViewModel node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                    {
                        foreach (ConfigurationAtomItemNodeViewModel nodeConfigurationAtomItem in node.Children)
                        {
                            this.SelectNode(nodeConfigurationAtomItem.SelectedConfigurationAtomItem, false);
                        }
                    }
                }
                else
                {
                    // Any other setting value starts with only export and import enabled. The
                    // return leaves the method at the same point the null branch reaches.
                    CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions);
                    return;
                }
            }
            else
            {
                CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions);
            }
        }

        /// <summary>
        /// This method deletes initial data when the tab is closed
        /// </summary>
        /// <example>
        /// viewModel.FreeData();
        /// </example>
        public void FreeData()
        {
            // Reads are stopped only while the busy flag is set; the stop call runs under the same
            // _Requests lock that the request-building methods use.
            if (_IsSpin)
            {
                lock (_Requests)
                {
                    _Requests.Stop(DefinitionGroup.ReadConfigurationF);
                }
            }

            // Both the read and write groups are deleted whether or not they hold pending
            // requests.
            _Requests.Delete(DefinitionGroup.ReadConfigurationF);
            _Requests.Delete(DefinitionGroup.WriteConfigurationF);

            // A new delegate for the same target and method compares equal to the one added in
            // InitData, so this removes that subscription.
            _SIComEngine.ProgressChanged -= new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(this.SIComEngine_ProgressChanged);

            // After these assignments any method that uses the engine, the requests or the
            // equipment data fails. CheckRibbonStatusAsync is the only method here that checks
            // _EquipmentData for null, which keeps the SelectedTab getter working after this call.
            _SIComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        /// <summary>
        /// Method that execute the refresh operation
        /// </summary>
        /// <example>
        /// viewModel.ConfigurationsRefresh();
        /// </example>
        public void ConfigurationsRefresh()
        {
            // Errors and user-edit counts restart from zero so that the new reads alone decide the
            // ribbon state. The read request counters are not reset here.
            _AmountErrors = 0;
            _AmountUserUpdates = 0;
            // SelectNode sets the cursor back to Arrow after its own checks, so the wait cursor
            // only lasts until the first item is processed.
            Mouse.OverrideCursor = Cursors.Wait;
            // Emptying the list makes SelectNode find no existing view model for any item, so each
            // loaded item gets a fresh view model and a new read request.
            _ConfigurationAtomItemBusinessF.Clear();
            VisibilityChanged = Visibility.Collapsed;
            // Only item nodes whose IsLoaded flag is true are reopened; items never opened in the
            // tree stay closed.
            foreach (ConfigurationAtomNodeViewModel node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                foreach (ConfigurationAtomItemNodeViewModel nodeConfigurationAtomItem in node.Children)
                {
                    if (nodeConfigurationAtomItem.IsLoaded)
                    {
                        this.SelectNode(nodeConfigurationAtomItem.SelectedConfigurationAtomItem, false);
                    }
                }
            }

            // Reads are only queued here; responses arrive later through the engine events.
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Method that execute the send operation
        /// </summary>
        /// <example>
        /// viewModel.ConfigurationsSend();
        /// </example>
        public void ConfigurationsSend()
        {
            // selected is the value stored under the DefaultAskConfirmationConfigurations user
            // setting key.
            var selected = _UserSettingHelper.UserSettings.Where(x => x.Key == "DefaultAskConfirmationConfigurations").FirstOrDefault().Value;

            bool? confirm;
            // A missing setting is treated like AskConfirmation; any other value sends without
            // calling AskSendConfirmation.
            if (selected != null)
            {
                if (selected == General.AskConfirmation)
                {
                    // AskSendConfirmation writes AskConfirmation back to the user settings and
                    // raises UpdatedUserSettings before returning.
                    confirm = AskSendConfirmation();
                }
                else
                {
                    confirm = true;
                }
            }
            else
            {
                confirm = AskSendConfirmation();
            }

            // The nullable result is checked for both a value and true, so a null result would
            // skip the send just like false.
            if (confirm.HasValue && confirm.Value)
            {
                // Builds and queues the write packages; results come back through
                // LoadWriteConfiguration.
                this.RequestWiriteConfigurationsToEngine();
            }
        }

        /// <summary>
        /// Method that execute the set Initial values
        /// </summary>
        /// <example>
        /// viewModel.ConfigurationsSetInitialValues();
        /// </example>
        public void ConfigurationsSetInitialValues()
        {
            // Each open item view model resets its own values; the ribbon is not updated here.
            this.LoadDefaultConfiguration();
        }

        /// <summary>
        /// Method that execute the export operation
        /// </summary>
        /// <example>
        /// viewModel.ConfigurationsExport();
        /// </example>
        public void ConfigurationsExport()
        {
            try
            {
                // CheckFileExists and OverwritePrompt are both off because an existing file is
                // merged: CheckFile reads it, keeps its other sections and replaces only the
                // configuration items.
                ISaveFileDialog dialog = ServiceLocator.Resolve<ISaveFileDialog>();
                dialog.CheckFileExists = false;
                dialog.OverwritePrompt = false;
                dialog.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
                dialog.Filter = Resources.FileFilterConfiguration;
                // The suggested name joins the alias, or the equipment name when the alias is
                // null, with the model and the extension resource. For example alias "A1" and
                // model "M" give "A1M" followed by the extension.
                if (_EquipmentData.EquipmentNameAlias != null)
                {
                    dialog.FileName = _EquipmentData.EquipmentNameAlias + _EquipmentData.Model + Resources.ExtensionSec;
                }
                else
                {
                    dialog.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model + Resources.ExtensionSec;
                }

                // The flag is raised before the dialog opens. LoadReadConfiguration checks it when
                // the last read response arrives and then writes the file. Cancel, a failed file
                // check and any exception clear it.
                this._ConfToSave = true;

                // Only an OK result continues; any other dialog result counts as a cancel.
                if (_DialogService.ShowSaveFileDialog(this._Parent, dialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // All options are disabled while the file is checked and every item is
                    // reopened for reading.
                    this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);
                    this._FileName = dialog.FileName;
                    // A false result means the file could not be used (an equipment mismatch or a
                    // read failure, already reported to the user), so no export will run when the
                    // reads complete.
                    if (!this.LoadConfigurationsToExport(this._FileName))
                    {
                        this._ConfToSave = false;
                    }
                }
                else
                {
                    this._ConfToSave = false;
                }

                // This runs right after the reads are queued, so all options come back on at once.
                // When the last read response arrives, LoadReadConfiguration sets the ribbon again
                // from the error and edit counts.
                CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions);
            }
            catch (Exception)
            {
                // Any exception clears the pending export, shows the Error3 warning and enables
                // all options.
                this._ConfToSave = false;
                WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsError3);
                _DialogService.ShowDialog<WarningWindow>(this._Parent, warningDialog);
                warningDialog.Dispose();
                CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions);
            }
        }

        /// <summary>
        /// Method that execute the import operation
        /// </summary>
        /// <example>
        /// viewModel.ConfigurationsImport();
        /// </example>
        public void ConfigurationsImport()
        {
            // valid ends up true only when the file deserializes and its ConfigurationItems list
            // is not null.
            bool valid = false;

            try
            {
                IOpenFileDialog dialog = ServiceLocator.Resolve<IOpenFileDialog>();
                dialog.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
                dialog.Filter = Resources.FileFilterConfiguration;

                if (_DialogService.ShowOpenFileDialog(_Parent, dialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // The binder from MainWindowViewModel controls how type names stored in the
                    // file are mapped while the file is deserialized.
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new MainWindowViewModel.ConfigurationFileBinder();
                    // The stream is disposed only after deserialization succeeds; if Deserialize
                    // throws, control goes straight to the catch and its Error4 warning.
                    FileStream stream = new FileStream(dialog.FileName, FileMode.Open);
                    DeviceSetupFileModel tempFile = (DeviceSetupFileModel)formatter.Deserialize(stream);

                    // A file without a configuration item list is ignored without any message,
                    // because every dialog below sits inside the valid branch.
                    if (tempFile.ConfigurationItems == null)
                    {
                        valid = false;
                    }
                    else
                    {
                        valid = true;
                    }

                    stream.Dispose();

                    if (valid)
                    {
                        // Files that hold other kinds of device setup data but have
                        // IsConfigurations false are refused with the Error9 warning.
                        if (tempFile.IsConfigurations)
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            // The import succeeds only when the file's equipment name, model and
                            // version id match this equipment; a mismatch returns false and shows
                            // the Error5 warning.
                            if (this.LoadConfigurationsToImport(tempFile))
                            {
                                Mouse.OverrideCursor = Cursors.Arrow;
                                InfoWindowViewModel infoDialog = new InfoWindowViewModel(Resources.XamlTitleApp, Resources.MessageConfigurationLoadSuccessfully);
                                // Marks the workspace as changed, since the imported values have
                                // not been sent to the equipment.
                                VisibilityChanged = Visibility.Visible;
                                _DialogService.ShowDialog<InfoWindow>(_Parent, infoDialog);
                                infoDialog.Dispose();
                            }
                            else
                            {
                                Mouse.OverrideCursor = Cursors.Arrow;
                                WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsError5);
                                _DialogService.ShowDialog<WarningWindow>(_Parent, warningDialog);
                                warningDialog.Dispose();
                            }
                        }
                        else
                        {
                            Mouse.OverrideCursor = Cursors.Arrow;
                            WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsError9);
                            // VisibilityChanged becomes visible here even though the file was
                            // refused and nothing was imported.
                            VisibilityChanged = Visibility.Visible;
                            _DialogService.ShowDialog<WarningWindow>(_Parent, warningDialog);
                            warningDialog.Dispose();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the dialog, the file read, deserialization or the import itself
                // restores the cursor and shows the Error4 warning.
                Mouse.OverrideCursor = Cursors.Arrow;
                WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsError4);
                _DialogService.ShowDialog<WarningWindow>(_Parent, warningDialog);
                warningDialog.Dispose();
            }
        }

        /// <summary>
        /// Method that check ribbon
        /// </summary>
        /// <param name="statusSelector">Status of type Configuration Atom ViewModel</param>
        /// <example>
        /// viewModel.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);
        /// </example>
        private void CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum statusSelector)
        {
            // Sets the five configuration option flags from the selector. Disabled turns all five
            // off and Enabled turns all five on. DisabledPartial leaves only export and import on,
            // and EnabledPartial turns on everything except send. Send is therefore only enabled
            // by the Enabled case, which CheckUserUpdates selects when there are no errors and at
            // least one user edit.
            switch (statusSelector)
            {
                case ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions:
                    _RibbonStatus.CanRefreshConfiguration = false;
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanConfigurationSetInitialValues = false;
                    _RibbonStatus.CanExportConfiguration = false;
                    _RibbonStatus.CanImportConfiguration = false;
                    break;
                case ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions:
                    _RibbonStatus.CanRefreshConfiguration = true;
                    _RibbonStatus.CanSendConfiguration = true;
                    _RibbonStatus.CanConfigurationSetInitialValues = true;
                    _RibbonStatus.CanExportConfiguration = true;
                    _RibbonStatus.CanImportConfiguration = true;
                    break;
                case ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions:
                    _RibbonStatus.CanRefreshConfiguration = false;
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanConfigurationSetInitialValues = false;
                    _RibbonStatus.CanExportConfiguration = true;
                    _RibbonStatus.CanImportConfiguration = true;
                    break;
                case ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions:
                    _RibbonStatus.CanRefreshConfiguration = true;
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanConfigurationSetInitialValues = true;
                    _RibbonStatus.CanExportConfiguration = true;
                    _RibbonStatus.CanImportConfiguration = true;
                    break;
            }

            // Permission text is refreshed on every call, whichever selector is used.
            PermissionValue = _EquipmentData.HasSettings ? Resources.XamlPermissionAllowed : Resources.XamlPermissionNotAllowed;

            // The same local copy of the handler is used as in SelectedTab; subscribers receive
            // the shared ribbon status instance, not a copy.
            EventHandler<RibbonStatusEventArgs> handler = ChangedRibbonStatus;

            if (handler != null)
            {
                handler(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Method that check ribbon
        /// </summary>
        /// <example>
        /// viewModel.CheckRibbonStatusAsync();
        /// </example>
        private void CheckRibbonStatusAsync()
        {
            // Runs synchronously on the calling thread. The null check keeps the SelectedTab
            // getter working after FreeData has set _EquipmentData to null. It changes the three
            // capability flags without raising ChangedRibbonStatus.
            if (this._EquipmentData != null)
            {
                this._RibbonStatus.CanViewSettings = _EquipmentData.HasSettings;
                this._RibbonStatus.CanChangeModel = _EquipmentData.HasChangeName;
                this._RibbonStatus.CanChangeAccess = _EquipmentData.HasChangeAccess;
            }
        }

        /// <summary>
        /// Method that loads all state configuration item
        /// </summary>
        /// <example>
        /// viewModel.LoadMainNode();
        /// </example>
        private void LoadMainNode()
        {
            // The old collection is emptied before it is replaced, so any view still holding it
            // shows an empty tree.
            if (this._Nodes != null)
            {
                this._Nodes.Clear();
            }

            this._Nodes = new ObservableCollection<INode>();
            
            // One root node is built for the equipment; it builds its own atom and item children
            // from the equipment data.
            EquipmentNodeViewModel node = new EquipmentNodeViewModel(DefinitionGroup.ConfigurationF, NodeSelector.ConfigurationAtom, this._EquipmentData);
            // Tree selections come back through Node_SelectedItem, which opens items or toggles
            // expansion.
            node.SelectedItem += new EventHandler<NodeSelectorEventArgs>(this.Node_SelectedItem);

            this._Nodes.Add(node);
            ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode();
            // The root starts expanded so that the atom nodes are visible at once.
            _Nodes[0].IsExpanded = true;

            // The backing field was assigned directly, bypassing the Nodes setter, so the change
            // is announced here.
            base.RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Method that selects a configuration atom item
        /// </summary>
        /// <param name="selectedConfigurationAtomItem">Respecting configuration atom item</param>
        /// <param name="manageFound">Manage if remove a found item</param>
        /// <example>
        /// viewModel.SelectNode(new ConfigurationAtomItem(), true);
        /// </example>
        private void SelectNode(ConfigurationAtomItem selectedConfigurationAtomItem, bool manageFound)
        {
            // For name/value, demand, relay model, DNP3 and DNP3 analog items that have no
            // sub-items yet, the method first fetches the atom from the service for this
            // equipment. It then polls every 25 ms on the calling thread until the selected item's
            // sub-item count equals the count of the matching item in the fetched atom.
            ConfigurationAtom configurationAtomLoad = null;
            // The wait cursor covers only this polling step; it is set back to Arrow before the
            // view model work below.
            Mouse.OverrideCursor = Cursors.Wait;

            // Item types are compared as strings: the result of Type.ToString() against the
            // identifier resources.
            if (selectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue
                || selectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand
                || selectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel
                || selectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3
                || selectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3Analog)
            {
                // Items that already have sub-items skip the lookup and the wait entirely.
                if (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() == 0)
                {
                    // The service is resolved from the IoC factory under the equipment name, and
                    // the atom is looked up by the id of the item's atom.
                    configurationAtomLoad = IoCFactory.Resolve<IConfigurationAtomService>(this._EquipmentData.EquipmentName).FindConfigurationAtomById(selectedConfigurationAtomItem.ConfigurationAtom.Id);

                    // Every item in the fetched atom is checked by id; only the matching one
                    // starts the wait.
                    for (int i = 0; i < configurationAtomLoad.ConfigurationAtomItems.Count(); i++)
                    {
                        if (selectedConfigurationAtomItem.Id == configurationAtomLoad.ConfigurationAtomItems[i].Id)
                        {
                            // The loop only exits when the counts match. The selected item must
                            // therefore receive its sub-items from outside this method while the
                            // thread sleeps.
                            while (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() != configurationAtomLoad.ConfigurationAtomItems[i].ConfigurationAtomSubItems.Count())
                            {
                                System.Threading.Thread.Sleep(25);
                            }
                        }
                    }
                }
            }

            // This also cancels any wait cursor a caller set before calling SelectNode.
            Mouse.OverrideCursor = Cursors.Arrow;

            // Whether a view model already exists for this item id decides between opening the
            // item and, when manageFound is true, closing it.
            var temporalConfigurationAtomItemBusinessFViewModel = _ConfigurationAtomItemBusinessF.Where(x => x.SelectedConfigurationAtomItem.Id == selectedConfigurationAtomItem.Id).FirstOrDefault();

            if (temporalConfigurationAtomItemBusinessFViewModel == null)
            {
                // The view model is created with the third argument false;
                // LoadConfigurationsToImport passes true for items built from a file.
                temporalConfigurationAtomItemBusinessFViewModel = new ConfigurationAtomItemBusinessFViewModel(selectedConfigurationAtomItem, this._EquipmentData, false);
                // The four handlers pass user edits, drop-down open and close, and close requests
                // from the item back to this workspace.
                temporalConfigurationAtomItemBusinessFViewModel.ConfigurationItemUserUpdated += new EventHandler(this.ConfigurationAtomItem_UserUpdated);
                temporalConfigurationAtomItemBusinessFViewModel.ConfigurationItemDropDownOpen += new EventHandler(this.ConfigurationAtomItem_DropDownOpen);
                temporalConfigurationAtomItemBusinessFViewModel.ConfigurationItemDropDownClose += new EventHandler(this.ConfigurationAtomItem_DropDownClose);
                temporalConfigurationAtomItemBusinessFViewModel.ConfigurationItemClose += new EventHandler<ConfigurationAtomItemEventArgs>(this.ConfigurationAtomItem_Close);
                _ConfigurationAtomItemBusinessF.Add(temporalConfigurationAtomItemBusinessFViewModel);
                // The list is replaced by a new collection sorted by Position, so the filtered
                // views list items in position order and not in opening order.
                _ConfigurationAtomItemBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.OrderBy(x => x.Position).ToList());
                
                // All eight filtered names are raised because each getter builds a new filtered
                // collection and the new item may belong to any of them.
                base.RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemStatesBusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessF");
                base.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessF");

                // The read request is queued only after the view model is in the list, because its
                // failure path finds the view model there by id to show the error.
                this.RequestReadConfigurationItemToEngine(selectedConfigurationAtomItem);
            }
            else
            {
                // Only ConfigurationAtomItem_Close passes true; for every other caller, selecting
                // an item that is already open does nothing.
                if (manageFound)
                {
                    // Removes the item view model; the next line tells the root node to update
                    // this item with a null response.
                    _ConfigurationAtomItemBusinessF.Remove(temporalConfigurationAtomItemBusinessFViewModel);

                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(null, selectedConfigurationAtomItem.Id);
                    // With no open items left, the changed marker is hidden and only export and
                    // import stay enabled.
                    if (_ConfigurationAtomItemBusinessF.Count == 0)
                    {
                        VisibilityChanged = Visibility.Collapsed;
                        CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledPartialConfigurationsOptions);
                    }
                    else
                    {
                        // While read errors are counted, send stays disabled; otherwise the
                        // remaining items' edits decide.
                        if (_AmountErrors == 0)
                        {
                            CheckUserUpdates();
                        }
                        else
                        {
                            CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
                        }
                    }

                    // All eight filtered names are raised so the closed item disappears from
                    // whichever view listed it.
                    base.RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemStatesBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessF");
                }
            }
        }

        /// <summary>
        /// Method that loads a read configuration item response 
        /// </summary>
        /// <param name="name">The name of channel</param>
        /// <param name="responses">All the responses</param>
        /// <example>
        /// viewModel.LoadReadConfiguration(this._Results[i].Name, new CommandResponses());
        /// </example>
        private void LoadReadConfiguration(string name, CommandResponses responses)
        {
            // The counter goes up for every read-group progress event, even when no matching
            // response or data is found. The batch is complete once it equals the total added up
            // by RequestReadConfigurationItemToEngine. For example, two items that queue 3 and 2
            // requests give a total of 5, and the fifth event completes the batch.
            _CurrentReadRequests++;

            // The response is chosen by the name carried in the progress event; when several share
            // a name, the first is used.
            CommandResponse response = responses.Where(x => x.Name == name).FirstOrDefault();

            // A response without configuration item data only advances the counter.
            if (response != null && response.DataConfigurationItem != null)
            {
                var temporalConfigurationAtomItemBusinessFViewModel = _ConfigurationAtomItemBusinessF.Where(x => x.SelectedConfigurationAtomItem.Id == response.DataConfigurationItem.Id).FirstOrDefault();
                // A response for an item that has been closed in the meantime is skipped, but its
                // error flag is still counted below.
                if (temporalConfigurationAtomItemBusinessFViewModel != null)
                {
                    // The item view model applies the read values, and the next line updates that
                    // item's tree node with the response.
                    temporalConfigurationAtomItemBusinessFViewModel.LoadRead(response);
                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(response, temporalConfigurationAtomItemBusinessFViewModel.SelectedConfigurationAtomItem.Id);
                }

                if (response.Error)
                {
                    // Errors add up until ConfigurationsRefresh resets them, so one failed read
                    // keeps send disabled across later reads.
                    _AmountErrors++;
                }
            }

            // Both counters go back to zero so the next batch of reads starts counting afresh.
            if (_TotalReadRequests == _CurrentReadRequests)
            {
                _TotalReadRequests = 0;
                _CurrentReadRequests = 0;

                // Without errors the ribbon follows the user-edit count; with errors everything
                // except send is enabled.
                if (_AmountErrors == 0)
                {
                    CheckUserUpdates();
                }
                else
                {
                    CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
                }

                // A pending export is written only once all reads have completed, so the file
                // holds the values just read. The flag is cleared afterwards so later read batches
                // do not export again.
                if (_ConfToSave)
                {
                    this.CompleteConfigurationsToExport();
                    _ConfToSave = false;
                }
            }
        }

        /// <summary>
        /// Method that loads a write configuration item response
        /// </summary>
        /// <param name="name">The name of channel</param>
        /// <param name="responses">All the responses</param>
        /// <example>
        /// viewModel.LoadWriteConfiguration(this._Results[i].Name, new CommandResponses());
        /// </example>
        private void LoadWriteConfiguration(string name, CommandResponses responses)
        {
            // One write response is expected per user-edited item;
            // RequestWiriteConfigurationsToEngine sets the total and resets this counter.
            _CurrentWriteRequests++;

            // isNeedReset is local, so only the item of the response being handled decides which
            // dialog is shown when the batch completes.
            bool isNeedReset = false;

            // Write responses are looked up in the ResponsesWriteConfigurationItems list, not in
            // the responses themselves as the read path does.
            CommandResponse response = responses.ResponsesWriteConfigurationItems.Where(x => x.Name == name).FirstOrDefault();

            // The completion check below only runs when a response with this name was found.
            if (response != null)
            {
                if (response.DataWriteOperationConfiguration != null)
                {
                    var temporalConfigurationAtomItemBusinessFViewModel = _ConfigurationAtomItemBusinessF.Where(x => x.SelectedConfigurationAtomItem.Id == response.DataWriteOperationConfiguration.Id).FirstOrDefault();
                    if (temporalConfigurationAtomItemBusinessFViewModel != null)
                    {
                        // The item view model applies the write result and sets IsNeedReset, which
                        // is read next.
                        temporalConfigurationAtomItemBusinessFViewModel.LoadWrite(response);

                        if (temporalConfigurationAtomItemBusinessFViewModel.IsNeedReset)
                        {
                            isNeedReset = true;
                        }
                    }
                }

                // Once the last expected write response has arrived, dialogs are shown through the
                // application dispatcher.
                if (_TotalWriteRequests == _CurrentWriteRequests)
                {
                    // Invoke blocks until the dialog code has run, so the ribbon update after it
                    // waits for the user to close the dialog.
                    Application.Current.Dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        new Action(
                            () =>
                            {
                                // Only the final response's error flag decides between the success
                                // dialogs and the operation-not-supported error.
                                if (response.Error == false)
                                {
                                    // After a successful write the changed marker is hidden.
                                    VisibilityChanged = Visibility.Collapsed;

                                    // The reset warning replaces the plain success message when
                                    // the final item reports that the equipment needs a reset.
                                    if (isNeedReset)
                                    {
                                        WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsWarning13);
                                        _DialogService.ShowDialog<WarningWindow>(this._Parent, warningDialog);
                                        warningDialog.Dispose();
                                    }
                                    else
                                    {
                                        InfoWindowViewModel infoDialog = new InfoWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsInfo13);
                                        _DialogService.ShowDialog<InfoWindow>(this._Parent, infoDialog);
                                        infoDialog.Dispose();
                                    }
                                }
                                else
                                {
                                    ErrorWindowViewModel errorDialog = new ErrorWindowViewModel(Resources.XamlTitleApp, Resources.MessageOperationNotSupported);
                                    _DialogService.ShowDialog<ErrorWindow>(this._Parent, errorDialog);
                                    errorDialog.Dispose();
                                }
                            }));

                    // The ribbon ends with everything but send enabled, whatever the result. Send
                    // stays off until a new user edit triggers CheckUserUpdates.
                    CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
                }
            }
         
        }

        /// <summary>
        /// Method that loads the current configurations RAM
        /// </summary>
        /// <example>
        /// viewModel.LoadDefaultConfiguration();
        ///</example>
        private void LoadDefaultConfiguration()
        {
            // Each open item view model loads its own defaults; items that are not open are not
            // touched.
            foreach (ConfigurationAtomItemBusinessFViewModel configurationAtomItemViewModel in _ConfigurationAtomItemBusinessF)
            {
                configurationAtomItemViewModel.LoadDefaultConfiguration();
            }
        }

        /// <summary>
        /// Stores the ask confirmation user setting and confirms the send
        /// </summary>
        /// <returns>Always true</returns>
        /// <example>
        /// viewModel.AskSendConfirmation();
        /// </example>
        private bool? AskSendConfirmation()
        {
            // No dialog is shown. The method writes the AskConfirmation value back to the user
            // settings and raises UpdatedUserSettings so that its owner can react to the stored
            // change.
            bool? confirm = true;
            _UserSettingHelper.UpdateUserSetting("DefaultAskConfirmationConfigurations", General.AskConfirmation);
            // The handler is copied to a local before the null check, as elsewhere in this class.
            EventHandler handler = UpdatedUserSettings;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }

            return confirm;
        }

        /// <summary>
        /// Checks if the object has been updated by user
        /// </summary>
        /// <example>
        /// viewModel.CheckUserUpdates();
        /// </example>
        private void CheckUserUpdates()
        {
            // Adds up the edit counts of every open item. For example items with 0, 2 and 1 edits
            // give 3, which enables all options including send; a total of 0 enables everything
            // except send.
            _AmountUserUpdates = _ConfigurationAtomItemBusinessF.Sum(x => x.AmountUserUpdates);

            if (_AmountUserUpdates == 0)
            {
                CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
            }
            else
            {
                CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledConfigurationsOptions);
            }
        }

        /// <summary>
        /// This method makes the request configuration to the engine
        /// </summary>
        /// <param name="selectedConfigurationAtomItem">Item</param>
        /// <example>
        /// viewModel.RequestReadConfigurationItemToEngine(new ConfigurationAtomItem());
        /// </example>
        private void RequestReadConfigurationItemToEngine(ConfigurationAtomItem selectedConfigurationAtomItem)
        {
            // The request object reports through requestCount how many requests it queued for this
            // item; each of these produces one read progress event.
            int requestCount = 0;
            bool addResult;

            // Packages are added under the lock on _Requests, the same lock used by FreeData and
            // the write path.
            lock (_Requests)
            {
                addResult = _Requests.AddPackageReadConfigurations(selectedConfigurationAtomItem, out requestCount);
            }

            // When the package cannot be added, the item shows the Error6 text and its tree node
            // is updated by id. The total is left unchanged, so no response is waited for.
            if (addResult == false)
            {
                var temporalConfigurationAtomItemViewModel = _ConfigurationAtomItemBusinessF.Where(x => x.SelectedConfigurationAtomItem.Id == selectedConfigurationAtomItem.Id).FirstOrDefault();
                if (temporalConfigurationAtomItemViewModel != null)
                {
                    temporalConfigurationAtomItemViewModel.LoadConfigurationItemError(Resources.XamlWindowConfigurationsError6);
                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(selectedConfigurationAtomItem.Id);
                }
            }
            else
            {
                // The total grows with each item opened, so several items opened one after another
                // complete as one batch in LoadReadConfiguration.
                _TotalReadRequests += requestCount;
            }
        }

        /// <summary>
        /// This method makes the request configurations to the engine
        /// </summary>
        /// <example>
        /// viewModel.RequestWiriteConfigurationsToEngine();
        /// </example>
        private void RequestWiriteConfigurationsToEngine()
        {
            // All options are disabled while writing; LoadWriteConfiguration enables them again
            // when the last response arrives.
            CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);

            _CurrentWriteRequests = 0;
            // One write response is expected for each user-edited item; the total is lowered below
            // for each item whose package cannot be added.
            _TotalWriteRequests = _ConfigurationAtomItemBusinessF.Where(x => x.IsUserUpdated).Count();

            lock (_Requests)
            {
                // Earlier write packages are deleted before the new ones are added, within the
                // same lock.
                _Requests.Delete(DefinitionGroup.WriteConfigurationF);

                bool addResult;
                // Only items marked IsUserUpdated are written.
                foreach (ConfigurationAtomItemBusinessFViewModel itemConfigurationItemViewModel in _ConfigurationAtomItemBusinessF.Where(x => x.IsUserUpdated))
                {
                    // Each AddPackageWriteConfigurations result is negated, so addResult is true
                    // when the package could not be added. An item whose type matches none of the
                    // checks below keeps false and takes the progress branch.
                    addResult = false;

                    // Each type sends its own data property: Data for outputs, then DataDemand,
                    // DataMaskEvent, DataChannel, DataNameValue, DataRelayModel, DataDNP3 and
                    // DataDNP3Analog.
                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.Data);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDemand);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataMaskEvent);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataChannel);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataNameValue);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataRelayModel);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDNP3);
                    }

                    if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3Analog)
                    {
                        addResult = !_Requests.AddPackageWriteConfigurations(itemConfigurationItemViewModel.SelectedConfigurationAtomItem, itemConfigurationItemViewModel.DataDNP3Analog);
                    }

                    // Finds the view model for this item again by id in the shared list, to show
                    // either the error or the progress state.
                    var temporalConfigurationAtomItemViewModel = _ConfigurationAtomItemBusinessF.Where(x => x.SelectedConfigurationAtomItem.Id == itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Id).FirstOrDefault();
                    // Here true means the package could not be added, so the item shows the Error7
                    // text and its tree node is updated.
                    if (addResult)
                    {
                        if (temporalConfigurationAtomItemViewModel != null)
                        {
                            temporalConfigurationAtomItemViewModel.LoadConfigurationItemError(Resources.XamlWindowConfigurationsError7);
                            ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Id);
                            // Decrementa en uno las request totales ya que fallo la operacion de agregar el paquete,
                            //  de este, pasa un comando como lo es el caso de add bits y luego falla el add settingchunk,
                            // ahora solo pasara 2 comandos pero la response solo llega por uno asi que se bloqua el visto del
                            // ribbon
                            this._TotalWriteRequests -= 1;
                        }
                    }
                    else
                    {
                        // Queued items switch to their progress display until their write response
                        // arrives.
                        if (temporalConfigurationAtomItemViewModel != null)
                        {
                            temporalConfigurationAtomItemViewModel.LoadProgress();
                        }
                    }
                }  

                // The final send package is only added when at least one item write is still
                // expected.
                if (_TotalWriteRequests > 0)
                {
                     addResult = !_Requests.AddPackageSendConfigurations();
                }
            }
        }

        /// <summary>
        /// Method to export configurations data
        /// </summary>
        /// <param name="fileName">File Name</param>
        /// <returns>True   ==> If the configurations data was successfully exported.
        ///          False  ==> If the configurations data was not exported properly.</returns>
        /// <example>
        /// viewModel.LoadConfigurationsToExport(fileName);
        /// </example>
        private bool LoadConfigurationsToExport(string fileName)
        {
            // The initial true values are replaced by CheckFile, which assigns all three out
            // values on every path.
            bool check;
            bool deleteProtectionSettings = true;
            bool deleteDeviceSettings = true;

            // CheckFile also assigns the fileExport field, which CompleteConfigurationsToExport
            // fills and writes once the reads complete.
            check = CheckFile(fileName, out fileExport, out deleteProtectionSettings, out deleteDeviceSettings);

            if (check)
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // Header fields are taken from the connected equipment, so the file is tied to its
                // main version description, version id, model and name.
                fileExport.Version = _EquipmentData.EquipmentMainVersionDescription;
                fileExport.VersionId = _EquipmentData.ProductionEquipmentVersionId;
                fileExport.Model = _EquipmentData.Model;
                fileExport.Equipment = _EquipmentData.EquipmentName;
                fileExport.IsConfigurations = true;
                // Any configuration items from an existing file are replaced;
                // CompleteConfigurationsToExport fills the new list from the open item view
                // models.
                fileExport.ConfigurationItems = new List<ConfigurationAtomItemFileModel>();

                // The two delete flags come from CheckFile and decide whether the protection and
                // hybrid sections of an existing file are cleared.
                if (deleteProtectionSettings){
                    fileExport.IsSettings = false;
                    fileExport.ProtectionTables = null;
                }

                if (deleteDeviceSettings){
                    fileExport.IsHybrids = false;
                    fileExport.HybridSettings = null;
                    fileExport.HybridConfigurationItems = null;
                }

                // Clearing the list makes every SelectNode call below create a fresh view model
                // and queue a read, so the export always carries freshly read values.
                _ConfigurationAtomItemBusinessF.Clear();

                VisibilityChanged = Visibility.Collapsed;

                // Every item of every atom is opened, expanded and selected, so the file covers
                // the whole configuration and not just the items the user opened.
                foreach (ConfigurationAtomNodeViewModel node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                {
                    foreach (ConfigurationAtomItemNodeViewModel nodeConfigurationAtomItem in node.Children)
                    {
                        this.SelectNode(nodeConfigurationAtomItem.SelectedConfigurationAtomItem, false);
                        nodeConfigurationAtomItem.IsExpanded = true;
                        nodeConfigurationAtomItem.IsSelected = true;
                    }

                    node.IsExpanded = true;
                    node.IsSelected = true;
                }
            }

            // A true result only means the reads were queued; the file itself is written later by
            // CompleteConfigurationsToExport.
            return check;
        }

        /// <summary>
        /// Method to export configurations data
        /// </summary>
        /// <returns>True   ==> If the configurations data was successfully exported.
        ///          False  ==> If the configurations data was not exported properly.</returns>
        /// <example>
        /// viewModel.CompleteConfigurationsToExport();
        /// </example>
        private bool CompleteConfigurationsToExport()
        {
            // Builds one file entry per open item with its atom id and item id, plus the sub-item
            // values that belong to its type. Relay model items match none of the branches below
            // and are written with only the two ids.
            ConfigurationAtomItemFileModel itemID;
            foreach (ConfigurationAtomItemBusinessFViewModel configurationAtomItemViewModel in _ConfigurationAtomItemBusinessF)
            {
                itemID = new ConfigurationAtomItemFileModel();
                itemID.ConfigurationId = configurationAtomItemViewModel.SelectedConfigurationAtomItem.ConfigurationAtom.Id;
                itemID.ConfigurationItemId = configurationAtomItemViewModel.SelectedConfigurationAtomItem.Id;

                // Demand items store their level and time.
                if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
                {
                    itemID.ConfigurationSubItemDemand = new ConfigurationAtomSubItemDemandFileModel();
                    itemID.ConfigurationSubItemDemand.LevelDemand = configurationAtomItemViewModel.ConfigurationAtomSubItemDemandBusinessF.LevelDemand;
                    itemID.ConfigurationSubItemDemand.TimeDemand = configurationAtomItemViewModel.ConfigurationAtomSubItemDemandBusinessF.TimeDemand;
                }
                else if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
                {
                    itemID.ConfigurationSubItemOutput = new ConfigurationAtomSubItemOutputFileModel();
                    itemID.ConfigurationSubItemOutput.Name = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.Name;
                    itemID.ConfigurationSubItemOutput.Period = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.Period;
                    itemID.ConfigurationSubItemOutput.SemiPeriod = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SemiPeriod;
                    itemID.ConfigurationSubItemOutput.FirstMemory = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.FirstMemory;
                    itemID.ConfigurationSubItemOutput.SecondMemory = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SecondMemory;
                    itemID.ConfigurationSubItemOutput.ThirdMemory = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.ThirdMemory;
                    itemID.ConfigurationSubItemOutput.FourthMemory = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.FourthMemory;
                    itemID.ConfigurationSubItemOutput.FirstCriterion = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedFirstState.Criterion;
                    itemID.ConfigurationSubItemOutput.SecondCriterion = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedSecondState.Criterion;
                    itemID.ConfigurationSubItemOutput.ThirdCriterion = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedThirdState.Criterion;
                    itemID.ConfigurationSubItemOutput.FourthCriterion = configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedFourthState.Criterion;
                    itemID.ConfigurationSubItemOutput.FirstBitCriterion = (ushort)configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedFirstStateItem.Bit.Value;
                    itemID.ConfigurationSubItemOutput.SecondBitCriterion = (ushort)configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedSecondStateItem.Bit.Value;
                    itemID.ConfigurationSubItemOutput.ThirdBitCriterion = (ushort)configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedThirdStateItem.Bit.Value;
                    itemID.ConfigurationSubItemOutput.FourthBitCriterion = (ushort)configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedFourthStateItem.Bit.Value;
                    // The logic gate value is cast first to ushort and then to int before it is
                    // stored.
                    itemID.ConfigurationSubItemOutput.LogicGate = (int)(ushort)configurationAtomItemViewModel.ConfigurationAtomSubItemOutputBusinessF.SelectedLogicGateResult.Value;
                }
                else if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
                {
                    itemID.ConfigurationSubItemState = new ConfigurationAtomSubItemStateFileModel();
                    // WriteFlags is called before the two event masks are read from the state
                    // sub-item.
                    configurationAtomItemViewModel.WriteFlags();
                    itemID.ConfigurationSubItemState.MaskEventsDown = configurationAtomItemViewModel.ConfigurationAtomSubItemStateBusinessF.MaskEventsDown;
                    itemID.ConfigurationSubItemState.MaskEventsUp = configurationAtomItemViewModel.ConfigurationAtomSubItemStateBusinessF.MaskEventsUp;
                }
                else if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
                {
                    // Channel items store the address and the criterion and bit of the selected
                    // state.
                    itemID.ConfigurationSubItemChannel = new ConfigurationAtomSubItemChannelFileModel();
                    itemID.ConfigurationSubItemChannel.Address = configurationAtomItemViewModel.ConfigurationAtomSubItemChannelBusinessF.Address;
                    itemID.ConfigurationSubItemChannel.Criterion = configurationAtomItemViewModel.ConfigurationAtomSubItemChannelBusinessF.SelectedState.Criterion;
                    itemID.ConfigurationSubItemChannel.BitCriterion = configurationAtomItemViewModel.ConfigurationAtomSubItemChannelBusinessF.SelectedStateItem.Bit.Value;
                }
                else if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
                {
                    // Name/value items store their single value.
                    itemID.ConfigurationSubItemNameValue = new ConfigurationAtomSubItemNameValueFileModel();
                    itemID.ConfigurationSubItemNameValue.NameValue = configurationAtomItemViewModel.ConfigurationAtomSubItemNameValueBusinessF.NameValue;
                }
                else if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
                {
                    itemID.ConfigurationAtomSubItemDNP3 = new System.Collections.ObjectModel.ObservableCollection<ConfigurationAtomSubItemDNP3FileModel>();
                    ConfigurationAtomSubItemDNP3FileModel itemDNP3;

                    // Exactly 256 DNP3 entries are written, so the item's DNP3 sub-item list must
                    // hold at least 256 entries or indexing fails.
                    for (int i = 0; i < 256; i++)
                    {
                        itemDNP3 = new ConfigurationAtomSubItemDNP3FileModel();
                        itemDNP3.Address = configurationAtomItemViewModel.ConfigurationAtomItemListDNP3BusinessF.ConfigurationAtomSubItemListDNP3BusinessF[i].Address;
                        itemDNP3.Criterion = configurationAtomItemViewModel.ConfigurationAtomItemListDNP3BusinessF.ConfigurationAtomSubItemListDNP3BusinessF[i].SelectedState.Criterion;
                        // An entry without a selected state item is stored with bit 0.
                        itemDNP3.BitCriterion = configurationAtomItemViewModel.ConfigurationAtomItemListDNP3BusinessF.ConfigurationAtomSubItemListDNP3BusinessF[i].SelectedStateItem == null ? 0 : (int)configurationAtomItemViewModel.ConfigurationAtomItemListDNP3BusinessF.ConfigurationAtomSubItemListDNP3BusinessF[i].SelectedStateItem.Bit;
                        itemDNP3.PositionDNP3 = configurationAtomItemViewModel.ConfigurationAtomItemListDNP3BusinessF.ConfigurationAtomSubItemListDNP3BusinessF[i].PositionDNP3;

                        itemID.ConfigurationAtomSubItemDNP3.Add(itemDNP3);
                    }
                }
                else if (configurationAtomItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3Analog)
                {
                    itemID.ConfigurationAtomSubItemDNP3Analog = new System.Collections.ObjectModel.ObservableCollection<ConfigurationAtomSubItemDNP3AnalogFileModel>();
                    ConfigurationAtomSubItemDNP3AnalogFileModel itemDNP3Analog;

                    // Exactly 32 analog entries are written, each with the index of its selected
                    // measure and its position.
                    for (int i = 0; i < 32; i++)
                    {
                        itemDNP3Analog = new ConfigurationAtomSubItemDNP3AnalogFileModel();
                        itemDNP3Analog.Index = configurationAtomItemViewModel.ConfigurationAtomItemListDNP3AnalogBusinessF.ConfigurationAtomSubItemListDNP3AnalogBusinessF[i].SelectedMeasure.Index;
                        itemDNP3Analog.PositionDNP3Analog = configurationAtomItemViewModel.ConfigurationAtomItemListDNP3AnalogBusinessF.ConfigurationAtomSubItemListDNP3AnalogBusinessF[i].PositionDNP3Analog;

                        itemID.ConfigurationAtomSubItemDNP3Analog.Add(itemDNP3Analog);
                    }
                }

                fileExport.ConfigurationItems.Add(itemID);
            }

            // FileMode.Create overwrites any existing file. Its earlier contents were already
            // loaded into fileExport by CheckFile, so the sections that were kept are written
            // back.
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream stream = new FileStream(_FileName, FileMode.Create))
                formatter.Serialize(stream, fileExport);

            // Restores the cursor set by LoadConfigurationsToExport before the reads started.
            Mouse.OverrideCursor = Cursors.Arrow;

            // The file is written even when reads failed; errors counted during the reads only
            // change which dialog is shown.
            if (_AmountErrors > 0)
            {
                ErrorWindowViewModel errorDialog = new ErrorWindowViewModel(Resources.XamlTitleApp, Resources.MessageDownloadConfigurationError);
                _DialogService.ShowDialog<ErrorWindow>(this._Parent, errorDialog);
                errorDialog.Dispose();
            }
            else
            {
                InfoWindowViewModel infoDialog = new InfoWindowViewModel(Resources.XamlTitleApp, Resources.MessageConfigurationSaveSuccessfully);
                _DialogService.ShowDialog<InfoWindow>(this._Parent, infoDialog);
                infoDialog.Dispose();
            }

            // Clearing the name means a later read batch cannot write to the same file again.
            _FileName = string.Empty;

            // Every path that reaches this line returns true; exceptions from writing the file
            // pass up to LoadReadConfiguration.
            return true;
        }

        /// <summary>
        /// Method to check if the equipment data matches with the configuration data.
        /// This method is used for the import and export operations.
        /// </summary>
        /// <param name="fileName">Configuration client file</param>
        /// <param name="file">Configuration atoms that are loaded in the client file</param>
        /// <param name="deleteProtectionSettings">True ==> If the protection settings of the file must be removed</param>
        /// <param name="deleteDeviceSettings">True ==> If the device settings of the file must be removed</param>
        /// <returns>True  ==> If the equipment matches with the configuration.
        ///          False ==> If the equipment and configurations data does not match.</returns>
        /// <example>
        /// viewModel.CheckFile(@Path, out file, out deleteProtectionSettings, out deleteDeviceSettings);
        /// </example>
        private bool CheckFile(string fileName, out DeviceSetupFileModel file, out bool deleteProtectionSettings, out bool deleteDeviceSettings)
        {
            // Decides whether the target file can be used for export and which object to write
            // into. All out values are assigned on every path, including the catch.
            try
            {
                deleteProtectionSettings = false;
                deleteDeviceSettings = false;

                // An existing file is read and must match this equipment's name, model and
                // production version id; a missing file is started from a new model.
                if (File.Exists(fileName))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    // Uses the same binder as ConfigurationsImport to map the stored type names.
                    formatter.Binder = new MainWindowViewModel.ConfigurationFileBinder();
                    FileStream stream = new FileStream(fileName, FileMode.Open);
                    file = (DeviceSetupFileModel)formatter.Deserialize(stream);
                    stream.Dispose();

                    // All three fields must match exactly; a file for the same equipment name but
                    // another model or version is refused.
                    if (file.Equipment == _EquipmentData.EquipmentName && file.Model == _EquipmentData.Model && file.VersionId == _EquipmentData.ProductionEquipmentVersionId)
                    {
                        // A matching file keeps its creation time and other sections; only the
                        // last-update time is stamped here.
                        file.LastUpdate = DateTime.Now;

                        return true;
                    }
                    else
                    {
                        // On a mismatch the warning is shown here, so the caller only needs to
                        // check the result.
                        WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsError5);
                        _DialogService.ShowDialog<WarningWindow>(this._Parent, warningDialog);
                        warningDialog.Dispose();

                        return false;
                    }
                }
                else
                {
                    // A new file gets its creation and last-update times set to the same moment.
                    file = new DeviceSetupFileModel();
                    file.CreationDateTime = DateTime.Now;
                    file.LastUpdate = file.CreationDateTime;

                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure reading or deserializing the file shows the Error3 warning and
                // returns false with a null file.
                WarningWindowViewModel warningDialog = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.XamlWindowConfigurationsError3);
                _DialogService.ShowDialog<WarningWindow>(this._Parent, warningDialog);
                warningDialog.Dispose();
                deleteProtectionSettings = true;
                deleteDeviceSettings = true;
                file = null;

                return false;
            }
        }

        /// <summary>
        /// Method to import configurations data from a configuration file.
        /// </summary>
        /// <param name="file">Configuration data</param>
        /// <returns>True  ==> If the configurations data was loaded.
        ///          False ==> If the configurations data was not loaded.</returns>
        /// <example>
        /// viewModel.LoadConfigurationsToImport(new DeviceSetupFileModel());
        /// </example>
        private bool LoadConfigurationsToImport(DeviceSetupFileModel file)
        {
            // The same three-field match as CheckFile; a file for other equipment, model or
            // version loads nothing and returns false.
            if (file.Equipment == _EquipmentData.EquipmentName && file.Model == _EquipmentData.Model && file.VersionId == _EquipmentData.ProductionEquipmentVersionId)
            {
                // The panel is shown so that the imported items become visible.
                VisibilityPanelConfigurations = Visibility.Visible;

                ConfigurationAtomItemBusinessFViewModel temporalConfigurationAtomItemViewModel;
                // Each file entry is applied to the open view model with the same item id, or to a
                // new one built from the equipment data.
                foreach (ConfigurationAtomItemFileModel configurationAtomItem in file.ConfigurationItems)
                {
                    // The file entry's item id selects the open view model to update.
                    temporalConfigurationAtomItemViewModel = _ConfigurationAtomItemBusinessF.Where(x => x.SelectedConfigurationAtomItem.Id == configurationAtomItem.ConfigurationItemId).FirstOrDefault();
                    if (temporalConfigurationAtomItemViewModel == null)
                    {
                        // The atom is found by ConfigurationId and then the item by
                        // ConfigurationItemId. If the equipment data has no such atom,
                        // FirstOrDefault returns null and the call on it throws;
                        // ConfigurationsImport catches the exception and shows the Error4 warning.
                        // The third argument true marks a view model built for import.
                        temporalConfigurationAtomItemViewModel = new ConfigurationAtomItemBusinessFViewModel(_EquipmentData.ConfigurationsAtom.Where(x => x.Id == configurationAtomItem.ConfigurationId).FirstOrDefault().ConfigurationAtomItems.Where(x => x.Id == configurationAtomItem.ConfigurationItemId).FirstOrDefault(), this._EquipmentData, true);
                        temporalConfigurationAtomItemViewModel.ConfigurationItemUserUpdated += new EventHandler(this.ConfigurationAtomItem_UserUpdated);
                        temporalConfigurationAtomItemViewModel.ConfigurationItemDropDownOpen += new EventHandler(this.ConfigurationAtomItem_DropDownOpen);
                        temporalConfigurationAtomItemViewModel.ConfigurationItemDropDownClose += new EventHandler(this.ConfigurationAtomItem_DropDownClose);
                        temporalConfigurationAtomItemViewModel.ConfigurationItemClose += new EventHandler<ConfigurationAtomItemEventArgs>(this.ConfigurationAtomItem_Close);
                        // No read request is queued for imported items, unlike in SelectNode, so
                        // the busy indicator is turned off and the item is shown at once.
                        temporalConfigurationAtomItemViewModel.IsSpin = false;
                        temporalConfigurationAtomItemViewModel.VisibilityConfigurationItem = Visibility.Visible;
                        // The changed marker is raised because the imported values are not yet on
                        // the equipment.
                        VisibilityChanged = Visibility.Visible;
                        _ConfigurationAtomItemBusinessF.Add(temporalConfigurationAtomItemViewModel);
                        // The list is re-sorted by Position, as in SelectNode, so the filtered
                        // views keep position order.
                        _ConfigurationAtomItemBusinessF = new ObservableCollection<ConfigurationAtomItemBusinessFViewModel>(_ConfigurationAtomItemBusinessF.OrderBy(x => x.Position).ToList());
                    }

                    // The file values are applied to both new and already open items; the next
                    // line updates the item's tree node by id.
                    temporalConfigurationAtomItemViewModel.ImportConfigurationItem(configurationAtomItem);

                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(configurationAtomItem.ConfigurationItemId);
                    // All eight filtered names are raised after each entry, so views refresh as
                    // each item is added or changed.
                    base.RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemStatesBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessF");
                    base.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessF");
                }

                return true;
            }

            // No items are touched when the equipment does not match.
            return false;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Select the respective Configuration Atom Item from the Left node tree
        /// </summary>
        /// <param name="sender">Object that originates event of tree</param>
        /// <param name="e">Configuration Atom Item Selected node tree</param>
        /// <example>
        /// viewModel.Node_SelectedItem(sender, new NodeSelectorEventArgs());
        /// </example>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e) 
        {
            // The panel is shown and the busy flag is set for the duration of this handler.
            VisibilityPanelConfigurations = Visibility.Visible;
            IsSpin = true;

            // Clicking an item node opens it if it is not already open; manageFound is false, so a
            // second click does not close it.
            if (e.NodeTypeSelector == NodeSelector.ConfigurationAtomItem && e.SelectedConfigurationAtomItem != null)
            {
                this.SelectNode(e.SelectedConfigurationAtomItem, false);
            }

            // Clicking an atom node opens all of its items and toggles the node's expansion.
            if (e.NodeTypeSelector == NodeSelector.ConfigurationAtom)
            {
                foreach (ConfigurationAtomNodeViewModel node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                {
                    // The node id is a string, so the atom id is compared in its ToString form.
                    if (node.Id == e.SelectedConfigurationAtom.Id.ToString())
                    {
                        foreach (ConfigurationAtomItemNodeViewModel nodeConfigurationAtomItem in node.Children)
                        {
                            this.SelectNode(nodeConfigurationAtomItem.SelectedConfigurationAtomItem, false);
                        }

                        // Expansion is toggled after the items are opened, so every click opens
                        // the items and each second click collapses the node again.
                        node.IsExpanded = !node.IsExpanded;
                    }
                }
            }

            // Clicking the equipment root only toggles its expansion; no items are opened.
            if (e.NodeTypeSelector == NodeSelector.Equipment)
            {
                ((EquipmentNodeViewModel)_Nodes[0]).IsExpanded = !((EquipmentNodeViewModel)_Nodes[0]).IsExpanded;
            }

            // The busy flag only covers queuing the reads, because the responses arrive later
            // through engine events.
            IsSpin = false;

          }

        /// <summary>
        /// Receive the response of the commands
        /// </summary>
        /// <param name="e">Responses</param>
        /// <example>
        /// viewModel.SIComEngine_ProgressChanged(new SIComEngineProgressChangedEventArgs());
        /// </example>
        private void SIComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The argument is cast to the engine's own event type, which carries the group, the
            // response name and the responses.
            SIComEngineProgressChangedEventArgs args = (SIComEngineProgressChangedEventArgs)e;

            // Only the two configuration groups are handled; progress events from any other group
            // are ignored.
            switch (args.Group)
            {
                // Read responses update the read counters and may start a pending export.
                case DefinitionGroup.ReadConfigurationF:
                    LoadReadConfiguration(args.ResponseName, args.Responses);
                    break;
                // Write responses update the write counters and show the result dialog when the
                // batch is complete.
                case DefinitionGroup.WriteConfigurationF:
                    LoadWriteConfiguration(args.ResponseName, args.Responses);
                    break;
            }
        }

        /// <summary>
        /// Event that manages the visibilities of the configurations options when the state of _AmountUserUpdates is changed
        /// </summary>
        /// <param name="sender">Object that returns the event</param>
        /// <param name="e">Event Args</param>
        /// <example>
        /// viewModel.ConfigurationAtomItem_UserUpdated(sender, new EventArgs());
        /// </example>
        private void ConfigurationAtomItem_UserUpdated(object sender, EventArgs e)
        {
            // The same rule as after a read batch: with no read errors the edit count decides
            // whether send is enabled, otherwise everything except send is enabled.
            if (_AmountErrors == 0)
            {
                CheckUserUpdates();
            }
            else
            {
                // Send stays disabled while errors are counted, even after new user edits.
                CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.EnabledPartialConfigurationsOptions);
            }
        }

        /// <summary>
        /// Event that manages when option is opened
        /// </summary>
        /// <param name="sender">Object that returns the event</param>
        /// <param name="e">Event Args</param>
        /// <example>
        /// viewModel.ConfigurationAtomItem_DropDownOpen(sender, new EventArgs());
        /// </example>
        private void ConfigurationAtomItem_DropDownOpen(object sender, EventArgs e)
        {
            // Clears Fix while an item's drop-down is open.
            Fix = false;
        }

        /// <summary>
        /// Event that manages when option is closed
        /// </summary>
        /// <param name="sender">Object that returns the event</param>
        /// <param name="e">Event Args</param>
        /// <example>
        /// viewModel.ConfigurationAtomItem_DropDownClose(sender, new EventArgs());
        /// </example>
        private void ConfigurationAtomItem_DropDownClose(object sender, EventArgs e)
        {
            // Sets Fix again once the drop-down closes.
            Fix = true;
        }

        /// <summary>
        /// Request respecting configuration atom item
        /// </summary>
        /// <param name="sender">Board parent</param>
        /// <param name="e">Event arguments</param>
        /// <example>
        /// viewModel.ConfigurationAtomItem_Close(new object(), new ConfigurationAtomItemEventArgs());
        /// </example>
        private void ConfigurationAtomItem_Close(object sender, ConfigurationAtomItemEventArgs e)
        {
            // Searches every item node of every atom for the id being closed.
            foreach (ConfigurationAtomNodeViewModel node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                foreach (ConfigurationAtomItemNodeViewModel nodeConfigurationAtomItem in node.Children)
                {
                    // Items are matched by their id against the id in the event arguments.
                    if (nodeConfigurationAtomItem.SelectedConfigurationAtomItem.Id == e.Id)
                    {
                        // The tree node is deselected first, then SelectNode with manageFound true
                        // removes the item view model and updates the ribbon from the items still
                        // open.
                        nodeConfigurationAtomItem.IsSelected = false;
                        this.SelectNode(nodeConfigurationAtomItem.SelectedConfigurationAtomItem, true);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
