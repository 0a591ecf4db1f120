/*
 * Runs a settings workspace for one piece of equipment. It keeps a tree of setting nodes under one
 * EquipmentNodeViewModel and a list of TableViewModel objects: Id 0 holds general settings and
 * every other Id holds the rest. Selecting a node loads that setting into the matching tables and
 * queues read requests on the shared CommandRequests. The engine's ProgressChanged event then
 * feeds responses through UpdateSettings, which fills the tables and counts updated items. Save
 * and open force every node through select/deselect so all tables load, and the AllLoad handler
 * finishes the save or the open. Free must be the last call, since it detaches from the engine.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.ViewModelNode;
using Microsoft.Win32;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using FileStream = System.IO.FileStream;
using Dalnonia.SICom.Presentation.Properties;
using System.Xml.Serialization;
using Dalnonia.SICom.Presentation.View;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace tab for the settings group. It reacts to tree selection, engine responses and
    /// table events, and pushes ribbon button states to listeners.
    /// </summary>
    public class SettingsBusinessGViewModel : WorkspaceViewModel
    {
        #region Global Variables

        /// <summary>
        /// Resolved from ServiceLocator before the null checks in the constructor, so it is set
        /// even when a check then throws.
        /// </summary>
        private readonly IDialogService _DialogService;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Source of ProgressChanged events; the handler is attached in the constructor and
        /// detached in Free.
        /// </summary>
        private SIComEngine _SiComEngine;
        /// <summary>
        /// Shared request builder: callers set IsRead, Table, SelectedSetting and related
        /// properties, then call Add. Every such sequence here runs inside lock(_Requests) so the
        /// property values and the Add that uses them stay together.
        /// </summary>
        private CommandRequests _Requests;

        private Cursor _UICursor;
        private bool _IsSpin = true;
        /// <summary>
        /// False while a table's drop-down list is open and true after it closes, driven by
        /// SettingItem_DropDownOpen and SettingItem_DropDownClose.
        /// </summary>
        private bool _Fix = true;
        /// <summary>
        /// Owner passed to warning and send-result dialogs; save dialogs use this instance instead.
        /// </summary>
        private object _Parent;

        private RelayCommand _UnSelectSettingCommand;

        private ObservableCollection<INode> _Nodes;
        private ObservableCollection<SettingViewModel> _Settings;
        private ObservableCollection<TableViewModel> _Tables;
        /// <summary>
        /// Settings file content. InitData seeds it, and opening a file replaces it. GenerateFile
        /// (binary) and ExportSettings (XML) rebuild it before each save. While _Opening is set,
        /// UpdateSettings hands its tables to the table view models.
        /// </summary>
        private FileSettingsModel _FileSettings;
        
        /// <summary>
        /// Set when a save must wait for tables to finish loading; TableViewModel_AllLoad clears it
        /// and calls Save once every table reports AllSettingsLoad.
        /// </summary>
        private bool _Saving;
        /// <summary>
        /// Set while a file's values are being applied; UpdateSettings passes file data to the
        /// tables only while it is true.
        /// </summary>
        private bool _Opening;
        /// <summary>
        /// Number of user-changed items expected back; SendSettingToEquipment sets it, and
        /// UpdateSettings recomputes it when not sending.
        /// </summary>
        private int _TotalSettigsToUpdate;
        /// <summary>
        /// Counts responses for which UpdateSettingModel returned true; EndSendingSettings compares
        /// it with _TotalSettigsToUpdate.
        /// </summary>
        private int _CurrentSettingsUpdate;
        private bool _Sending;
        /// <summary>
        /// Running count of out-of-range items: +1 per ErrorSettingOutRange, -1 per SettingInRange,
        /// reset to 0 when a file is opened. Sending is allowed only while it is 0.
        /// </summary>
        private int _AmountErrors;

        #endregion Global Variables

        #region Constructors

        /// <summary>
        /// Requires ribbon, equipmentData, engine and requests to be non-null; parent is not
        /// checked.
        /// </summary>
        public SettingsBusinessGViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests,object parent)
        {
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            if (ribbon == null)
                throw new ArgumentNullException("ribbon");
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");
            if (engine == null)
                throw new ArgumentNullException("engine");
            if (requests == null)
                throw new ArgumentNullException("requests");

            NameArea = Resources.WorkspaceNameSettings;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _Parent = parent;
            // InitData reads _RibbonStatus and _EquipmentData, so both must be assigned before
            // this call; it does not use the engine, which is attached afterwards.
            InitData();

            _Requests = requests;
            _SiComEngine = engine;
            // The engine now holds a reference to this instance until Free removes the handler.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;

        }
        #endregion Constructors

        #region EventHandler
        /// <summary>
        /// Raised from the SelectedTab getter, not from its setter.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
        public Cursor UICursor
        {
            get { return _UICursor; }
            set
            {
                if (value!=_UICursor)
                {
                    _UICursor = value;
                    RaisePropertyChanged("UICursor");
                }
            }
        }
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is the same.
        /// </summary>
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }
        /// <summary>
        /// Raised at the end of every CheckRibbonStatus call with the same RibbonStatus object.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;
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
        /// Each read of the getter announces this workspace through SelectedWorkspace and returns
        /// this instance. The setter ignores its value and only raises PropertyChanged, which makes
        /// bindings read the getter again.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                var handler = SelectedWorkspace;
                if (handler != null)
                {
                    handler(this, new WorkspaceEventArgs(this,_RibbonStatus));
                }

                return this;
            }
            set
            {
                RaisePropertyChanged("SelectedTab");
            }
        }
        /// <summary>
        /// The setter stores the value wrapped in the title start and end resources, so writing the
        /// getter's result back would wrap it twice.
        /// </summary>
        public string NameArea
        {
            get { return _NameArea; }
            set
            {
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
            get { return Resources.ImageToolTipSettings; }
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
        /// <summary>
        /// Created on first read and reused; it runs RemoveSelectedSetting with no CanExecute
        /// check.
        /// </summary>
        public RelayCommand UnSelectSettingCommand
        {
            get
            {
                if (_UnSelectSettingCommand == null) _UnSelectSettingCommand = new RelayCommand(x => RemoveSelectedSetting());
                return _UnSelectSettingCommand;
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
        public ObservableCollection<SettingViewModel> Settings
        {
            get
            {
                return _Settings;
            }
            set
            {
                _Settings = value;
                RaisePropertyChanged("Settings");
            }
        }
        /// <summary>
        /// Returns the Settings of the table with Id 0, which LoadTables creates first. The setter
        /// discards its value and only raises PropertyChanged; code that changes table 0 raises
        /// "GeneralSettings" to refresh bindings.
        /// </summary>
        public ObservableCollection<SettingViewModel> GeneralSettings
        {
            get
            {
                return _Tables.Where(x => x.Id == 0).FirstOrDefault().Settings;
            }
            set
            {
                RaisePropertyChanged("GeneralSettings");
            }
        }
        public ObservableCollection<TableViewModel> Tables
        {
            get { return _Tables; }
            set
            {
                _Tables = value;
                RaisePropertyChanged("Tables");
            }
        }

        #endregion EventHandler

        #region Public Method

        /// <summary>
        /// Cast to SIComEngineProgressChangedEventArgs throws InvalidCastException for any other
        /// args type. Only the SettingG group is handled; responses for other groups are ignored
        /// here.
        /// </summary>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            var args = ((SIComEngineProgressChangedEventArgs) e);
            DefinitionGroup group = args.Group;

            switch (group)
            {
                case DefinitionGroup.SettingG:
                    UpdateSettings(args.ResponseName, args.Responses.ResponseSettingsG);
                    break;
            }

        }

        /// <summary>
        /// Queues a write for each user-changed item, then an enable request for its setting. For
        /// example, a table with two settings, one of them with three changed items, adds 3 + 1 + 1
        /// = 5 requests. _Sending and the totals are set before queueing so that responses reaching
        /// UpdateSettings are routed to EndSendingSettings and compared against the right total.
        /// </summary>
        public void SendSettingToEquipment()
        {
            _Sending = true;
            _CurrentSettingsUpdate = 0;
            _TotalSettigsToUpdate = _Tables.Sum(x => x.SettingsItemsToUpdate);
            lock (_Requests)
            {
                // Drops SettingG requests still pending, so reads queued earlier are not mixed
                // with this send.
                _Requests.Clean(DefinitionGroup.SettingG);
                
                foreach (TableViewModel table in _Tables)
                {
                    foreach (SettingViewModel setting in table.Settings)
                    {
                        // IsEnabled stays false for every item write of this setting; only the
                        // request after the item loop sets it to true.
                        _Requests.IsEnabled = false;
                        // ToList takes a snapshot of the changed items before requests are queued.
                        foreach (SettingItemViewModel settingItem in setting.SettingItems.Where(x => x.UserUpdate).ToList())
                        {
                            _Requests.IsRead = false;
                            _Requests.Table = table.Id;
                            _Requests.SelectedSetting = setting.SelectedSetting;
                            _Requests.SelectedSettingItem = settingItem.SelectedSettingItem;
                            _Requests.Data = settingItem.Data;
                            _Requests.Add(DefinitionGroup.SettingG);
                        }
                        _Requests.IsRead = false;
                        _Requests.Table = table.Id;
                        _Requests.SelectedSetting = setting.SelectedSetting;
                        _Requests.IsEnabled = true;
                        _Requests.Add(DefinitionGroup.SettingG);
                    }
                }

            }
        }

        /// <summary>
        /// Re-reads every loaded setting from the equipment. It disables sending, clears pending
        /// SettingG requests, then drives each matching tree node through selection so
        /// Node_SelectedItem queues fresh reads.
        /// </summary>
        public void RefreshSettings()
        {
            #region Ribbon
            CheckRibbonStatus(StatusSelector.DisableSettingsOptions);
            #endregion Ribbon

            lock (_Requests)
            {
                _Requests.Clean(DefinitionGroup.SettingG);
            }

            EquipmentNodeViewModel equipmentNode = _Nodes[0] as EquipmentNodeViewModel;
            // Only positions 0 and 1 are walked. Position 0 is the general table, and a
            // non-general setting is loaded into every table with Id != 0, so table 1 is enough to
            // find its node. This needs at least two tables.
            for (int i = 0; i < 2; i++)
            {
                foreach (SettingViewModel setting in _Tables[i].Settings)
                {
                    SettingNodeViewModel node = (SettingNodeViewModel)equipmentNode.Children.Where(x => x.NameNode == setting.Name).FirstOrDefault();
                    if (node != null)
                    {
                        // A node already selected is re-triggered with ReSelect, and any other
                        // node is selected. In both cases it is then deselected, so the tree ends
                        // with nothing selected.
                        if (node.IsSelected)
                        {
                            node.ReSelect();
                        }
                        else
                        {
                            node.IsSelected = true;
                        }
                        node.IsSelected = false;
                    }
                }
            }
            // UpdateSettings recomputes this total from the tables on each read response.
            _TotalSettigsToUpdate = 0;
        }

        /// <summary>
        /// Marks every non-general table as checked so it is included in the save. If all tables
        /// already report AllSettingsLoad, it saves immediately. Otherwise it sets _Saving and
        /// triggers selection of each node whose setting is not yet loaded, and
        /// TableViewModel_AllLoad calls Save once loading completes.
        /// </summary>
        public void SaveSettingsToFile()
        {
            foreach (TableViewModel table in _Tables)
            {
                if (table.Id != 0) table.IsChecked = true;
            }
            var item = _Tables.Where(x => !x.AllSettingsLoad).FirstOrDefault();
            if (item == null)
            {   
                Save();
            }
            else
            {
                _Saving = true;
                EquipmentNodeViewModel equipmentNode = _Nodes[0] as EquipmentNodeViewModel;
                // General nodes are checked against table 0 and the others against table 1. For
                // example, with one unloaded general node and two non-general nodes of which one
                // is loaded, two nodes are driven through selection.
                foreach (SettingNodeViewModel child in equipmentNode.Children)
                {
                    if (child.IsGeneral)
                    {                      
                        if (_Tables[0].Settings.Where(x=> x.Name == child.NameNode).FirstOrDefault() == null)
                        {
                            if (child.IsSelected)
                            {
                                child.ReSelect();
                            }
                            else
                            {
                                child.IsSelected = true;
                            }
                            child.IsSelected = false;
                        }
                    }
                    else
                    {                        
                        if (_Tables[1].Settings.Where(x => x.Name == child.NameNode).FirstOrDefault() == null)
                        {
                            if (child.IsSelected)
                            {
                                child.ReSelect();
                            }
                            else
                            {
                                child.IsSelected = true;
                            }
                            child.IsSelected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a binary settings file chosen by the user and applies it only if the equipment
        /// name, model and version match. On a match, it resets every table's AllSettingsLoad,
        /// clears the error count, sets _Opening and drives every node through selection.
        /// UpdateSettings can then merge file values as responses arrive. Any exception from the
        /// dialog, the file or deserialization ends in the generic open-error warning.
        /// </summary>
        public void OpenSettingFromFile()
        {
            try
            {
                IOpenFileDialog openFileDialog = ServiceLocator.Resolve<IOpenFileDialog>();
                openFileDialog.Filter = Resources.FileFilterSetting;
                if (_DialogService.ShowOpenFileDialog(this, openFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    FileStream stream = new FileStream(openFileDialog.FileName, FileMode.Open);
                    var formatter = new BinaryFormatter();
                    // The binder limits which types the stream may name; a disallowed type throws
                    // and reaches the catch below.
                    formatter.Binder = new FileSettingsBinder();
                    // If Deserialize throws, _FileSettings stays null until a later open,
                    // GenerateFile or ExportSettings replaces it.
                    _FileSettings = null;
                    _FileSettings = (FileSettingsModel)formatter.Deserialize(stream);
                    stream.Dispose();

                    // The file's Version string must equal ProductionEquipmentVersionId formatted
                    // with ToString; name and model are compared as plain strings.
                    if (_EquipmentData.EquipmentName == _FileSettings.Equipment && _EquipmentData.Model == _FileSettings.Model && _EquipmentData.ProductionEquipmentVersionId.ToString() == _FileSettings.Version)
                    {
                        foreach (TableViewModel table in _Tables)
                        {
                            table.AllSettingsLoad = false;
                        }
                        _AmountErrors = 0;
                        _Opening = true;
                        foreach (TableViewModel table in _Tables)
                        {
                            if (table.Id != 0) table.IsChecked = true;
                        }
                        EquipmentNodeViewModel equipmentNode = _Nodes[0] as EquipmentNodeViewModel;
                        foreach (SettingNodeViewModel child in equipmentNode.Children)
                        {

                            // Unlike the non-general branch, a general node is first forced to
                            // unselected. Loaded and unloaded general nodes alike then pass
                            // through a selection, which queues a read carrying the file values.
                            if (child.IsGeneral)
                            {
                                child.IsSelected = false;
                                if (_Tables[0].Settings.Where(x => x.Name == child.NameNode).FirstOrDefault() == null)
                                {
                                    if (child.IsSelected)
                                    {
                                        child.ReSelect();
                                    }
                                    else
                                    {
                                        child.IsSelected = true;
                                    }
                                }
                                else
                                {
                                    child.IsSelected = true;
                                }
                                child.IsSelected = false;
                            }
                            else
                            {
                                if (_Tables[1].Settings.Where(x => x.Name == child.NameNode).FirstOrDefault() == null)
                                {
                                    if (child.IsSelected)
                                    {
                                        child.ReSelect();
                                    }
                                    else
                                    {
                                        child.IsSelected = true;
                                    }
                                    child.IsSelected = false;
                                }
                                else
                                {
                                    // A non-general setting that is already loaded is still
                                    // selected and deselected, so its reads are queued again with
                                    // _Opening set.
                                    child.IsSelected = true;
                                    child.IsSelected = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The version message is shown whenever versions differ. Any other
                        // mismatch, of name or of model, gets the model message.
                        if (_EquipmentData.ProductionEquipmentVersionId.ToString() != _FileSettings.Version)
                        {
                            var warningWindowViewModel = new WarningWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsOpenErrorProductEquipVersion);
                            _DialogService.ShowDialog<WarningWindow>(_Parent, warningWindowViewModel);
                            warningWindowViewModel.Dispose();
                        }
                        else
                        {
                            var warningWindowViewModel = new WarningWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsOpenErrorModel);
                            _DialogService.ShowDialog<WarningWindow>(_Parent, warningWindowViewModel);
                            warningWindowViewModel.Dispose();
                        }

                    }
                }
            }
            catch (Exception)
            {
                var warningWindowViewModel = new WarningWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsOpenError);
                _DialogService.ShowDialog<WarningWindow>(_Parent, warningWindowViewModel);
                warningWindowViewModel.Dispose();
            }
        }

        /// <summary>
        /// After this, _SiComEngine, _Requests and _EquipmentData are null, so methods that use
        /// them fail; it must be the last call on the instance.
        /// </summary>
        public void Free()
        {
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;


        }
        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Builds the tree root and the tables. UpdateNode is called before LoadTables because
        /// LoadTables counts the root's children to size each table. _FileSettings.Tables must
        /// exist before LoadTables, which appends one entry per table.
        /// </summary>
        private void InitData()
        {
            #region Ribbon
            CheckRibbonStatus(StatusSelector.DisableSettingsOptions);
            #endregion Ribbon

            _Settings = new ObservableCollection<SettingViewModel>();
            _Nodes = new ObservableCollection<INode>();
            EquipmentNodeViewModel equipmentNode = new EquipmentNodeViewModel(DefinitionGroup.SettingG, _EquipmentData);
            // Every node selection in the tree reaches Node_SelectedItem through this event.
            equipmentNode.SelectedItem += Node_SelectedItem;
            _Nodes.Add(equipmentNode);
            equipmentNode.UpdateNode();
            _Nodes[0].IsExpanded = true;
            RaisePropertyChanged("Nodes");

            _FileSettings = new FileSettingsModel();
            _FileSettings.Equipment = _EquipmentData.EquipmentName;
            _FileSettings.Model = _EquipmentData.Model;
            _FileSettings.Tables = new List<FileSettingTableModel>();

            LoadTables();
        }

        /// <summary>
        /// Maps a selector to ribbon flags. EnableSettingsOptions allows sending only when
        /// _AmountErrors is 0; after two out-of-range errors and one back in range, the count is 1
        /// and sending stays off. The refresh selectors change only CanRefreshSettings. Listeners
        /// are notified even when no case matches.
        /// </summary>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.EnableSettingsOptions:
                    if (_AmountErrors == 0)
                    {
                        _RibbonStatus.CanSendSettings = true;
                    }
                    else
                    {
                        _RibbonStatus.CanSendSettings = false;
                    }
                    _RibbonStatus.CanRefreshSettings = true;
                    _RibbonStatus.CanExportSettings = true;
                    _RibbonStatus.CanImportSettings = true;
                    break;
                case StatusSelector.DisableSettingsOptions:
                    _RibbonStatus.CanSendSettings = false;
                    _RibbonStatus.CanRefreshSettings = true;
                    _RibbonStatus.CanExportSettings = true;
                    _RibbonStatus.CanImportSettings = true;
                    break;
                case StatusSelector.DisableSettingsImportExport:
                    _RibbonStatus.CanSendSettings = false;
                    _RibbonStatus.CanExportSettings = false;
                    _RibbonStatus.CanImportSettings = false;
                    _RibbonStatus.CanRefreshSettings = false;
                    break;
                case StatusSelector.EnableSettingsRefresh:
                    _RibbonStatus.CanRefreshSettings = true;
                    break;
                case StatusSelector.DisableSettingsRefresh:
                    _RibbonStatus.CanRefreshSettings = false;
                    break;
            }
            var handler = ChangedRibbonStatus;
            if (handler != null)
            {
                handler(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Creates _EquipmentData.Tables + 1 tables, Ids 0 through Tables inclusive. For each it
        /// appends a FileSettingTableModel with the same TableId. Because both lists are filled in
        /// the same order from 0, UpdateSettings can index _FileSettings.Tables by table Id.
        /// </summary>
        private void LoadTables()
        {
            _Tables = new ObservableCollection<TableViewModel>();
            
            for (int i = 0; i <= _EquipmentData.Tables; i++)
            {
                int settingCount = 0;
                int generalSettingCount = 0;

                FileSettingTableModel tableModel = new FileSettingTableModel();
                tableModel.TableId = i;
                tableModel.Settings = new List<FileSettingModel>();
                _FileSettings.Tables.Add(tableModel);

                // Table 0 is sized by the count of general child nodes, and every other table by
                // the count of the rest. With 10 children of which 3 are general, table 0 gets 3
                // and each other table gets 7. Every child is assumed to be a
                // SettingNodeViewModel.
                if (i == 0)
                {
                    EquipmentNodeViewModel equipmentNode = _Nodes[0] as EquipmentNodeViewModel;
                    for (int j = 0; j < equipmentNode.Children.Count(); j++)
                    {
                        if (((SettingNodeViewModel)equipmentNode.Children[j]).IsGeneral) settingCount++;
                    }
                }
                else
                {
                    EquipmentNodeViewModel equipmentNode = _Nodes[0] as EquipmentNodeViewModel;
                    for (int j = 0; j < equipmentNode.Children.Count(); j++)
                    {
                        if (((SettingNodeViewModel)equipmentNode.Children[j]).IsGeneral) generalSettingCount++;
                    }
                    settingCount = equipmentNode.Children.Count - generalSettingCount;
                }
                TableViewModel tableViewModel = new TableViewModel(i,_EquipmentData, settingCount);
                tableViewModel.UserUpdateSetting += TableViewModel_UserUpdateSetting;
                tableViewModel.AllLoad += TableViewModel_AllLoad;
                tableViewModel.SettingInRange += TableViewModel_SettingInRange;
                tableViewModel.ErrorSettingOutRange += TableViewModel_ErrorSettingOutRange;
                tableViewModel.TableClose += Table_Close;
                tableViewModel.TableDropDownOpen += SettingItem_DropDownOpen;
                tableViewModel.TableDropDownClose += SettingItem_DropDownClose;
                // With DefaultFirstTable set, only tables 0 and 1 start checked.
                if (Properties.Settings.Default.DefaultFirstTable && i > 1)
                {
                    tableViewModel.IsChecked = false;
                }
                _Tables.Add(tableViewModel);
            }
        }

        /// <summary>
        /// Handles one engine response name split on ':'. A three-part name is a package: its first
        /// part is the table Id, and every response whose PackageName equals it is applied. A
        /// four-part name is a single item found by Name. For example, package "2:X:Y" applies to
        /// table 2 each response named like "2:X:Y:Z", passing X, Y and Z to UpdateSettingModel.
        /// The first part must parse as an int.
        /// </summary>
        private void UpdateSettings(string name, ObservableCollection<CommandResponse> responses)
        {
            var settingNameSplit = name.Split(new[] { ':' });
            List<CommandResponse> response = responses.Where(x => x.PackageName == name).ToList();
            if (settingNameSplit.Length == 3)
            {
                var table = _Tables.Where(x => x.Id == int.Parse(settingNameSplit[0])).FirstOrDefault();
                for (int i = 0; i < response.Count; i++)
                {
                    // The table stays the one taken from the package name. Each response's own
                    // first segment is split off but not used to choose a table.
                    settingNameSplit = response[i].Name.Split(new[] { ':' });
                    if (settingNameSplit.Length == 4)
                    {
                        bool? okUpdate;
                        if (_Opening)
                        {
                            // While opening, the table also gets the file's matching table so it
                            // can apply stored values.
                            okUpdate = table.UpdateSettingModel(settingNameSplit[1], settingNameSplit[2], settingNameSplit[3], response[i], _FileSettings.Tables[table.Id]);
                        }
                        else
                        {
                            okUpdate = table.UpdateSettingModel(settingNameSplit[1], settingNameSplit[2], settingNameSplit[3], response[i], null);
                        }
                        // Only a true result counts toward _CurrentSettingsUpdate; null and false
                        // are ignored.
                        if (okUpdate != null && okUpdate.Value) _CurrentSettingsUpdate++;
                    }
                }
            }
            else if (settingNameSplit.Length == 4)
            {
                var table = _Tables.Where(x => x.Id == int.Parse(settingNameSplit[0])).FirstOrDefault();
                bool? okUpdate;
                if (_Opening)
                {
                    okUpdate = table.UpdateSettingModel(settingNameSplit[1], settingNameSplit[2], settingNameSplit[3], responses.Where(x => x.Name == name).FirstOrDefault(), _FileSettings.Tables[table.Id]);
                }
                else
                {
                    okUpdate = table.UpdateSettingModel(settingNameSplit[1], settingNameSplit[2], settingNameSplit[3], responses.Where(x => x.Name == name).FirstOrDefault(), null);
                }
                if (okUpdate!=null && okUpdate.Value) _CurrentSettingsUpdate++;
            }
            CheckRibbonStatus(StatusSelector.EnableSettingsRefresh);
            // During a send each response checks for completion. Otherwise the pending-change
            // total is recomputed, and sending is disabled when nothing is left to send.
            if (_Sending)
            {
                EndSendingSettings();
            }
            else
            {
                _TotalSettigsToUpdate = _Tables.Sum(x => x.SettingsItemsToUpdate);
                if (_TotalSettigsToUpdate == 0)CheckRibbonStatus(StatusSelector.DisableSettingsOptions);
            }
        }

        /// <summary>
        /// Runs the whole dialog and write synchronously on the UI dispatcher, so it can be reached
        /// from non-UI threads such as the AllLoad handler. The suggested name is alias (or name) +
        /// model + the set extension. _Saving is cleared whether or not the user confirms, and the
        /// ribbon options are re-enabled afterwards.
        /// </summary>
        private void Save()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                ISaveFileDialog saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialog.InitialDirectory = Properties.Settings.Default.DefaultSettingFolder;
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.Filter = Resources.FileFilterSetting + "|" + Resources.FileFilterXml;
                if (_EquipmentData.EquipmentNameAlias != null)
                {
                    saveFileDialog.FileName = _EquipmentData.EquipmentNameAlias + _EquipmentData.Model + Resources.ExtensionSet;
                }
                else
                {
                    saveFileDialog.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model + Resources.ExtensionSet;
                }
                if (_DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // The check is an ordinal, case-sensitive match on the last three characters:
                    // "a.xml" is written as XML, while "a.XML" or "a.set" is written in binary.
                    if (!saveFileDialog.FileName.Substring(saveFileDialog.FileName.Length - 3, 3).Equals("xml"))
                    {
                        var formatter = new BinaryFormatter();
                        using (FileStream stream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            // The binary form is built from Guids and raw values by GenerateFile;
                            // the target file has already been created or truncated by this point.
                            GenerateFile();
                            formatter.Serialize(stream, _FileSettings);
                        }
                        var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);
                        infoWindowViewModel.Dispose();
                    }
                    else
                    {
                        XmlSerializer formatter = new XmlSerializer(typeof(FileSettingsModel));
                        using (StreamWriter stream = new StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.UTF8))
                        {
                            // The XML form is built by ExportSettings with names and descriptions
                            // instead of Guids, and it replaces _FileSettings.
                            ExportSettings(saveFileDialog);
                            formatter.Serialize(stream, _FileSettings);
                        }
                        var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);
                        infoWindowViewModel.Dispose();
                    }
                }
                _Saving = false;
            }));
            CheckRibbonStatus(StatusSelector.EnableSettingsOptions);
        }

        /// <summary>
        /// Called after each response while sending. The success dialog appears only when the
        /// counted updates equal the expected total; with total 5, it appears on the fifth true
        /// update. With a total of 0, the first response that leaves the count at 0 shows it.
        /// Sending is disabled in every case.
        /// </summary>
        private void EndSendingSettings()
        {
            if (_CurrentSettingsUpdate == _TotalSettigsToUpdate)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    var infoWindowViewModel = new InfoWindowViewModel( Resources.XamlSettingTitle, Resources.MessageSettingsSendSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindowViewModel);
                    infoWindowViewModel.Dispose();
                }));
                _Sending = false;
            }
            CheckRibbonStatus(StatusSelector.DisableSettingsOptions);
        }

        /// <summary>
        /// Takes the first selected child of the root, unloads that setting by name from every
        /// table, then collapses and deselects it. When the tables at positions 0 and 1 are both
        /// empty, the refresh and send options are turned off.
        /// </summary>
        private void RemoveSelectedSetting()
        {
            INode nodeToRemove = ((EquipmentNodeViewModel)_Nodes[0]).Children.Where(x => x.IsSelected).FirstOrDefault();
            if (nodeToRemove != null)
            {
                foreach (TableViewModel table in _Tables)
                {
                    table.UnLoadSettingModel(nodeToRemove.NameNode);
                    if (table.Id == 0) RaisePropertyChanged("GeneralSettings");
                }
                nodeToRemove.IsExpanded = false;
                nodeToRemove.IsSelected = false;
            }
            if (_Tables[0].Settings.Count == 0 && _Tables[1].Settings.Count == 0)
            {
                CheckRibbonStatus(StatusSelector.DisableSettingsRefresh);
                CheckRibbonStatus(StatusSelector.DisableSettingsOptions);
            }            
        }

        /// <summary>
        /// Unloads every child's setting from every table and raises "GeneralSettings" once per
        /// child, after table 0 is updated.
        /// </summary>
        private void RemoveAllSettings()
        {
            foreach (INode node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                foreach (TableViewModel table in _Tables)
                {
                    table.UnLoadSettingModel(node.NameNode);
                    if (table.Id == 0) RaisePropertyChanged("GeneralSettings");
                }
            }
        }

        /// <summary>
        /// Rebuilds _FileSettings in the binary-file form. It holds equipment name, model and the
        /// version Id as a string, and each table's TableId is its position in _Tables. Each
        /// setting and item is keyed by its Guid, and items carry DataFloat and DataInt. DataText
        /// and DataIp are copied only when non-null.
        /// </summary>
        private void GenerateFile()
        {
            _FileSettings = new FileSettingsModel();
            _FileSettings.Equipment = _EquipmentData.EquipmentName;
            _FileSettings.Model = _EquipmentData.Model;
            _FileSettings.Version = _EquipmentData.ProductionEquipmentVersion.Id.ToString();
            _FileSettings.Tables = new List<FileSettingTableModel>();
            int i = 0;

            foreach (TableViewModel _TableViewModel in _Tables)
            {
                FileSettingTableModel tableModel = new FileSettingTableModel();
                tableModel.TableId = i;
                tableModel.Settings = new List<FileSettingModel>();

                foreach (SettingViewModel _SettingViewModel in _TableViewModel.Settings)
                {
                    FileSettingModel settingsModel = new FileSettingModel();
                    settingsModel.Items = new List<FileSettingItemModel>();
                    settingsModel.SettigId = _SettingViewModel.SelectedSetting.Guid.Value;

                    foreach (SettingItemViewModel _SettingItemViewModel in _SettingViewModel.SettingItems)
                    {
                        FileSettingItemModel settingsItemModel = new FileSettingItemModel();
                        settingsItemModel.SettigItemId = _SettingItemViewModel.SelectedSettingItem.Guid.Value;
                        settingsItemModel.DataFloat = _SettingItemViewModel.DataFloat;
                        settingsItemModel.DataInt = _SettingItemViewModel.DataInt;

                        if (_SettingItemViewModel.DataText != null)
                        {
                            settingsItemModel.DataText = _SettingItemViewModel.DataText;
                        }
                        if (_SettingItemViewModel.SelectedSettingEnumItem != null)
                        {
                            // For an enumerated item, the selected enum value replaces DataInt.
                            settingsItemModel.DataInt = _SettingItemViewModel.SelectedSettingEnumItem.Value.Value;
                        }
                        if (_SettingItemViewModel.DataIp != null)
                        {
                            settingsItemModel.DataIp = _SettingItemViewModel.DataIp;
                        }
                        settingsModel.Items.Add(settingsItemModel);
                    }
                    tableModel.Settings.Add(settingsModel);
                }
                _FileSettings.Tables.Add(tableModel);
                i++;
            }
        }

        /// <summary>
        /// Rebuilds _FileSettings in the readable XML form. Model holds the equipment identifier,
        /// and Serial is added. Settings and items are described by name, and an enum item stores
        /// its entry's Name rather than its value. Any exception is shown as the save-error warning
        /// and not rethrown.
        /// </summary>
        public void ExportSettings(IFileDialog dialog)
        {
            try
            {
                
                _FileSettings = new FileSettingsModel();
                _FileSettings.Equipment = _EquipmentData.EquipmentFullName;
                _FileSettings.Serial = _EquipmentData.Serial;
                _FileSettings.Model = _EquipmentData.Identifier;
                _FileSettings.Tables = new List<FileSettingTableModel>();

                int i = 0;
                foreach (TableViewModel _TableViewModel in _Tables)
                {
                    FileSettingTableModel tableModel = new FileSettingTableModel();
                    tableModel.TableId = i;
                    tableModel.Settings = new List<FileSettingModel>();

                    foreach (SettingViewModel _SettingViewModel in _TableViewModel.Settings)
                    {
                        FileSettingModel settingsModel = new FileSettingModel();
                        settingsModel.SettingsName = _SettingViewModel.Name;
                        settingsModel.Items = new List<FileSettingItemModel>();
                        foreach (SettingItemViewModel _SettingItemViewModel in _SettingViewModel.SettingItems)
                        {
                            FileSettingItemModel settingsItemModel = new FileSettingItemModel();
                            settingsItemModel.SettingDescription = _SettingItemViewModel.ItemName;
                            settingsItemModel.DataFloat = _SettingItemViewModel.DataFloat;
                            settingsItemModel.DataInt = _SettingItemViewModel.DataInt;
                            if (_SettingItemViewModel.DataText != null)
                            {
                                settingsItemModel.DataText = _SettingItemViewModel.DataText;
                            }
                            if (_SettingItemViewModel.SelectedSettingEnumItem != null)
                            {
                                settingsItemModel.DataEnumDescrip = _SettingItemViewModel.SelectedSettingEnumItem.Name;
                            }
                            if (_SettingItemViewModel.DataIp != null)
                            {
                                settingsItemModel.DataIp = _SettingItemViewModel.DataIp;
                            }
                            settingsModel.Items.Add(settingsItemModel);
                        }
                        tableModel.Settings.Add(settingsModel);
                    }
                    _FileSettings.Tables.Add(tableModel);
                    i++;

                }
            }
            catch (Exception)
            {
                var warningWindowViewModel = new WarningWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, warningWindowViewModel);
                warningWindowViewModel.Dispose();
            }
        }
        
        #endregion Private Method

        #region Events

        /// <summary>
        /// For a setting node, it loads the setting and queues reads. A general setting goes to
        /// table 0 under its translated name with one read. Any other setting goes to every table
        /// with Id != 0 with one read per table; with tables 0–3 that is three reads. Selecting any
        /// other node type marks every table as not fully loaded and drives every child through
        /// select/deselect, loading all settings.
        /// </summary>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (e.NodeTypeSelector == NodeSelector.Setting)
            {
                if (e.SelectedSetting != null)
                {
                    // Clearing _Sending makes later responses count as reads in UpdateSettings
                    // rather than as send completions.
                    _Sending = false;
                    if (e.SelectedSetting.General)
                    {
                        // The wait cursor covers only this synchronous load and queueing;
                        // responses arrive later through ProgressChanged.
                        UICursor = Cursors.Wait;
                        TableViewModel table = _Tables.Where(x => x.Id == 0).FirstOrDefault();
                        table.LoadSettingModel(e.SelectedSetting.NameTranslated, e.SelectedSetting);

                        lock (_Requests)
                        {
                            _Requests.IsEnabled = false;
                            _Requests.SelectedSetting = e.SelectedSetting;
                            _Requests.IsRead = true;
                            _Requests.Table = table.Id;
                            _Requests.Add(DefinitionGroup.SettingG);
                        }
                        UICursor = Cursors.Arrow;
                        RaisePropertyChanged("GeneralSettings");
                    }
                    else
                    {
                        UICursor = Cursors.Wait;
                        foreach (TableViewModel table in _Tables.Where(x => x.Id != 0))
                        {
                            table.LoadSettingModel(e.SelectedSetting.Name, e.SelectedSetting);
                        }

                        lock (_Requests)
                        {
                            foreach (TableViewModel table in _Tables.Where(x => x.Id != 0))
                            {
                                _Requests.IsEnabled = false;
                                _Requests.SelectedSetting = e.SelectedSetting;
                                _Requests.IsRead = true;
                                _Requests.Table = table.Id;
                                _Requests.Add(DefinitionGroup.SettingG);
                            }
                        }
                        UICursor = Cursors.Arrow;
                    }
                }
            }
            else
            {
                foreach (TableViewModel table in _Tables)
                {
                    table.AllSettingsLoad = false;
                }
                CheckRibbonStatus(StatusSelector.DisableSettingsOptions);
                EquipmentNodeViewModel equipmentNode = _Nodes[0] as EquipmentNodeViewModel;
                foreach (SettingNodeViewModel child in equipmentNode.Children)
                {
                    child.IsSelected = true;
                    child.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// A user edit re-enables the options; sending still depends on _AmountErrors being 0.
        /// </summary>
        private void TableViewModel_UserUpdateSetting(object sender, EventArgs e)
        {
            CheckRibbonStatus(StatusSelector.EnableSettingsOptions);
        }

        /// <summary>
        /// Raised as tables finish loading. Once no table reports AllSettingsLoad false, a pending
        /// save runs and a pending open ends.
        /// </summary>
        private void TableViewModel_AllLoad(object sender, EventArgs e)
        {
            if (_Saving)
            {
                if (_Tables.Where(x => !x.AllSettingsLoad).Count() == 0)
                {
                    // _Saving is cleared before Save so a later AllLoad event does not start a
                    // second save.
                    _Saving = false;
                    Save();
                }
            }
            if (_Opening)
            {
                if (_Tables.Where(x => !x.AllSettingsLoad).Count() == 0)
                {
                    _Opening = false;
                }
            }
        }
        private void TableViewModel_SettingInRange(object sender, EventArgs e)
        {
            _AmountErrors--;
            CheckRibbonStatus(StatusSelector.EnableSettingsOptions);
        }

        private void TableViewModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            _AmountErrors++;
            CheckRibbonStatus(StatusSelector.EnableSettingsOptions);
        }

        /// <summary>
        /// Deselects every tree node whose setting Id matches the closed one; all children are
        /// assumed to be SettingNodeViewModel.
        /// </summary>
        private void Table_Close(object sender, SettingEventArgs e)
        {
            foreach (SettingNodeViewModel child in ((EquipmentNodeViewModel)_Nodes[0]).Children)
            {
                if (child.SelectedSetting.Id == e.Id) child.IsSelected = false;
            }
        }

        private void SettingItem_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
        }

        private void SettingItem_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
        }
        #endregion Events

        #region Binder

        /// <summary>
        /// Restricts what BinaryFormatter may build when reading a settings file: only primitives,
        /// string, decimal, Guid, DateTime, arrays and List&lt;&gt;/Nullable&lt;&gt; of those, and
        /// types in the FileSettingsModel namespace. Any other type named in the stream throws
        /// SerializationException, which OpenSettingFromFile and the other readers of a settings
        /// file turn into the generic open-error dialog.
        /// </summary>
        internal sealed class FileSettingsBinder : SerializationBinder
        {
            /// <summary>
            /// Type.GetType with throwOnError false yields null for a name it cannot resolve, which
            /// is treated like a disallowed type; the exception message is the type name.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException(typeName);
                }
                return type;
            }

            /// <summary>
            /// Checks recursively. int[][] reduces to int[] and then to int, which is allowed.
            /// List&lt;Guid&gt; passes on the List&lt;&gt; definition and then on Guid.
            /// Dictionary&lt;string,int&gt; fails on its generic definition. A type counts by
            /// namespace, so any type declared in FileSettingsModel's namespace passes.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    if (definition != typeof(List<>) && definition != typeof(Nullable<>)) return false;
                    return type.GetGenericArguments().All(IsAllowed);
                }
                return type.IsPrimitive
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(Guid)
                    || type == typeof(DateTime)
                    || type.Namespace == typeof(FileSettingsModel).Namespace;
            }
        }

        #endregion Binder
    }
}
