/*
 * Hosts one editable settings template for a piece of equipment, started either blank or from a
 * saved settings file. InitData reads any file first, then asks SettingsFileWorker for the
 * equipment structure; when that finishes, the node tree and per-table view models are built and a
 * second worker call fills in the settings, after which the spinner is replaced by the template.
 * _FileSettings is the model that gets written out, while _FlagNotSaved and _AmountErrors together
 * decide which save commands the ribbon offers. Save writes a binary file in place and falls back
 * to SaveAs when no file name is known yet; SaveAs writes either a binary or an XML file.
 */
#region Directives

using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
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

using WindowsFormsDialogResult = System.Windows.Forms.DialogResult;

#endregion

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace tab view model; the owner must call InitData after subscribing to
    /// ChangedRibbonStatus and SelectedWorkspace, and Free when the tab is closed.
    /// </summary>
    public class SettingsTemplateBusinessFViewModel : WorkspaceViewModel
    {
        #region Fields

        private readonly IDialogService _DialogService;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        /// <summary>
        /// Starts true so a spinner shows until Worker_LoadAllSettingsCompleted sets it false.
        /// </summary>
        private bool _IsSpin = true;
        private Visibility _VisibilityTemplate = Visibility.Collapsed;
        /// <summary>
        /// Set false while a table drop-down is open and true when it closes or after loading
        /// completes.
        /// </summary>
        private bool _Fix;
        /// <summary>
        /// Either "*" (unsaved changes) or empty; appended to the tab title by NameArea and read by
        /// CheckRibbonStatus to decide CanSave.
        /// </summary>
        private string _FlagNotSaved;
        private EquipmentData _EquipmentData;
        private ObservableCollection<INode> _Nodes;
        private ObservableCollection<SettingsTableSettingTemplateViewModel> _Settings;
        private ObservableCollection<SettingsTableTemplateViewModel> _Tables;
        /// <summary>
        /// Model that is serialized on save; comes from the opened file, from
        /// Worker_LoadEquipmentDataCompleted for a new template, or is rebuilt by ExportSettings on
        /// XML export.
        /// </summary>
        private FileSettingsModel _FileSettings;
        /// <summary>
        /// Running count of settings currently out of range, raised and lowered by the table
        /// events; any non-zero value disables both save commands.
        /// </summary>
        private int _AmountErrors;
        private object _Parent;
        private string _Equipment;
        private string _Model;
        /// <summary>
        /// Stays 0 when the constructor gets no id and no file overrides it.
        /// </summary>
        private int _ProductionEquipmentVersionId;
        /// <summary>
        /// Null means the template has never been saved to or opened from a file; this switches
        /// naming, saving and loading paths.
        /// </summary>
        private string _FileName;
        private SettingsFileWorker _Worker;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores arguments and wires worker events; no data is loaded until InitData is
        /// called.
        /// </summary>
        public SettingsTemplateBusinessFViewModel(RibbonStatus ribbon, string equipment, string model, int? productionEquipmentVersionId,
                                         string firmwareVersion, string fileName, object parent)
        {
            // The dialog service is resolved before the ribbon check, so a null ribbon still
            // throws after this lookup.
            _DialogService = ServiceLocator.Resolve<IDialogService>();

            if (ribbon == null)
            {
                throw new ArgumentNullException("ribbon");
            }

            this._RibbonStatus = ribbon;
            _Equipment = equipment;
            _Model = model;

            if (productionEquipmentVersionId.HasValue)
            {
                _ProductionEquipmentVersionId = productionEquipmentVersionId.Value;
            }

            _FileName = fileName;
            _Parent = parent;

            // A new template is marked unsaved and titled from equipment plus model plus the
            // settings extension; an opened file is titled by its path and starts clean.
            // _FlagNotSaved is set first because the NameArea setter appends it.
            if (fileName == null)
            {
                _FlagNotSaved = "*";
                NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator
                                       + equipment
                                       + model + Resources.ExtensionSet;
            }
            else
            {
                _FlagNotSaved = string.Empty;
                NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + fileName;
            }

            // These subscriptions stay until Free removes them.
            _Worker = new SettingsFileWorker();
            _Worker.LoadEquipmentDataCompleted += Worker_LoadEquipmentDataCompleted;
            _Worker.LoadAllSettingsCompleted += Worker_LoadAllSettingsCompleted;
        }

        #endregion

        #region Binding Properties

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
        /// Each read raises SelectedWorkspace with this workspace and its ribbon state; the setter
        /// ignores the value and only raises a change notice.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                if (SelectedWorkspace != null)
                {
                    SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }
                return this;
            }
            set { RaisePropertyChanged("SelectedTab"); }
        }

        public string NameArea
        {
            get { return _NameArea; }
            set
            {
                // Wraps the given text in the title markers and appends the current unsaved flag,
                // so callers must update _FlagNotSaved before assigning this.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity + _FlagNotSaved;
                RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {
            get { return "/SICom;component/Images/16x16/SettingFile.png"; }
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

        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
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

        public ObservableCollection<SettingsTableSettingTemplateViewModel> Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                RaisePropertyChanged("Settings");
            }
        }

        /// <summary>
        /// Settings of the table with Id 0, the general table; null until the tables exist.
        /// </summary>
        public ObservableCollection<SettingsTableSettingTemplateViewModel> GeneralSettings
        {
            get
            {
                if (_Tables != null)
                {
                    return _Tables.Where(x => x.Id == 0).FirstOrDefault().Settings;
                }
                return null;
            }
            set
            {
                RaisePropertyChanged("GeneralSettings");
            }
        }

        public ObservableCollection<SettingsTableTemplateViewModel> Tables
        {
            get { return _Tables; }
            set
            {
                _Tables = value;
                RaisePropertyChanged("Tables");
            }
        }

        public Visibility VisibilityTemplate
        {
            get { return _VisibilityTemplate; }
            set
            {
                _VisibilityTemplate = value;
                RaisePropertyChanged("VisibilityTemplate");
            }
        }

        #endregion

        #region Delegates

        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Public Methods

        /// <summary>
        /// Order matters: OpenFromFile may replace _Equipment, _Model and the version id that the
        /// load request below sends to the worker.
        /// </summary>
        public void InitData()
        {
            // Abro archivo desde archivo
            OpenFromFile();

            // Save commands stay off while loading; Worker_LoadAllSettingsCompleted turns them
            // back on.
            CheckRibbonStatus(StatusSelector.DisableSettingsFileOptions);

            // Cargo estructura de la pantalla.
            _Worker.LoadEquipmentDataAsync(_ProductionEquipmentVersionId, _Equipment, _Model);
        }

        /// <summary>
        /// Binary-serializes the current _FileSettings to the known file, then clears the unsaved
        /// mark, refreshes the title and ribbon, and resets each table's change status.
        /// </summary>
        public void Save()
        {
            if (_FileName != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // FileMode.Create overwrites an existing file or creates a new one.
                using (FileStream fileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write))
                    formatter.Serialize(fileStream, _FileSettings);

                // Cleared before NameArea is set so the title loses its "*".
                _FlagNotSaved = string.Empty;
                NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _FileName;
                CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);

                CleanStatus();
            }
            else
            {
                SaveAs();
            }
        }

        /// <summary>
        /// Asks for a target file on the UI thread and writes binary unless the chosen name ends in
        /// "xml"; a cancelled dialog leaves state untouched.
        /// </summary>
        public void SaveAs()
        {
            bool saved = false;
            // Dispatcher.Invoke runs synchronously, so saved is final when checked below.
            App.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                ISaveFileDialog dialog = ServiceLocator.Resolve<ISaveFileDialog>();

                dialog.InitialDirectory = Properties.Settings.Default.DefaultSettingFolder;
                dialog.CheckFileExists = false;
                dialog.FileName = _Equipment + _Model + Resources.ExtensionSet;
                dialog.Filter = Resources.FileFilterSetting + "|" + Resources.FileFilterXml;

                if (_DialogService.ShowSaveFileDialog(this, dialog) == WindowsFormsDialogResult.OK)
                {
                    saved = true;
                    // Compares the last three characters case-sensitively, so "a.xml" goes to XML
                    // but "a.XML" is written as binary.
                    if (dialog.FileName.Substring(dialog.FileName.Length - 3, 3).Equals("xml") == false)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        using (FileStream fileStream = new FileStream(dialog.FileName, FileMode.Create))
                            formatter.Serialize(fileStream, _FileSettings);

                        InfoWindowViewModel infoViewModel = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(this, infoViewModel);
                        // Only the binary branch adopts the chosen path as _FileName; the XML
                        // branch leaves the current file name unchanged.
                        _FileName = dialog.FileName;
                        infoViewModel.Dispose();

                    }
                    else
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(FileSettingsModel));
                        using (StreamWriter fileStream = new StreamWriter(dialog.FileName, false, Encoding.UTF8))
                        {
                            // ExportSettings replaces _FileSettings with a model rebuilt from the
                            // table view models before it is serialized to XML.
                            ExportSettings(dialog);

                            serializer.Serialize(fileStream, _FileSettings);
                        }

                        InfoWindowViewModel infoViewModel = new InfoWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(this, infoViewModel);
                        infoViewModel.Dispose();

                    }



                }

            }));

            // Nothing below runs when the dialog was cancelled.
            if (!saved)
            {
                return;
            }

            _FlagNotSaved = string.Empty;
            NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _FileName;
            CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);

            CleanStatus();
        }

        /// <summary>
        /// Detaches from worker completions so a late result no longer reaches this view model, and
        /// drops the loaded equipment data.
        /// </summary>
        public void Free()
        {
            _Worker.LoadEquipmentDataCompleted -= Worker_LoadEquipmentDataCompleted;
            _Worker.LoadAllSettingsCompleted -= Worker_LoadAllSettingsCompleted;
            _EquipmentData = null;
        }

        /// <summary>
        /// Opens the helper dialog over the loaded equipment data and disposes its view model once
        /// the modal dialog returns.
        /// </summary>
        public void HelperSettings()
        {
            HelperSettingsViewModel viewModel = new HelperSettingsViewModel(_EquipmentData);
            _DialogService.ShowDialog<HelperSettingsWindow>(this, viewModel);
            viewModel.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Disable turns off both commands; Enable offers Save As whenever _AmountErrors is 0 and
        /// Save only when there are unsaved changes. Listeners are told in every case.
        /// </summary>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.DisableSettingsFileOptions:
                    _RibbonStatus.CanSave = false;
                    _RibbonStatus.CanSaveAs = false;
                    break;
                case StatusSelector.EnableSettingsFileOptions:
                    // Example: one out-of-range event makes the count 1 and disables both; a later
                    // in-range event brings it back to 0 and re-enables them.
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
            }

            // Raised with the same RibbonStatus instance after every change so the host ribbon can
            // refresh.
            if (ChangedRibbonStatus != null)
            {
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Builds one table view model per equipment table and, for a new template, one empty table
        /// entry in _FileSettings; it reads _Nodes, so the node tree must already exist.
        /// </summary>
        private void LoadTables()
        {
            _Tables = new ObservableCollection<SettingsTableTemplateViewModel>();

            // The bound is inclusive, so Tables = 3 gives ids 0 to 3, four tables in all, with 0
            // the general table.
            for (int i = 0; i <= _EquipmentData.Tables; i++)
            {
                // An opened file already holds its table entries, so only a new template gets
                // empty ones added here.
                if (_FileName == null)
                {
                    // Si se está cargndo la bd,se crea la estructura de la col _Settings.
                    // El col _Settings es formateado segun la estructura del archivo xml.
                    FileSettingTableModel table = new FileSettingTableModel();
                    table.TableId = i;
                    table.Settings = new System.Collections.Generic.List<FileSettingModel>();
                    _FileSettings.Tables.Add(table);
                }

                int firstSetting = 0;
                if (i == 0)
                {
                    firstSetting = 1; // Número de configuración inicial G la tabla de títulos
                }
                else
                {
                    // Example: if the equipment node has 5 children, each table after 0 starts at
                    // setting 4.
                    firstSetting = (_Nodes[0] as EquipmentNodeViewModel).Children.Count - 1; // Obtengo la cantidad de configuraciones por tabla (-1) G el nodo general
                }

                SettingsTableTemplateViewModel setting = new SettingsTableTemplateViewModel(i, _EquipmentData, firstSetting);
                // Each table reports edits, range changes and drop-down state back through these
                // handlers.
                setting.UserUpdateSetting += TableViewModel_UserUpdateSetting;
                setting.SettingInRange += TableViewModel_SettingInRange;
                setting.ErrorSettingOutRange += TableViewModel_ErrorSettingOutRange;
                setting.DropDownOpen += TableViewModel_DropDownOpen;
                setting.DropDownClose += TableViewModel_DropDownClose;
                _Tables.Add(setting);
            }
        }

        /// <summary>
        /// When a file name is given, deserializes it into _FileSettings and takes equipment, model
        /// and version id from it; any failure shows an error dialog and keeps the constructor
        /// values.
        /// </summary>
        private void OpenFromFile()
        {
            try
            {
                if (_FileName != null)
                {
                    FileStream fileStream = new FileStream(_FileName, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder belongs to SettingsBusinessGViewModel and is used here to resolve
                    // serialized types while reading this file.
                    formatter.Binder = new SettingsBusinessGViewModel.FileSettingsBinder();
                    _FileSettings = null;
                    _FileSettings = (FileSettingsModel)formatter.Deserialize(fileStream);
                    fileStream.Dispose();
                    _Equipment = _FileSettings.Equipment;
                    _Model = _FileSettings.Model;
                    // A non-numeric Version throws here and ends up in the same error dialog.
                    _ProductionEquipmentVersionId = int.Parse(_FileSettings.Version);
                }
            }
            catch (Exception)
            {
                // The error dialog is shown on the UI thread and owned by _Parent.
                App.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    ErrorWindowViewModel infoViewModel = new ErrorWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsOpenError);
                    _DialogService.ShowDialog<ErrorWindow>(_Parent, infoViewModel);
                }));
            }
        }

        /// <summary>
        /// Resets per-table change status after a successful save; expects _Tables to be loaded.
        /// </summary>
        private void CleanStatus()
        {
            foreach (SettingsTableTemplateViewModel item in _Tables)
            {
                item.CleanStatus();
            }
        }

        /// <summary>
        /// Rebuilds _FileSettings from what the tables show, numbering tables by their order in
        /// _Tables; each setting item keeps its name and its float, int, text and selected enum
        /// values. Any failure shows a warning instead of throwing.
        /// </summary>
        public void ExportSettings(IFileDialog dialog)
        {
            // setting group #0 = Default Settings
            try
            {
                // This new model sets only Equipment, Serial, Model and Tables, with Equipment
                // taken from the full name.
                _FileSettings = new FileSettingsModel();
                _FileSettings.Equipment = _EquipmentData.EquipmentFullName;
                _FileSettings.Serial = _EquipmentData.Serial;
                _FileSettings.Model = _EquipmentData.Identifier;
                _FileSettings.Tables = new System.Collections.Generic.List<FileSettingTableModel>();


                int indexTable = 0;
                foreach (SettingsTableTemplateViewModel table in _Tables)
                {
                    FileSettingTableModel tableSettings = new FileSettingTableModel();
                    tableSettings.TableId = indexTable;
                    tableSettings.Settings = new System.Collections.Generic.List<FileSettingModel>();

                    foreach (SettingsTableSettingTemplateViewModel setting in table.Settings)
                    {
                        FileSettingModel fileSetting = new FileSettingModel();
                        fileSetting.SettingsName = setting.Name;
                        fileSetting.Items = new System.Collections.Generic.List<FileSettingItemModel>();

                        foreach (SettingsTableSettingItemTemplateViewModel settItem in setting.SettingItems)
                        {
                            FileSettingItemModel fileSettItem = new FileSettingItemModel();
                            fileSettItem.SettingDescription = settItem.ItemName;
                            fileSettItem.DataFloat = settItem.DataFloat;
                            fileSettItem.DataInt = settItem.DataInt;
                            // Null text and an unselected enum leave those fields at their
                            // defaults in the file item.
                            if (settItem.DataText != null)
                            {
                                fileSettItem.DataText = settItem.DataText;
                            }
                            if (settItem.SelectedSettingEnumItem != null)
                            {
                                fileSettItem.DataEnumDescrip = settItem.SelectedSettingEnumItem.Name;
                            }
                            fileSetting.Items.Add(fileSettItem);
                        }
                        tableSettings.Settings.Add(fileSetting);
                    }
                    _FileSettings.Tables.Add(tableSettings);
                    indexTable++;
                }
            }
            catch (Exception)
            {
                // A failure midway leaves _FileSettings partly built, and SaveAs still serializes
                // it.
                WarningWindowViewModel viewModel = new WarningWindowViewModel(Resources.XamlSettingTitle, Resources.MessageSettingsSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, viewModel);
                viewModel.Dispose();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Routes a selected setting node to the tables: general settings go only to table 0,
        /// others go to every remaining table.
        /// </summary>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (e.NodeTypeSelector == NodeSelector.Setting)
            {
                if (e.SelectedSetting != null)
                {
                    if (e.SelectedSetting.General)
                    {
                        // If the seleceted setting is the General setting (Frequency, Timezone), show it on the table id 0.
                        _Tables.Where(x => x.Id == 0).FirstOrDefault().ChangeVisibility(e.SelectedSetting);
                    }
                    else
                    {
                        // Show the selected setting on the others tables.
                        foreach (SettingsTableTemplateViewModel sttVM in _Tables.Where(x => x.Id != 0))
                        {
                            sttVM.ChangeVisibility(e.SelectedSetting);
                        }
                    }
                }
            }
        }

        void TableViewModel_UserUpdateSetting(object sender, EventArgs e)
        {
            // Marks unsaved before refreshing ribbon and title, since both read the flag.
            _FlagNotSaved = "*";
            CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);

            if (_FileName == null)
            {
                NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator
                           + _Equipment + _Model + Resources.ExtensionSet;
            }
            else
            {
                NameArea = Resources.WorkspaceNameSettings + Resources.TitleSeparator + _FileName;
            }
        }

        void TableViewModel_SettingInRange(object sender, EventArgs e)
        {
            // Paired with ErrorSettingOutRange; the count drops only as settings return to range.
            _AmountErrors--;
            CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
        }

        void TableViewModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            _AmountErrors++;
            CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
        }

        void TableViewModel_DropDownOpen(object sender, EventArgs e)
        {
            // Fix follows the drop-down state of whichever table raised the event.
            Fix = false;
        }

        void TableViewModel_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
        }

        // #                     #
        // Eventos de los 
        // Workers
        // #                     # 
        private void Worker_LoadEquipmentDataCompleted(object sender, GuidEventArgs e)
        {
            // Runs when the worker finishes loading the structure; a null result builds nothing,
            // so the spinner stays and no settings are requested.
            _EquipmentData = _Worker.DataEquipment;

            if (_EquipmentData != null)
            {
                _Settings = new ObservableCollection<SettingsTableSettingTemplateViewModel>();
                _Nodes = new ObservableCollection<INode>();
                // The equipment node becomes the single root, expanded so its settings are visible
                // at once.
                EquipmentNodeViewModel nodeEquipment = new EquipmentNodeViewModel(DefinitionGroup.SettingF, _EquipmentData);
                nodeEquipment.SelectedItem += Node_SelectedItem;
                _Nodes.Add(nodeEquipment);
                nodeEquipment.UpdateNode();
                _Nodes[0].IsExpanded = true;
                RaisePropertyChanged("Nodes");


                // A new template gets a fresh file model from the database data; an opened file
                // keeps the model it was read into.
                if (_FileName == null)
                {
                    _FileSettings = new FileSettingsModel();
                    _FileSettings.Equipment = _EquipmentData.EquipmentName;
                    _FileSettings.Model = _EquipmentData.Model;
                    _FileSettings.Version = _ProductionEquipmentVersionId.ToString();
                    _FileSettings.Tables = new System.Collections.Generic.List<FileSettingTableModel>();
                }
                LoadTables();
                // Se agrega un if por que si se abre desde un archivo se debe revisar el contenido de la dll y la BD
                // para evitar que haya saltos de configuraciones o que aparezcan configuraciones incorrectas.

                if (_FileName == null)
                {
                    // The last argument tells the worker whether the settings come from an opened
                    // file (true) or only from the database (false).
                    _Worker.LoadAllSettingsAsync(_Tables, _FileSettings, false);
                }
                else
                {
                    _Worker.LoadAllSettingsAsync(_Tables, _FileSettings, true);
                }
            }
        }

        /// <summary>
        /// Final loading step: refreshes bound table data, swaps the spinner for the template,
        /// re-evaluates save commands and releases Fix.
        /// </summary>
        private void Worker_LoadAllSettingsCompleted(object sender, GuidEventArgs e)
        {
            RaisePropertyChanged("GeneralSettings");
            RaisePropertyChanged("Tables");
            IsSpin = false;
            VisibilityTemplate = Visibility.Visible;
            CheckRibbonStatus(StatusSelector.EnableSettingsFileOptions);
            Fix = true;
        }

        #endregion
    }
}
