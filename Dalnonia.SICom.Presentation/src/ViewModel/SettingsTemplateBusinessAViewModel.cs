/*
 * Drives a settings-template workspace: it either deserializes an existing settings file or starts
 * a new template, then has a SettingsFileWorker load equipment data in the background. When that
 * load completes, it builds the equipment node tree and one table view model per equipment table,
 * and asks the worker to load all settings into them. When that second load completes, the
 * template is shown and the ribbon is updated. Table events keep an unsaved flag and an
 * out-of-range error count, and together these decide whether Save and Save As are enabled,
 * announced through ChangedRibbonStatus. The expected order is constructor, InitData, the
 * equipment-data callback, then the all-settings callback; Free detaches the worker handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;

using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using Dalnonia.SICom.Presentation.Worker;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Settings Template ViewModel
    /// </summary>
    public class SettingsTemplateBusinessAViewModel : WorkspaceViewModel
    {
        #region Fields

        /// <summary>
        /// Dialog Service
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Ribbon Status
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Name Area
        /// </summary>
        private string _NameArea;

        /// <summary>
        /// Equipments Tree Parent
        /// </summary>
        private object _Parent;

        /// <summary>
        /// Fix Position 
        /// </summary>
        private bool _Fix;

        /// <summary>
        /// Flag not saved
        /// </summary>
        private string _FlagNotSaved;

        /// <summary>
        /// EquipmentData
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// List Nodes
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// List Settings
        /// </summary>
        private ObservableCollection<SettingsTableSettingTemplateViewModel> _Settings;

        /// <summary>
        /// List Tables
        /// </summary>
        private ObservableCollection<SettingsTableTemplateViewModel> _Tables;

        /// <summary>
        /// File Settings
        /// </summary>
        private FileSettingsModel _FileSettings;

        /// <summary>
        /// Bool Save spin process
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Bool Save visibility control container
        /// </summary>
        private Visibility _VisibilityTemplate = Visibility.Collapsed;

        /// <summary>
        /// Amount settings fail
        /// </summary>
        private int _AmountErrors = 0;

        /// <summary>
        /// Name equipment
        /// </summary>
        private string _Equipment;

        /// <summary>
        /// Model equipment
        /// </summary>
        private string _Model;

        /// <summary>
        /// Production equipment version identifier
        /// </summary>
        private int _ProductionEquipmentVersionId;

        /// <summary>
        /// File Name
        /// </summary>
        private string _FileName;

        /// <summary>
        /// SettingsFileWorker instance
        /// </summary>
        private SettingsFileWorker _Worker;
        #endregion

        #region Events

        /// <summary>
        /// Event send workspace selected feature to the main window
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Event to notify UI to change ribbon status
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;
        #endregion

        #region Propiedades

        /// <summary>
        /// Ribbon Status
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
                this.RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Selected Workspace
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            // Reading this getter raises SelectedWorkspace on every read, passing this workspace
            // and the current ribbon status, so a binding that reads it notifies the main window.
            // The setter ignores its value and only raises a change notification, which makes
            // bindings read the getter again and so raise the event again.
            get
            {
                // raise selected feature
                var handler = SelectedWorkspace;
                if (handler != null)
                {
                    // if there are subscribers, raise the event
                    handler(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }

                return this;
            }
            set
            {
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Name Area
        /// </summary>
        public string NameArea
        {
            get
            {
                return _NameArea;
            }
            set
            {
                // The value is wrapped in the title start and end resources and _FlagNotSaved is
                // appended, so callers set _FlagNotSaved before assigning; with the flag set to
                // "*", the title ends with "*".
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity + _FlagNotSaved;
                this.RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Image Settings
        /// </summary>
        public string WorkspaceImage
        {
            get
            {
                // Pack URI of the 16x16 icon shown for this workspace.
                return "/SICom;component/Images/16x16/SettingFile.png";
            }
        }

        /// <summary>
        /// Image to show in workspaces tool tip 
        /// </summary>
        public string ToolTipImage
        {
            get { return Resources.ImageToolTipSettings; }
        }

        /// <summary>
        /// Spin Process Settings
        /// </summary>
        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Fix Position 
        /// </summary>
        public bool Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// List Nodes
        /// </summary>
        public ObservableCollection<INode> Nodes
        {
            get
            {
                return _Nodes;
            }
            set
            {
                _Nodes = value;
                this.RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// List Settings
        /// </summary>
        public ObservableCollection<SettingsTableSettingTemplateViewModel> Settings
        {
            get { return _Settings; }
            set { _Settings = value; this.RaisePropertyChanged("Settings"); }
        }

        /// <summary>
        /// List General Settings
        /// </summary>
        public ObservableCollection<SettingsTableSettingTemplateViewModel> GeneralSettings
        {
            get
            {
                if (_Tables != null)
                {
                    // Returns the settings of the table whose Id is 0, which LoadTables builds
                    // first as the general table; before LoadTables has run, _Tables is null and
                    // this returns null.
                    return _Tables.Where(x => x.Id == 0).FirstOrDefault().Settings;
                }

                return null;
            }
            // The setter discards its value and only notifies; Worker_LoadAllSettingsCompleted
            // raises the same notification directly.
            set { this.RaisePropertyChanged("GeneralSettings"); }
        }

        /// <summary>
        /// List Sub Tables
        /// </summary>
        public ObservableCollection<SettingsTableTemplateViewModel> Tables
        {
            get { return _Tables; }
            set { _Tables = value; this.RaisePropertyChanged("Tables"); }
        }

        /// <summary>
        /// Template Visibility
        /// </summary>
        public Visibility VisibilityTemplate
        {
            get { return _VisibilityTemplate; }
            set { _VisibilityTemplate = value; this.RaisePropertyChanged("VisibilityTemplate"); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// SettingsTemplateBusinessAViewModel
        /// </summary>
        /// <param name="equipment">Equipment</param>
        /// <param name="model">Model</param>
        /// <param name="productionEquipmentVersionId">Production equipment version identifier</param>
        /// <param name="firmwareVersion">Firmware version</param>
        /// <param name="fileName">File name</param>
        /// <param name="ribbon">Ribbon</param>
        /// <param name="parent">Parent window</param>
        public SettingsTemplateBusinessAViewModel(RibbonStatus ribbon, string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName, object parent)
        {
            _DialogService = ServiceLocator.Resolve<IDialogService>();

            // A null ribbon throws, but only after the dialog service has been resolved.
            if (ribbon == null) throw new ArgumentNullException("ribbon");

            _RibbonStatus = ribbon;
            _Equipment = equipment;
            _Model = model;

            // Without a value the id stays 0; when a file is opened, OpenFromFile later replaces
            // it with the file's Version.
            if (productionEquipmentVersionId.HasValue)
            {
                _ProductionEquipmentVersionId = productionEquipmentVersionId.Value;
            }

            _FileName = fileName;
            _Parent = parent;

            // A null file name means a new, unsaved template: the flag is "*" and the title is
            // built from equipment, model and the settings extension. An existing file gets its
            // path as the title and no flag.
            if (fileName == null)
            {
                _FlagNotSaved = "*";
                this.NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + equipment + model + Resources.ExtensionSet;
            }
            else
            {
                _FlagNotSaved = string.Empty;
                this.NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + fileName;
            }

            // The two completion handlers chain the loading: the equipment-data callback starts
            // the all-settings load, whose callback finishes the setup.
            _Worker = new SettingsFileWorker();
            _Worker.LoadEquipmentDataCompleted += new EventHandler<GuidEventArgs>(Worker_LoadEquipmentDataCompleted);
            _Worker.LoadAllSettingsCompleted += new EventHandler<GuidEventArgs>(Worker_LoadAllSettingsCompleted);
        }
        #endregion

        #region Commands

        /// <summary>
        /// InitData
        /// </summary>
        public void InitData()
        {
            // The file is read first so that its equipment, model and version replace the
            // constructor values before they are passed to the worker. Save options stay disabled
            // until Worker_LoadAllSettingsCompleted enables them again.
            OpenFromFile();
            this.CheckRibbonStatus(StatusSelector.DisableSettingsFileOptions);
            _Worker.LoadEquipmentDataAsync(_ProductionEquipmentVersionId, _Equipment, _Model);
        }

        /// <summary>
        /// Save
        /// </summary>
        public void Save()
        {
            // With a known path, the file is overwritten with FileMode.Create using binary
            // serialization of _FileSettings, whatever the path's extension; without a path,
            // saving falls through to SaveAs.
            if (_FileName != null)
            {
                // Create file
                using (FileStream fs = new FileStream(_FileName, FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter bf = new BinaryFormatter();

                    // save settings to file
                    bf.Serialize(fs, _FileSettings);
                }

                // After a successful write, the flag is cleared before the title is rebuilt, so
                // the title loses its "*". The ribbon then drops Save but keeps Save As when there
                // are no errors, and the tables clear their status.
                _FlagNotSaved = string.Empty;
                this.NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _FileName;
                this.CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
                this.CleanStatus();
            }
            else
            {
                this.SaveAs();
            }
        }

        /// <summary>
        /// SaveAs
        /// </summary>
        public void SaveAs()
        {
            // Captured by the delegate below; Dispatcher.Invoke runs synchronously, so the value
            // is final by the time it is tested after the call.
            bool saved = false;
            // The dialog and the file writing run on the UI thread through the application
            // dispatcher.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                ISaveFileDialog saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialog.InitialDirectory = Properties.Settings.Default.DefaultSettingFolder;
                saveFileDialog.CheckFileExists = false;
                // The suggested name matches the title used for a new template: equipment, then
                // model, then the settings extension.
                saveFileDialog.FileName = _Equipment + _Model + Resources.ExtensionSet;
                saveFileDialog.Filter = Resources.FileFilterSetting + "|" + Resources.FileFilterXml;

                if (_DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    saved = true;
                    // The format is chosen from the last three characters of the chosen name:
                    // anything not ending in "xml" (compared case-sensitively) is written with
                    // BinaryFormatter, so "a.set" is binary and "a.xml" is XML.
                    if (saveFileDialog.FileName.Substring(saveFileDialog.FileName.Length - 3, 3) != "xml")
                    {
                        // Create file
                        using (FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();

                            // save settings to file
                            bf.Serialize(fs, _FileSettings);
                        }

                        InfoWindowViewModel model = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(this, model);

                        // Only this binary branch adopts the chosen path, so later Save calls
                        // overwrite it and the title below shows it.
                        _FileName = saveFileDialog.FileName;

                        model.Dispose();
                    }
                    else
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(FileSettingsModel));
                        using (StreamWriter sw = new System.IO.StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.UTF8))
                        {
                            // ExportSettings replaces _FileSettings with a model rebuilt from the
                            // current table view models, after the file has already been opened
                            // for overwrite. If it fails, it shows its own warning and
                            // serialization still proceeds with whatever model it built. _FileName
                            // is not changed in this branch.
                            ExportSettings(saveFileDialog);

                            xs.Serialize(sw, _FileSettings);
                        }

                        InfoWindowViewModel model = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(this, model);

                        model.Dispose();
                    }
                }
            });

            // Reached with saved set only after the dialog returned OK; a cancelled dialog leaves
            // the flag, title and ribbon as they were.
            if (saved)
            {
                _FlagNotSaved = string.Empty;
                this.NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _FileName;
                this.CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
                this.CleanStatus();
            }
        }

        /// <summary>
        /// Free
        /// </summary>
        public void Free()
        {
            // Removing freshly created delegates works because delegate equality compares target
            // and method. Clearing the equipment data means a later HelperSettings call passes
            // null.
            _Worker.LoadEquipmentDataCompleted -= new EventHandler<GuidEventArgs>(Worker_LoadEquipmentDataCompleted);
            _Worker.LoadAllSettingsCompleted -= new EventHandler<GuidEventArgs>(Worker_LoadAllSettingsCompleted);
            _EquipmentData = null;
        }

        /// <summary>
        /// Helper Settings
        /// </summary>
        public void HelperSettings()
        {
            // Passes the current equipment data, which is null until the worker's first load
            // completes.
            HelperSettingsViewModel model = new HelperSettingsViewModel(_EquipmentData);
            _DialogService.ShowDialog<HelperSettingsWindow>(this, model);
            model.Dispose();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ribbon Buttons State Selector
        /// </summary>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // For Enable with zero errors, Save is on only while the unsaved flag is non-empty,
            // and Save As is always on. Any errors turn both off; for example, with _AmountErrors
            // at 2, both are false. Disable turns both off unconditionally.
            switch (statusSelector)
            {
                case StatusSelector.EnableSettingsFileOptions:

                    if (_AmountErrors == 0)
                    {
                        if (string.IsNullOrEmpty(_FlagNotSaved))
                        {
                            _RibbonStatus.CanSave = false;
                        }
                        else
                        {
                            _RibbonStatus.CanSave = true;
                        }

                        _RibbonStatus.CanSaveAs = true;
                    }
                    else
                    {
                        _RibbonStatus.CanSave = false;
                        _RibbonStatus.CanSaveAs = false;
                    }

                    break;
                case StatusSelector.DisableSettingsFileOptions:

                    _RibbonStatus.CanSave = false;
                    _RibbonStatus.CanSaveAs = false;
                    break;
                default:
                    break;
            }

            // raise selected feature
            var handler = ChangedRibbonStatus;
            // The event is raised after every call, including the default case where the status is
            // left unchanged.
            if (handler != null)
            {
                // if there are subscribers, raise the event
                handler(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// LoadTables
        /// </summary>
        private void LoadTables()
        {
            // Builds tables for ids 0 through _EquipmentData.Tables inclusive, so a value of 3
            // yields four tables, with table 0 as the general table.
            _Tables = new ObservableCollection<SettingsTableTemplateViewModel>();

            for (int tableId = 0; tableId <= _EquipmentData.Tables; tableId++)
            {
                int index = 0;
                SettingsTableTemplateViewModel table;

                // For a new template, an empty table entry is appended to the _FileSettings
                // created in the equipment-data callback; a model read from a file keeps the
                // tables it already has.
                if (_FileName == null)
                {
                    FileSettingTableModel settingTable = new FileSettingTableModel();
                    settingTable.TableId = tableId;
                    settingTable.Settings = new List<FileSettingModel>();
                    _FileSettings.Tables.Add(settingTable);
                }

                // The general table gets 1. Every other table gets the first node's child count
                // minus one, which requires _Nodes[0] to be an EquipmentNodeViewModel; the
                // equipment-data callback adds that node before calling this method.
                if (tableId == 0)
                {
                    index = 1;
                }
                else
                {
                    index = ((_Nodes[0] as EquipmentNodeViewModel).Children.Count - 1);
                }

                table = new SettingsTableTemplateViewModel(tableId, _EquipmentData, index);
                // These subscriptions feed the unsaved flag, the error count and the Fix property.
                table.UserUpdateSetting += new EventHandler(this.TableViewModel_UserUpdateSetting);
                table.SettingInRange += new EventHandler(this.TableViewModel_SettingInRange);
                table.ErrorSettingOutRange += new EventHandler(this.TableViewModel_ErrorSettingOutRange);
                table.DropDownOpen += new EventHandler(this.TableViewModel_DropDownOpen);
                table.DropDownClose += new EventHandler(this.TableViewModel_DropDownClose);
                _Tables.Add(table);
            }
        }

        /// <summary>
        /// OpenFromFile
        /// </summary>
        private void OpenFromFile()
        {
            try
            {
                if (_FileName != null)
                {
                    // Any failure here, such as a missing file, an unreadable stream, or a Version
                    // that int.Parse rejects, is caught and reported below.
                    FileStream fs = new FileStream(_FileName, FileMode.Open);

                    BinaryFormatter bf = new BinaryFormatter();
                    // A SerializationBinder controls which types the formatter resolves while
                    // reading the file.
                    bf.Binder = new SettingsBusinessGViewModel.FileSettingsBinder();

                    // Cleared before reading, so a failed deserialization leaves null rather than
                    // the previous model.
                    _FileSettings = null;

                    _FileSettings = (FileSettingsModel)bf.Deserialize(fs);

                    fs.Dispose();

                    _Equipment = _FileSettings.Equipment;
                    _Model = _FileSettings.Model;
                    _ProductionEquipmentVersionId = int.Parse(_FileSettings.Version);
                }
            }
            catch (Exception)
            {
                // The error dialog is shown on the UI thread and owned by the parent object passed
                // to the constructor.
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    ErrorWindowViewModel model = new ErrorWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsOpenError);
                    _DialogService.ShowDialog<ErrorWindow>(_Parent, model);
                });
            }
        }

        /// <summary>
        /// CleanStatus
        /// </summary>
        private void CleanStatus()
        {
            // Requires _Tables to exist, so it is valid only after LoadTables has run.
            foreach (var item in _Tables)
            {
                item.CleanStatus();
            }
        }

        /// <summary>
        /// Exports the settings.
        /// </summary>
        /// <param name="dialog">IFileDialog.</param>
        public void ExportSettings(IFileDialog dialog)
        {
            try
            {
                // create file settings model
                _FileSettings = new FileSettingsModel();
                _FileSettings.Equipment = _EquipmentData.EquipmentFullName;
                _FileSettings.Serial = _EquipmentData.Serial;
                _FileSettings.Model = _EquipmentData.Identifier;
                _FileSettings.Tables = new List<FileSettingTableModel>();

                int index = 0;
                // TableId comes from enumeration position rather than table.Id; LoadTables adds
                // tables in id order, so the two match.
                foreach (var table in _Tables)
                {
                    FileSettingTableModel tableConfig = new FileSettingTableModel();
                    tableConfig.TableId = index;
                    tableConfig.Settings = new List<FileSettingModel>();

                    foreach (SettingsTableSettingTemplateViewModel setting in table.Settings)
                    {
                        FileSettingModel fileSetting = new FileSettingModel();
                        fileSetting.SettingsName = setting.Name;
                        fileSetting.Items = new List<FileSettingItemModel>();

                        foreach (SettingsTableSettingItemTemplateViewModel item in setting.SettingItems)
                        {
                            FileSettingItemModel settingItem = new FileSettingItemModel();
                            settingItem.SettingDescription = item.ItemName;
                            // Float and int values are always copied, while text and the enum
                            // description are copied only when present, leaving those fields at
                            // their defaults otherwise.
                            settingItem.DataFloat = item.DataFloat;
                            settingItem.DataInt = item.DataInt;

                            if (item.DataText != null)
                            {
                                settingItem.DataText = item.DataText;
                            }

                            if (item.SelectedSettingEnumItem != null)
                            {
                                settingItem.DataEnumDescrip = item.SelectedSettingEnumItem.Name;
                            }

                            fileSetting.Items.Add(settingItem);
                        }

                        tableConfig.Settings.Add(fileSetting);
                    }

                    _FileSettings.Tables.Add(tableConfig);
                    index++;
                }
            }
            catch (Exception)
            {
                WarningWindowViewModel model = new WarningWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, model);
                model.Dispose();
            }
        }
        #endregion

        #region Nodes Events

        /// <summary>
        /// Event handler changed Node in Nodes
        /// </summary>
        /// <param name="sender">Variable donde se almacenada la información del evento</param>
        /// <param name="e">Contiene información sobre el evento</param>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            // Only setting selections that carry a setting act. A general setting changes
            // visibility in table 0, and any other setting is passed to every non-general table.
            if (e.NodeTypeSelector == NodeSelector.Setting && e.SelectedSetting != null)
            {
                if (e.SelectedSetting.General)
                {
                    var tableSettingTemplate = _Tables.Where(x => x.Id == 0).FirstOrDefault();
                    tableSettingTemplate.ChangeVisibility(e.SelectedSetting);
                }
                else
                {
                    foreach (var table in _Tables.Where(x => x.Id != 0))
                    {
                        table.ChangeVisibility(e.SelectedSetting);
                    }
                }
            }
        }
        #endregion

        #region Table Events
        
        /// <summary>
        /// When the user updates a setting, check ribbon status
        /// </summary>
        /// <param name="sender">Variable donde se almacenada la información del evento</param>
        /// <param name="e">Contiene información sobre el evento</param>
        private void TableViewModel_UserUpdateSetting(object sender, EventArgs e)
        {
            // Any user edit marks the workspace unsaved and recomputes the ribbon, which enables
            // Save when there are no errors. The title is then rebuilt so the setter appends "*".
            _FlagNotSaved = "*";

            this.CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);

            if (_FileName == null)
            {
                this.NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _Equipment + _Model + Resources.ExtensionSet;
            }
            else
            {
                this.NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _FileName;
            }
        }

        /// <summary>
        /// Setting In Range. Minus Error Number
        /// </summary>
        /// <param name="sender">Variable donde se almacenada la información del evento</param>
        /// <param name="e">Contiene información sobre el evento</param>
        private void TableViewModel_SettingInRange(object sender, EventArgs e)
        {
            // In-range events decrement the count that out-of-range events increment. For example,
            // two out-of-range events followed by one in-range event leave it at 1, so Save and
            // Save As stay disabled.
            _AmountErrors--;
            this.CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
        }

        /// <summary>
        /// Setting Out Range. Plus Error Number
        /// </summary>
        /// <param name="sender">Variable donde se almacenada la información del evento</param>
        /// <param name="e">Contiene información sobre el evento</param>
        private void TableViewModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            _AmountErrors++;
            this.CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
        }

        /// <summary>
        /// Fix position DropDown Open
        /// </summary>
        /// <param name="sender">Variable donde se almacenada la información del evento</param>
        /// <param name="e">Contiene información sobre el evento</param>
        private void TableViewModel_DropDownOpen(object sender, EventArgs e)
        {
            // Fix is false while a table drop-down is open and true again after it closes or when
            // loading finishes.
            Fix = false;
        }

        /// <summary>
        /// Fix position DropDown Close
        /// </summary>
        /// <param name="sender">Variable donde se almacenada la información del evento</param>
        /// <param name="e">Contiene información sobre el evento</param>
        private void TableViewModel_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
        }
        #endregion

        #region Thread Tasks Events

        /// <summary>
        /// Event handler for LoadEquipmentData completed
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">e.</param>
        private void Worker_LoadEquipmentDataCompleted(object sender, GuidEventArgs e)
        {
            // If the worker produced no data, nothing is built and the all-settings load is not
            // started, so the spinner stays on and the template stays collapsed.
            _EquipmentData = _Worker.DataEquipment;

            if (_EquipmentData != null)
            {
                _Settings = new ObservableCollection<SettingsTableSettingTemplateViewModel>();
                _Nodes = new ObservableCollection<INode>();
                // The root node is created, subscribed, updated and expanded before LoadTables,
                // which reads _Nodes[0].
                EquipmentNodeViewModel equipmentNode = new EquipmentNodeViewModel(DefinitionGroup.SettingA, _EquipmentData);
                equipmentNode.SelectedItem += new EventHandler<NodeSelectorEventArgs>(this.Node_SelectedItem);
                _Nodes.Add(equipmentNode);
                equipmentNode.UpdateNode();
                _Nodes[0].IsExpanded = true;

                // Nodes and _Settings are assigned through their fields, bypassing the setters, so
                // the notification is raised explicitly.
                RaisePropertyChanged("Nodes");

                // A new template gets a fresh file model holding equipment name, model and the
                // version id as a string, before LoadTables appends one table per id.
                if (_FileName == null)
                {
                    _FileSettings = new FileSettingsModel();
                    _FileSettings.Equipment = _EquipmentData.EquipmentName;
                    _FileSettings.Model = _EquipmentData.Model;
                    _FileSettings.Version = _ProductionEquipmentVersionId.ToString();
                    _FileSettings.Tables = new List<FileSettingTableModel>();
                }

                this.LoadTables();

                // The flag is true when the settings model came from an opened file and false for
                // a new template.
                if (_FileName == null)
                {
                    _Worker.LoadAllSettingsAsync(_Tables, _FileSettings, false);
                }
                else
                {
                    _Worker.LoadAllSettingsAsync(_Tables, _FileSettings, true);
                }
            }
        }

        /// <summary>
        /// Event handler for LoadAllSettings completed
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">e.</param>
        private void Worker_LoadAllSettingsCompleted(object sender, GuidEventArgs e)
        {
            // _Tables was set through its field in LoadTables, so both dependent properties are
            // announced here. The view then swaps the spinner for the template and enables Save
            // As, plus Save if the workspace is unsaved and error-free.
            RaisePropertyChanged("GeneralSettings");
            RaisePropertyChanged("Tables");
            this.IsSpin = false;
            this.VisibilityTemplate = Visibility.Visible;
            this.CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
            this.Fix = true;
        }
        #endregion
    }
}
