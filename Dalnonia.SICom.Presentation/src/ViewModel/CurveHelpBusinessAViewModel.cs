/*
 * Manages the curve help workspace for curve type A. It builds a setting node tree and one table
 * view model per equipment table, and reaches the equipment only by queuing requests in the shared
 * CommandRequests object. Selecting a setting node, or refreshing, loads the setting model into
 * every table and queues one read per table. Sending queues write requests for user-edited items,
 * followed by an enable request per setting. Replies arrive through the engine's ProgressChanged
 * event and are routed by package name to the matching table, which lets the end of a send be
 * detected, while table events keep an error count that decides whether sending is allowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Curve help workspace for curve type A: the curve settings of the connected equipment are
    /// read per table when their node is selected, drawn by CurveHelpSettingAViewModel, and
    /// the edited values are sent back from the ribbon.
    /// </summary>
    public class CurveHelpBusinessAViewModel : WorkspaceViewModel
    {
        #region Global Variables

        /// <summary>
        /// Shared with the owner: CheckRibbonStatus changes this object in place and then passes it
        /// on through ChangedRibbonStatus.
        /// </summary>
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        /// <summary>
        /// Every use of this queue here happens under lock (_Requests). A request is described by
        /// setting several properties and then calling Add, and those steps must not interleave
        /// with other users of the same object.
        /// </summary>
        private CommandRequests _Requests;

        private Cursor _UICursor;
        /// <summary>
        /// True until InitData has built the nodes and tables.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Passed as the owner of the success dialog; unlike the other arguments it is not checked
        /// for null.
        /// </summary>
        private object _Parent;

        private ObservableCollection<INode> _Nodes;
        private ObservableCollection<CurveHelpTableAViewModel> _Tables;
        private CurveHelpTableAViewModel _SelectedTable;
        /// <summary>
        /// Progress of a send. The total is the number of edited items summed over the tables, the
        /// current count rises by one for each reply a table accepts, and _Sending limits the
        /// completion check to the time after SendSettingToEquipment.
        /// </summary>
        private int _TotalSettigsToUpdate;
        private int _CurrentSettingsUpdate;
        private bool _Sending;

        /// <summary>
        /// Number of values currently out of range, raised and lowered by the table range events;
        /// sending is allowed only while it is zero.
        /// </summary>
        private int _AmountErrors;

        #endregion Global Variables

        #region Constructors

        /// <summary>
        /// InitData runs before the engine is stored and subscribed, so no reply can reach
        /// UpdateSettings while the tables are still missing. ChangedRibbonStatus has no
        /// subscribers yet at that point, so the first ribbon state is only visible through
        /// StatusRibbon.
        /// </summary>
        public CurveHelpBusinessAViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            if (ribbon == null)
                throw new ArgumentNullException("ribbon");
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");
            if (engine == null)
                throw new ArgumentNullException("engine");
            if (requests == null)
                throw new ArgumentNullException("requests");

            NameArea = Resources.WorkspaceCurveHelp;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _Parent = parent;
            InitData();

            _SiComEngine = engine;
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }

        #endregion Constructors

        #region EventHandler

        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        /// <summary>
        /// The change is raised only when the cursor really differs, so setting Wait twice notifies
        /// once.
        /// </summary>
        public Cursor UICursor
        {
            get { return _UICursor; }
            set
            {
                if (value != _UICursor)
                {
                    _UICursor = value;
                    RaisePropertyChanged("UICursor");
                }
            }
        }

        public RibbonStatus StatusRibbon
        {
            get { return _RibbonStatus; }
            set
            {
                _RibbonStatus = value;
                RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Reading SelectedTab raises SelectedWorkspace every time, so a binding that reads it
        /// announces this workspace and its ribbon state.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                var handler = SelectedWorkspace;
                if (handler != null)
                {
                    handler(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }

                return this;
            }
            // The assigned value is ignored. Raising the change makes bindings read the getter
            // again, which announces the workspace once more.
            set
            {
                RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Assigning the current NameArea back to itself would wrap it a second time.
        /// </summary>
        public string NameArea
        {
            get { return _NameArea; }
            set
            {
                // The stored name is always wrapped in the title start and end resources.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {
            get { return "/SICom;component/Images/16x16/Setting.png"; }
        }

        public string ToolTipImage
        {
            get { return Resources.ImageToolTipCurveHelp; }
        }

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public ObservableCollection<INode> Nodes
        {
            get { return _Nodes; }
            set
            {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        public ObservableCollection<CurveHelpTableAViewModel> Tables
        {
            get { return _Tables; }
            set
            {
                _Tables = value;
                RaisePropertyChanged("Tables");
            }
        }

        /// <summary>
        /// The table whose curve is shown; checking a table selects it.
        /// </summary>
        public CurveHelpTableAViewModel SelectedTable
        {
            get { return _SelectedTable; }
            set
            {
                _SelectedTable = value;
                RaisePropertyChanged("SelectedTable");
            }
        }

        #endregion EventHandler

        #region Public Method

        /// <summary>
        /// For each shown setting, write requests for the user-edited items are queued with
        /// IsEnabled false, then a final request with IsEnabled true enables that setting's write.
        /// </summary>
        public void SendSettingToEquipment()
        {
            // _CurrentSettingsUpdate also grows on replies to reads, so it must be reset at the
            // start of each send.
            _Sending = true;
            _CurrentSettingsUpdate = 0;
            // Example: tables with 2 and 1 edited items give a total of 3, and the message appears
            // after the third accepted reply. With no edited item the total is 0, so the first
            // reply of the group already shows the message.
            _TotalSettigsToUpdate = _Tables.Sum(x => x.SettingsItemsToUpdate);
            lock (_Requests)
            {
                // Pending requests of this group are dropped first, so an unsent read or an older
                // send cannot mix with this one.
                _Requests.Clean(DefinitionGroup.CurveHelpASetting);

                foreach (CurveHelpTableAViewModel table in _Tables)
                {
                    foreach (CurveHelpSettingAViewModel setting in table.SettingsInTable)
                    {
                        // Each item request goes out with IsEnabled false; the flag is only set to
                        // true for the closing request of the setting, after its items.
                        _Requests.IsEnabled = false;
                        foreach (CurveHelpSettingItemAViewModel settingItem in setting.SettingItems.Where(x => x.UserUpdate).ToList())
                        {
                            _Requests.IsRead = false;
                            _Requests.Table = table.Id;
                            _Requests.SelectedSetting = setting.SelectedSetting;
                            _Requests.SelectedSettingItem = settingItem.SelectedSettingItem;
                            _Requests.Data = settingItem.Data;
                            _Requests.Add(DefinitionGroup.CurveHelpASetting);
                        }
                        // The closing request is queued even when no item of this setting was
                        // edited. Example: one table with one setting and two edited items queues
                        // three requests: two item writes and one enable.
                        _Requests.IsEnabled = true;
                        _Requests.SelectedSetting = setting.SelectedSetting;
                        _Requests.Table = table.Id;
                        _Requests.Add(DefinitionGroup.CurveHelpASetting);
                    }
                }
            }
        }

        /// <summary>
        /// Reads again every setting shown in the tables.
        /// </summary>
        public void RefreshSettings()
        {
            // The ribbon stays disabled until a table event, such as AllLoad, enables the options
            // again.
            CheckRibbonStatus(StatusSelector.DisableCurveHelpOptions);

            // Clearing _Sending keeps replies to the new reads from completing an interrupted
            // send.
            _Sending = false;
            lock (_Requests)
            {
                _Requests.Clean(DefinitionGroup.CurveHelpASetting);
            }

            // Settings are collected across all tables and repeats are removed by Distinct, so
            // each one is reloaded and read once per table rather than once per occurrence.
            var settings = _Tables.SelectMany(x => x.SettingsInTable).Select(x => x.SelectedSetting).Distinct().ToList();
            foreach (Domain.Equipment.Entities.Setting setting in settings)
            {
                foreach (CurveHelpTableAViewModel table in _Tables)
                {
                    table.LoadSettingModel(setting.Name, setting);
                }
                RequestReadSetting(setting);
            }
        }

        /// <summary>
        /// Free must be the last call: the other methods lock or read the fields it sets to null.
        /// </summary>
        public void Free()
        {
            // Unsubscribing keeps the engine from holding this view model alive and from calling
            // UpdateSettings after the fields below are cleared.
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            lock (_Requests)
            {
                _Requests.Clean(DefinitionGroup.CurveHelpASetting);
            }
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Node selection loads into _Tables, which LoadTables creates only at the end of this
        /// method.
        /// </summary>
        private void InitData()
        {
            #region Ribbon
            CheckRibbonStatus(StatusSelector.DisableCurveHelpOptions);
            #endregion Ribbon

            _Nodes = new ObservableCollection<INode>();
            // The node list holds the equipment's curve-help settings.
            EquipmentNodeViewModel equipmentNode = new EquipmentNodeViewModel(DefinitionGroup.CurveHelpASetting, _EquipmentData);
            equipmentNode.SelectedItem += Node_SelectedItem;
            _Nodes.Add(equipmentNode);
            equipmentNode.UpdateNode();
            // The equipment node is the first and only entry, so index 0 expands it.
            _Nodes[0].IsExpanded = true;
            RaisePropertyChanged("Nodes");

            LoadTables();
            IsSpin = false;
        }

        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // Any other selector leaves the send and refresh flags unchanged, but still clears
            // export and import and raises the event.
            switch (statusSelector)
            {
                case StatusSelector.EnableCurveHelpOptions:
                    // Send stays disabled while any value is out of range.
                    _RibbonStatus.CanSendSettings = (_AmountErrors == 0);
                    _RibbonStatus.CanRefreshSettings = true;
                    break;
                case StatusSelector.DisableCurveHelpOptions:
                    _RibbonStatus.CanSendSettings = false;
                    _RibbonStatus.CanRefreshSettings = false;
                    break;
            }
            // The curve workspaces have no export or import.
            _RibbonStatus.CanExportSettings = false;
            _RibbonStatus.CanImportSettings = false;

            // The event is raised on every call, whether or not a flag changed.
            var handler = ChangedRibbonStatus;
            if (handler != null)
            {
                handler(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// One table per setting table of the equipment (1 to Tables); the general table 0 holds
        /// no curve settings.
        /// </summary>
        private void LoadTables()
        {
            _Tables = new ObservableCollection<CurveHelpTableAViewModel>();

            // With Tables at 0 the list stays empty and SelectedTable is null.
            for (int i = 1; i <= _EquipmentData.Tables; i++)
            {
                CurveHelpTableAViewModel tableViewModel = new CurveHelpTableAViewModel(i, _EquipmentData, 1);
                tableViewModel.UserUpdateSetting += TableViewModel_UserUpdateSetting;
                tableViewModel.AllLoad += TableViewModel_AllLoad;
                tableViewModel.SettingInRange += TableViewModel_SettingInRange;
                tableViewModel.ErrorSettingOutRange += TableViewModel_ErrorSettingOutRange;
                tableViewModel.TableSelected += TableViewModel_TableSelected;
                _Tables.Add(tableViewModel);
            }

            // The field is set directly, and both changes are raised once after the loop.
            _SelectedTable = _Tables.FirstOrDefault();
            RaisePropertyChanged("Tables");
            RaisePropertyChanged("SelectedTable");
        }

        /// <summary>
        /// Queues a read of the setting for every table.
        /// </summary>
        private void RequestReadSetting(Domain.Equipment.Entities.Setting setting)
        {
            // Example: with three tables, one setting queues three reads, one per table id.
            lock (_Requests)
            {
                foreach (CurveHelpTableAViewModel table in _Tables)
                {
                    // IsEnabled false together with IsRead true marks a read rather than a write.
                    _Requests.IsEnabled = false;
                    _Requests.SelectedSetting = setting;
                    _Requests.IsRead = true;
                    _Requests.Table = table.Id;
                    _Requests.Add(DefinitionGroup.CurveHelpASetting);
                }
            }
        }

        /// <summary>
        /// Package names are colon separated: three parts mean a whole setting package whose item
        /// responses are each split into four parts (table, action, setting, item), four parts mean
        /// a single item.
        /// </summary>
        private void UpdateSettings(string name, ObservableCollection<CommandResponse> responses)
        {
            var settingNameSplit = name.Split(new[] { ':' });
            // A package's replies are matched by PackageName, while a single item is matched below
            // by Name.
            List<CommandResponse> response = responses.Where(x => x.PackageName == name).ToList();
            if (settingNameSplit.Length == 3)
            {
                // int.Parse throws FormatException when the first part is not a number; an id with
                // no matching table drops the reply.
                var table = _Tables.Where(x => x.Id == int.Parse(settingNameSplit[0])).FirstOrDefault();
                if (table == null) return;
                for (int i = 0; i < response.Count; i++)
                {
                    settingNameSplit = response[i].Name.Split(new[] { ':' });
                    if (settingNameSplit.Length == 4)
                    {
                        // Only a true result counts as a confirmed item; null or false leave the
                        // count unchanged. Example: a package for table 2 with three item replies,
                        // two of which return true, adds 2.
                        bool? okUpdate = table.UpdateSettingModel(settingNameSplit[1], settingNameSplit[2], settingNameSplit[3], response[i], null);
                        if (okUpdate != null && okUpdate.Value) _CurrentSettingsUpdate++;
                    }
                }
            }
            else if (settingNameSplit.Length == 4)
            {
                var table = _Tables.Where(x => x.Id == int.Parse(settingNameSplit[0])).FirstOrDefault();
                if (table == null) return;
                // FirstOrDefault passes null when no reply has exactly this name.
                bool? okUpdate = table.UpdateSettingModel(settingNameSplit[1], settingNameSplit[2], settingNameSplit[3], responses.Where(x => x.Name == name).FirstOrDefault(), null);
                        if (okUpdate != null && okUpdate.Value) _CurrentSettingsUpdate++;
            }
            // During a send each response checks whether all sent items have been confirmed.
            if (_Sending && _CurrentSettingsUpdate == _TotalSettigsToUpdate)
            {
                // _Sending is cleared before the dialog, so later replies cannot show the message
                // again.
                _Sending = false;
                // Invoke runs the dialog through the UI thread's dispatcher and blocks the calling
                // thread until the delegate returns.
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSendSuccessfully);
                    ServiceLocator.Resolve<IDialogService>().ShowDialog<View.InfoWindow>(_Parent, infoWindowViewModel);
                    infoWindowViewModel.Dispose();
                }));
            }
        }

        #endregion Private Method

        #region Events

        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The cast throws InvalidCastException for any other argument type.
            var args = ((SIComEngineProgressChangedEventArgs)e);

            // Replies of other groups are ignored.
            switch (args.Group)
            {
                case DefinitionGroup.CurveHelpASetting:
                    // Only the replies of the reporting group are passed on.
                    UpdateSettings(args.ResponseName, new ObservableCollection<CommandResponse>(args.Responses.Where(x => x.Group == args.Group).OrderBy(x => x.Position).ToList()));
                    break;
            }
        }

        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (e.NodeTypeSelector == NodeSelector.Setting && e.SelectedSetting != null)
            {
                // The wait cursor covers loading the models into every table and queuing the
                // reads; the replies arrive later through ProgressChanged.
                UICursor = Cursors.Wait;
                foreach (CurveHelpTableAViewModel table in _Tables)
                {
                    table.LoadSettingModel(e.SelectedSetting.Name, e.SelectedSetting);
                }
                RequestReadSetting(e.SelectedSetting);
                UICursor = Cursors.Arrow;
            }
        }

        private void TableViewModel_TableSelected(object sender, EventArgs e)
        {
            // as leaves SelectedTable null when the sender is not a table.
            SelectedTable = sender as CurveHelpTableAViewModel;
        }

        private void TableViewModel_UserUpdateSetting(object sender, EventArgs e)
        {
            // Editing, a finished load and both range events all re-enable the options, with
            // sending still gated by _AmountErrors.
            CheckRibbonStatus(StatusSelector.EnableCurveHelpOptions);
        }

        private void TableViewModel_AllLoad(object sender, EventArgs e)
        {
            CheckRibbonStatus(StatusSelector.EnableCurveHelpOptions);
        }

        private void TableViewModel_SettingInRange(object sender, EventArgs e)
        {
            // The error count only goes down on an in-range event, which follows an earlier
            // out-of-range event for the same value.
            _AmountErrors--;
            CheckRibbonStatus(StatusSelector.EnableCurveHelpOptions);
        }

        private void TableViewModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            _AmountErrors++;
            CheckRibbonStatus(StatusSelector.EnableCurveHelpOptions);
        }

        #endregion Events
    }
}
