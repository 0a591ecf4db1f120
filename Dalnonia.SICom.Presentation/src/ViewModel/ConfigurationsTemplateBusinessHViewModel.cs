/*
 * Edits a device configuration file offline. Equipment data is loaded into a tree of configuration
 * atoms and their items, each item gets an editable view model, and saving writes a binary file
 * plus an ASCII listing. InitData must run first: it may deserialize an opened file to learn the
 * equipment, model and version, then starts the worker load. The load's completion handler builds
 * the tree, creates every item with default values and then applies the file's values. One master
 * collection holds all items, and nine bound properties return filtered copies of it. Saving runs
 * through WriteFile, CheckFile and CompleteConfigurationsToExport, which share the export fields.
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
using Dalnonia.SICom.Presentation.Worker;
using Dalnonia.SICom.Presentation.Helpers;

using Dalnonia.SICom.Presentation.ViewModelNode;
using Dalnonia.SICom.Presentation.View;

#endregion

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Holds two kinds of state. The item view models live in one master collection. The export
    /// state is passed between WriteFile and CompleteConfigurationsToExport through fields rather
    /// than parameters, so those two must run in that order.
    /// </summary>
    public class ConfigurationsTemplateBusinessHViewModel : WorkspaceViewModel
    {
        #region Services

        /// <summary>
        /// Service provider to manage the dialogs.
        /// </summary>
        private readonly IDialogService _DialogService;

        #endregion

        #region Fields

        /// <summary>
        /// Starts with the loading text from the resources. Only the ProgressMessage setter changes
        /// it afterwards.
        /// </summary>
        private string _ProgressMessage = Dalnonia.SICom.Presentation.Properties.Resources.XamlConfigurationLoad;
        /// <summary>
        /// The ribbon instance passed to the constructor, which rejects null. CheckRibbonStatus,
        /// CheckRibbonStatusAsync and the load handler set flags on it, and it is carried in both
        /// raised events.
        /// </summary>
        private RibbonStatus _RibbonStatus;
        /// <summary>
        /// Holds the title already wrapped by the NameArea setter, not the raw file name.
        /// </summary>
        private string _NameArea;
        /// <summary>
        /// Stays null until the worker's load completes, and FreeData sets it back to null.
        /// CheckRibbonStatus, SaveFileAs, WriteFile, CheckFile and the import read it without a
        /// null test, so they depend on a finished load.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Owner object handed to every dialog shown by this workspace.
        /// </summary>
        private Object _Parent;
        private UserSettingHelper _UserSettingHelper;
        private bool _IsSpin = true;
        /// <summary>
        /// Target path of the binary write in CompleteConfigurationsToExport. WriteFile sets it
        /// just before that call, and the write resets it to empty afterwards.
        /// </summary>
        private string _FileName = string.Empty;
        private Visibility _VisibilityCloseButton;
        /// <summary>
        /// Set to Visible when imported items are added, and set to Collapsed after a write, when
        /// all items are reloaded, or when the last item is closed.
        /// </summary>
        private Visibility _VisibilityChanged = Visibility.Collapsed;
        /// <summary>
        /// Collapsed until the equipment data is loaded or a tree node is selected.
        /// </summary>
        private Visibility _VisibilityPanelConfigurations = Visibility.Collapsed;
        /// <summary>
        /// Holds a single root EquipmentNodeViewModel at index 0. Tree walks cast _Nodes[0]
        /// directly, so they assume LoadMainNode has run.
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// Master list of item view models, kept to one entry per configuration item id because
        /// each insertion first looks the id up. It is rebuilt in Position order after every
        /// insertion, which replaces the collection object itself.
        /// </summary>
        private ObservableCollection<ConfigurationAtomItemBusinessHViewModel> _ConfigurationAtomItemBusinessH;

        /// <summary>
        /// Whenever it is nonzero, item updates give the partial ribbon state and a finished save
        /// shows an error dialog instead of the success message.
        /// </summary>
        private int _AmountErrors;
        /// <summary>
        /// Sum of the items' AmountUserUpdates as computed by the last CheckUserUpdates call, not a
        /// live value.
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Permission text shown in the view, set on every CheckRibbonStatus call.
        /// </summary>
        private string _PermissionValue;

        /// <summary>
        /// Header and item model of the file being saved. CheckFile fills it through its out
        /// parameter, WriteFile completes the header, and CompleteConfigurationsToExport adds the
        /// items and serializes it.
        /// </summary>
        private DeviceSetupFileModel fileExport;
        /// <summary>
        /// ASCII writer opened in WriteFile or LoadConfigurationsToExport.
        /// CompleteConfigurationsToExport closes it after the binary file has been written.
        /// </summary>
        private StreamWriter fileAscii;
        private ConfigurationAtomFileAscii configurationFileAscii;

        /// <summary>
        /// True except while a drop-down of an item is open; the two drop-down handlers toggle it.
        /// </summary>
        private bool _Fix = true;

        #endregion

        #region Events

        /// <summary>
        /// Raised each time the SelectedTab getter is read, carrying this workspace and its ribbon
        /// status.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Raised at the end of every CheckRibbonStatus call, even when no flag changed.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;


        #endregion

        #region Contructor

        /// <summary>
        /// The three values below start from the constructor arguments. When a file is opened,
        /// InitData overwrites them with the file's own equipment, model and version id.
        /// </summary>
        private string _Equipment;
        private string _Model;
        /// <summary>
        /// Left at 0 when the constructor receives a null version id.
        /// </summary>
        private int _ProductionEquipmentVersionId;
        /// <summary>
        /// Null for a new file. After a successful write it holds the written path, so the next
        /// SaveFile overwrites that path without asking.
        /// </summary>
        private string _TemplateFileName;
        /// <summary>
        /// The deserialized opened file. Its items are applied once the equipment data has finished
        /// loading.
        /// </summary>
        private DeviceSetupFileModel _FileLoaded;
        /// <summary>
        /// Loads equipment data away from the caller. Its completion event is handled until
        /// FreeData unsubscribes.
        /// </summary>
        private ConfigurationsFileWorker _Worker;

        /// <summary>
        /// Workspace for a configuration file of a business H model, new or opened, edited with no
        /// device connected: every item is edited offline and the file is written with the same
        /// export as the device workspace.
        /// </summary>
        public ConfigurationsTemplateBusinessHViewModel(RibbonStatus ribbon, string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName, object parent, UserSettingHelper userSettingHelper)
            : base(Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsTitle, "/SICom;component/Images/16x16/Configuration.png", Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsImageToolTip, null)
        {
            // Checked before anything else, because every ribbon update in this class writes into
            // this object.
            if (ribbon == null) throw new ArgumentNullException("ribbon");

            // With no file name, the title is built from equipment, model and the configuration
            // extension. For example, equipment "A" with model "B" gives "AB" plus the extension,
            // and the NameArea setter then wraps it.
            this.NameArea = fileName == null ? equipment + model + Dalnonia.SICom.Presentation.Properties.Resources.ExtensionSec : fileName;
            this.IsSpin = true;

            this._DialogService = ServiceLocator.Resolve<IDialogService>();

            this._RibbonStatus = ribbon;
            this._Equipment = equipment;
            this._Model = model;
            // A missing version id leaves the field at its default of 0. InitData can still
            // replace it from an opened file.
            if (productionEquipmentVersionId.HasValue) this._ProductionEquipmentVersionId = productionEquipmentVersionId.Value;
            this._TemplateFileName = fileName;
            this._Parent = parent;
            this._UserSettingHelper = userSettingHelper;

            this._Worker = new ConfigurationsFileWorker();
            // Subscribing here means the completion handler runs for each load started by
            // InitData, until FreeData removes it.
            this._Worker.LoadEquipmentDataCompleted += Worker_LoadEquipmentDataCompleted;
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
        /// The getter has side effects. Each read copies three equipment flags into the ribbon and
        /// raises SelectedWorkspace, then returns this workspace. The setter stores nothing and
        /// only raises a change notice.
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

        public string NameArea
        {
            get
            {
                return this._NameArea;
            }
            // The value is wrapped in the start and end title resources. Assigning the getter's
            // result back would wrap it twice.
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
                // Filled only through LoadMainNode, which assigns the field directly and raises
                // the change itself.
                return this._Nodes;
            }
            set
            {
                this._Nodes = value;
                this.RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Each getter in this group returns a new collection filtered from the master list by
        /// which sub-item view model is non-null. Edits to the returned collection never reach the
        /// master list. Each setter replaces the whole master list, so setting any one of the nine
        /// properties changes all of them. The getters need the master list, which InitData
        /// creates.
        /// </summary>
        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemOutputsBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomSubItemOutputBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemDemandsBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomSubItemDemandBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemStatesBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomSubItemStateBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemStatesBusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemChannelsBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomSubItemChannelBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemDNP3BusinessH
        {
            get
            {
                // The DNP3 binary, DNP3 analog and 103 subsets filter on item list properties
                // rather than on single sub-items, and the last two use the members ending in
                // BusinessH.
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomItemListDNP3BusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemDNP3AnalogBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomItemListDNP3AnalogBusinessH != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessH");
            }
        }


        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemNameValueBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomSubItemNameValueBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItemRelayModelBusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomSubItemRelayModelBusinessG != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessH");
            }
        }

        public ObservableCollection<ConfigurationAtomItemBusinessHViewModel> ConfigurationAtomItem103BusinessH
        {
            get
            {
                return new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.Where(x => x.ConfigurationAtomItemList103BusinessH != null));
            }
            set
            {
                this._ConfigurationAtomItemBusinessH = value;
                this.RaisePropertyChanged("ConfigurationAtomItem103BusinessH");
            }
        }






        /// <summary>
        /// Read-only here. Only CheckUserUpdates updates the backing field, so reading it between
        /// updates gives the last computed sum.
        /// </summary>
        public int AmountUserUpdates
        {
            get
            {
                return this._AmountUserUpdates;
            }
        }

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

        /// <summary>
        /// Starts true and goes false when loading completes. Node_SelectedItem sets it true for
        /// the duration of a selection.
        /// </summary>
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

        public Boolean Fix
        {
            get { return this._Fix; }
            set
            {
                this._Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// Usually empty when read from outside, because each save clears the field after writing.
        /// </summary>
        public String FileName
        {
            get { return this._FileName; }
            set
            {
                this._FileName = value;
                this.RaisePropertyChanged("FileName");
            }
        }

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
        /// Sets five ribbon flags from a fixed table. Disabled turns all five off, and Enabled
        /// turns all five on. DisabledPartial keeps only export and import on. EnabledPartial turns
        /// on everything except send. A value outside the four cases leaves the flags as they were,
        /// but the permission text and the event still follow.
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
            // The permission text is taken from the loaded equipment's HasSettings flag on every
            // call, so this line reads _EquipmentData.
            PermissionValue = _EquipmentData.HasSettings == true ? Dalnonia.SICom.Presentation.Properties.Resources.XamlPermissionAllowed : Dalnonia.SICom.Presentation.Properties.Resources.XamlPermissionNotAllowed;
            if (this.ChangedRibbonStatus != null)
                this.ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        /// <summary>
        /// Runs synchronously and only copies three equipment flags into the ribbon. Before the
        /// equipment data has loaded it does nothing.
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
        /// Must be called once after construction, because the constructor only stores its
        /// arguments and starts no load.
        /// </summary>
        public void InitData()
        {
            // A fresh master list means items from a previous load are not kept. The filtered
            // properties also need this list to exist.
            _ConfigurationAtomItemBusinessH = new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>();

            // An opened file gives the equipment, model and version to load.
            try
            {
                if (_TemplateFileName != null)
                {
                    var bf = new BinaryFormatter();
                    // Uses the same binder as CheckFile when reading a configuration file.
                    bf.Binder = new MainWindowViewModel.ConfigurationFileBinder();
                    var fileRead = new FileStream(_TemplateFileName, FileMode.Open);
                    // A file that holds some other type fails the cast and ends in the catch
                    // below, like a missing or unreadable file.
                    _FileLoaded = (DeviceSetupFileModel)bf.Deserialize(fileRead);
                    fileRead.Dispose();
                    // From here on the file decides which equipment data is loaded, not the
                    // constructor arguments.
                    _Equipment = _FileLoaded.Equipment;
                    _Model = _FileLoaded.Model;
                    _ProductionEquipmentVersionId = _FileLoaded.VersionId;
                }
            }
            catch (Exception)
            {
                // Any failure while opening, deserializing or casting ends here. The error is
                // shown and the method returns before the worker starts, so the panel stays
                // collapsed and IsSpin stays true.
                ErrorWindowViewModel info = new ErrorWindowViewModel(Dalnonia.SICom.Presentation.Properties.Resources.XamlConfigurationTitle, Dalnonia.SICom.Presentation.Properties.Resources.MessageConfigurationOpenError);
                this._DialogService.ShowDialog<ErrorWindow>(_Parent, info);
                info.Dispose();
                return;
            }

            // Keeps refresh, send, initial values, export and import off while the data is
            // loading.
            this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);
            // Loads in the default language from the settings. The result arrives in
            // Worker_LoadEquipmentDataCompleted.
            _Worker.LoadEquipmentDataAsync(_ProductionEquipmentVersionId, _Equipment, _Model, Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultLanguage);
        }

        /// <summary>
        /// Unsubscribes first, so a load that completes later no longer rebuilds anything.
        /// Afterwards _EquipmentData is null, and the methods that read it need another InitData.
        /// </summary>
        public void FreeData()
        {
            _Worker.LoadEquipmentDataCompleted -= Worker_LoadEquipmentDataCompleted;
            _ConfigurationAtomItemBusinessH.Clear();
            _EquipmentData = null;
        }

        /// <summary>
        /// A workspace with no file yet goes through the Save As dialog. Otherwise it overwrites
        /// the path it was opened from or last saved to.
        /// </summary>
        public void SaveFile()
        {
            if (_TemplateFileName == null)
            {
                SaveFileAs();
                return;
            }
            WriteFile(_TemplateFileName);
        }

        /// <summary>
        /// Proposes equipment name plus model plus the extension in the default configuration
        /// folder. CheckFileExists is off so a new name can be chosen. Only an OK result writes
        /// anything.
        /// </summary>
        public void SaveFileAs()
        {
            ISaveFileDialog saveFileDialogService = ServiceLocator.Resolve<ISaveFileDialog>();
            saveFileDialogService.CheckFileExists = false;
            saveFileDialogService.InitialDirectory = Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultConfigurationFolder;
            saveFileDialogService.Filter = Dalnonia.SICom.Presentation.Properties.Resources.FileFilterConfiguration;
            saveFileDialogService.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model + Dalnonia.SICom.Presentation.Properties.Resources.ExtensionSec;
            if (this._DialogService.ShowSaveFileDialog(this._Parent, saveFileDialogService) == System.Windows.Forms.DialogResult.OK)
            {
                WriteFile(saveFileDialogService.FileName);
            }
        }

        /// <summary>
        /// Writes every item, as the device workspace does after reading them all.
        /// </summary>
        private void WriteFile(string fileName)
        {
            bool deleteProtectionSettings;
            bool deleteDeviceSettings;
            // CheckFile yields the model to fill. That is the existing file's model when its
            // header matches, or a new one when no file exists. On a header mismatch or a read
            // failure nothing is written and the title stays unchanged.
            if (CheckFile(fileName, out fileExport, out deleteProtectionSettings, out deleteDeviceSettings))
            {
                // Wait cursor shown for the whole export. CompleteConfigurationsToExport sets it
                // back to Arrow.
                Mouse.OverrideCursor = Cursors.Wait;
                // Must be set before CompleteConfigurationsToExport, which serializes to this
                // field rather than to a parameter.
                _FileName = fileName;
                configurationFileAscii = new ConfigurationAtomFileAscii();
                fileAscii = configurationFileAscii.OpenFile(fileName);
                configurationFileAscii.WriteFirstLine(fileAscii);
                // These header fields are exactly the ones CheckFile and
                // LoadConfigurationsToImport compare, so the saved file passes their check when
                // opened later with the same equipment data.
                fileExport.Version = _EquipmentData.EquipmentMainVersionDescription;
                fileExport.VersionId = _EquipmentData.ProductionEquipmentVersionId;
                fileExport.Model = _EquipmentData.Model;
                fileExport.Equipment = _EquipmentData.EquipmentName;
                fileExport.IsConfigurations = true;
                // A new list drops any configuration items already in an existing file, so every
                // save writes the complete current item set.
                fileExport.ConfigurationItems = new List<ConfigurationAtomItemFileModel>();
                CompleteConfigurationsToExport();
                // Remembering the path makes later SaveFile calls overwrite it, and the title now
                // shows it.
                _TemplateFileName = fileName;
                this.NameArea = fileName;
                this.VisibilityChanged = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Builds the tree and one offline item per configuration item: with the values of the
        /// opened file, or with the default values for a new file.
        /// </summary>
        private void Worker_LoadEquipmentDataCompleted(object sender, Dalnonia.SICom.Presentation.Helpers.GuidEventArgs e)
        {
            // Invoke runs the body on the application dispatcher and waits for it, because the
            // tree, the collections and the bound properties are changed here.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                _EquipmentData = _Worker.DataEquipment;
                // A failed load leaves the spinner on and builds nothing.
                if (_EquipmentData == null) return;

                this.LoadMainNode();
                VisibilityPanelConfigurations = System.Windows.Visibility.Visible;
                // Walks every item node under the root. SelectNode with false creates each missing
                // item with default values, so every item exists before the file's values are
                // applied.
                foreach (ConfigurationAtomNodeViewModel configurationAtomNode in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                {
                    foreach (ConfigurationAtomItemNodeViewModel configurationAtomItemNode in configurationAtomNode.Children)
                    {
                        SelectNode(configurationAtomItemNode.SelectedConfigurationAtomItem, false);
                    }
                }
                // Runs only for an opened file. It overwrites the defaults just loaded with the
                // file's values, and does nothing if the header no longer matches the loaded data.
                if (_FileLoaded != null) LoadConfigurationsToImport(_FileLoaded);

                this.IsSpin = false;
                // A file workspace is saved, not sent: only the file options are enabled.
                _RibbonStatus.CanSave = true;
                _RibbonStatus.CanSaveAs = true;
                // Disabled leaves send, refresh, initial values, export and import off. Only the
                // save flags set above stay available.
                this.CheckRibbonStatus(ConfigurationsAtomViewModelStatusEnum.DisabledConfigurationsOptions);
            }));
        }

        private void LoadMainNode()
        {
            // The old collection is emptied before being replaced, so anything still bound to it
            // sees no nodes.
            if (this._Nodes != null)
            {
                this._Nodes.Clear();
            }
            this._Nodes = new ObservableCollection<INode>();
            // A single root is built from the equipment data, and its selection events are routed
            // to Node_SelectedItem.
            EquipmentNodeViewModel equipmentData = new EquipmentNodeViewModel(DefinitionGroup.ConfigurationF, NodeSelector.ConfigurationAtom, this._EquipmentData);
            equipmentData.SelectedItem += new EventHandler<NodeSelectorEventArgs>(Node_SelectedItem);
            this._Nodes.Add(equipmentData);
            ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode();
            this._Nodes[0].IsExpanded = true;
            // Raised by hand because the field was assigned directly rather than through the Nodes
            // setter.
            this.RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Ensures an item view model exists for the given item. With manageFound true, an existing
        /// one is removed instead, which is how closing an item works.
        /// </summary>
        private void SelectNode(ConfigurationAtomItem selectedConfigurationAtomItem, bool manageFound)
        {
            try
            {
                ConfigurationAtom configurationAtom = null;
                bool wait = false;
                // The wait cursor is set only if the cursor is currently Arrow, and restored only
                // if it was set here. A wait cursor set by a caller is therefore left alone.
                if (System.Windows.Input.Mouse.OverrideCursor == System.Windows.Input.Cursors.Arrow) { System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait; wait = true; }
                // Applies only to name-value, demand, relay model, DNP3, DNP3 analog and 103
                // items. If such an item has no sub-items yet, the same item is fetched through
                // the equipment's configuration service. The calling thread then sleeps in 25 ms
                // steps until the sub-item count here equals the service copy's count.
                if (selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand
                    || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3
                    || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend || selectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103
                   )
                {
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

                // Looks the item up by id, which keeps the master list to one view model per
                // configuration item.
                ConfigurationAtomItemBusinessHViewModel itemConfigurationItemViewModel = _ConfigurationAtomItemBusinessH.Where(x => x.SelectedConfigurationAtomItem.Id == selectedConfigurationAtomItem.Id).FirstOrDefault();
                if (itemConfigurationItemViewModel == null)
                {
                    itemConfigurationItemViewModel = new ConfigurationAtomItemBusinessHViewModel(selectedConfigurationAtomItem, this._EquipmentData, true);
                    itemConfigurationItemViewModel.ConfigurationItemUserUpdated += new EventHandler(ConfigurationAtomItem_UserUpdated);
                    itemConfigurationItemViewModel.ConfigurationItemDropDownOpen += new EventHandler(ConfigurationAtomItem_DropDownOpen);
                    itemConfigurationItemViewModel.ConfigurationItemDropDownClose += new EventHandler(ConfigurationAtomItem_DropDownClose);
                    itemConfigurationItemViewModel.ConfigurationItemClose += new EventHandler<ConfigurationAtomItemEventArgs>(ConfigurationAtomItem_Close);

                    _ConfigurationAtomItemBusinessH.Add(itemConfigurationItemViewModel);
                    // Re-sorting by Position builds a new collection object. References to the
                    // previous collection no longer see later changes.
                    this._ConfigurationAtomItemBusinessH = new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.OrderBy(x => x.Position).ToList());

                    // All nine names are raised because the new item may belong to any of the
                    // filtered subsets.
                    RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemStatesBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItem103BusinessH");

                    // Default values are loaded after the item is in the list and the subsets have
                    // been announced.
                    itemConfigurationItemViewModel.LoadDefaultConfiguration();
                }
                else
                {
                    // With manageFound false, an item that already exists is left untouched, so
                    // repeated selections never duplicate or reset it.
                    if (manageFound == true)
                    {
                        _ConfigurationAtomItemBusinessH.Remove(itemConfigurationItemViewModel);
                        ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(null, selectedConfigurationAtomItem.Id);
                        // With no items left, only export and import stay on. Otherwise the state
                        // follows the same error and update rules as
                        // ConfigurationAtomItem_UserUpdated.
                        if (_ConfigurationAtomItemBusinessH.Count == 0)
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
                        RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemStatesBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessH");
                        RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessH");
                        RaisePropertyChanged("ConfigurationAtomItem103BusinessH");
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows the original exception unchanged with its stack trace.
                throw;
            }
        }





        /// <summary>
        /// Sums the update counts of all items. For example, items with 0, 2 and 1 updates give 3,
        /// which enables every option including send. A sum of 0 gives the partial state, with send
        /// off.
        /// </summary>
        private void CheckUserUpdates()
        {
            _AmountUserUpdates = _ConfigurationAtomItemBusinessH.Sum(x => x.AmountUserUpdates);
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
        /// Prepares an export like WriteFile, and can also drop protection and hybrid settings from
        /// the target model. All items are then rebuilt with default values.
        /// </summary>
        private Boolean LoadConfigurationsToExport(String fileName)
        {
            bool exists;
            bool deleteProtectionSettings = true;
            bool deleteDeviceSettings = true;

            // The delete flags are overwritten by CheckFile's out parameters, so the initial
            // values of true never reach the tests below.
            exists = CheckFile(fileName, out fileExport, out deleteProtectionSettings, out deleteDeviceSettings);
            if (exists)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                configurationFileAscii = new ConfigurationAtomFileAscii();
                fileAscii = configurationFileAscii.OpenFile(fileName);
                configurationFileAscii.WriteFirstLine(fileAscii);
                fileExport.Version = _EquipmentData.EquipmentMainVersionDescription;
                fileExport.VersionId = _EquipmentData.ProductionEquipmentVersionId;
                fileExport.Model = _EquipmentData.Model;
                fileExport.Equipment = _EquipmentData.EquipmentName;
                fileExport.IsConfigurations = true;
                fileExport.ConfigurationItems = new List<ConfigurationAtomItemFileModel>();
                // Dropping protection settings clears both the flag and the tables, so the file no
                // longer claims settings it does not hold.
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
                // After the clear, SelectNode finds no existing view model for any id. Each item
                // is therefore recreated with its default values, replacing edits made in this
                // workspace.
                this._ConfigurationAtomItemBusinessH.Clear();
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
        /// Adds one file item per view model, holding the atom id and the item id. The item type
        /// string chooses which sub-model is filled. Types with no branch below, such as relay
        /// model, are saved with the two ids only. Only output items also add a row to the ASCII
        /// listing.
        /// </summary>
        private Boolean CompleteConfigurationsToExport()
        {
            ConfigurationAtomItemFileModel configurationItem;
            foreach (ConfigurationAtomItemBusinessHViewModel itemConfigurationItemViewModel in _ConfigurationAtomItemBusinessH)
            {
                configurationItem = new ConfigurationAtomItemFileModel();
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
                        // A negated input is stored by adding 32768, the top bit of the 16-bit
                        // value, to the bit index. For example, bit 5 with NOT gives 32773, and
                        // without NOT it stays 5.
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
                    configurationItem.ConfigurationSubItemOutput.LogicGate = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomSubItemOutputBusinessG.SelectedLogicGateResult.Value;

                    // The ASCII row holds equipment full name, serial and item name. It then has
                    // the output name, and for each of the four inputs the state name, state item
                    // name and "NOT" or "-". Gate name, operation name, period and semi period
                    // follow. Only the last field passes true.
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
                    // WriteFlags runs before the two masks are read, so the masks saved are the
                    // ones present after that call.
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
                    // The number of entries comes from the equipment version's DNP3Binarys count,
                    // not from the list's length, so the list must hold at least that many
                    // entries. A missing state item is saved as bit 0.
                    for (int i = 0; i < this._EquipmentData.ProductionEquipmentVersion.DNP3Binarys; i++)
                    {
                        ConfigurationAtomSubItemDNP3FileModel configurationAtomSubItemDNP3File = new ConfigurationAtomSubItemDNP3FileModel();
                        configurationAtomSubItemDNP3File.Address = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].Address;
                        configurationAtomSubItemDNP3File.Criterion = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].SelectedState.Criterion;
                        configurationAtomSubItemDNP3File.BitCriterion = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].SelectedStateItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].SelectedStateItem.Bit.Value : 0;
                        configurationAtomSubItemDNP3File.PositionDNP3 = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG[i].PositionDNP3;
                        configurationItem.ConfigurationAtomSubItemDNP3.Add(configurationAtomSubItemDNP3File);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend)
                {
                    configurationItem.ConfigurationAtomSubItemDNP3Analog = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogFileModel>();
                    // The count comes from DNP3Analogs, and each entry saves the index of its
                    // selected measure and its position.
                    for (int i = 0; i < this._EquipmentData.ProductionEquipmentVersion.DNP3Analogs; i++)
                    {
                        ConfigurationAtomSubItemDNP3AnalogFileModel configurationAtomSubItemDNP3Analog = new ConfigurationAtomSubItemDNP3AnalogFileModel();
                        configurationAtomSubItemDNP3Analog.Index = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3AnalogBusinessH.ConfigurationAtomSubItemListDNP3AnalogBusinessH[i].SelectedMeasure.Index;
                        configurationAtomSubItemDNP3Analog.PositionDNP3Analog = itemConfigurationItemViewModel.ConfigurationAtomItemListDNP3AnalogBusinessH.ConfigurationAtomSubItemListDNP3AnalogBusinessH[i].PositionDNP3Analog;
                        configurationItem.ConfigurationAtomSubItemDNP3Analog.Add(configurationAtomSubItemDNP3Analog);
                    }
                }
                else if (itemConfigurationItemViewModel.SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
                {
                    configurationItem.ConfigurationAtomSubItem103 = new ObservableCollection<ConfigurationAtomSubItem103FileModel>();
                    // The count comes from IEC103Binarys. A missing state item or type is saved as
                    // 0, while the COT value and both command keys are read without a null test.
                    for (int i = 0; i < this._EquipmentData.ProductionEquipmentVersion.IEC103Binarys; i++)
                    {
                        ConfigurationAtomSubItem103FileModel configurationAtomSubItem103 = new ConfigurationAtomSubItem103FileModel();
                        configurationAtomSubItem103.Address = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].Address;
                        configurationAtomSubItem103.Criterion = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedState.Criterion;
                        configurationAtomSubItem103.BitCriterion = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedStateItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedStateItem.Bit.Value : 0);
                        configurationAtomSubItem103.Cot = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedCotSettingEnumItem.Value;
                        configurationAtomSubItem103.Function = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].Function;
                        configurationAtomSubItem103.Information = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].Information;
                        configurationAtomSubItem103.Type = (UInt16)(itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedTypeSettingEnumItem != null ? itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedTypeSettingEnumItem.Value : 0);
                        configurationAtomSubItem103.OnCommand = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedOnCommand.Key;
                        configurationAtomSubItem103.OffCommand = (UInt16)itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].SelectedOffCommand.Key;
                        configurationAtomSubItem103.Position103 = itemConfigurationItemViewModel.ConfigurationAtomItemList103BusinessH.ConfigurationAtomSubItemList103BusinessH[i].Position103;
                        configurationItem.ConfigurationAtomSubItem103.Add(configurationAtomSubItem103);
                    }
                }
                fileExport.ConfigurationItems.Add(configurationItem);
            }
            // FileMode.Create truncates or creates the target, so the whole model replaces any
            // earlier content. The ASCII writer is closed only after this write.
            var bf = new BinaryFormatter();
            using (var file = new FileStream(_FileName, FileMode.Create))
                bf.Serialize(file, fileExport);
            configurationFileAscii.CloseFile(fileAscii);
            Mouse.OverrideCursor = Cursors.Arrow;
            // The error dialog appears after the file has already been written, so outstanding
            // errors do not stop the save.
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
            // Clearing the path means a later call needs WriteFile to set it again.
            _FileName = string.Empty;
            return true;
        }

        /// <summary>
        /// Three outcomes. A missing file gives a fresh model with creation and update times set to
        /// now, and true. An existing file with matching equipment, model and version id is
        /// returned with LastUpdate refreshed, and true. A mismatch shows a warning and returns
        /// false. Any exception returns false with a null model and both delete flags set.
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
                    // The same three-field test as LoadConfigurationsToImport. For example, a file
                    // saved for another model fails it, and the save is refused with the warning
                    // below.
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
                    // A new model has equal creation and update times, and WriteFile fills in the
                    // header and items.
                    file = new DeviceSetupFileModel();
                    file.CreationDateTime = DateTime.Now;
                    file.LastUpdate = file.CreationDateTime;
                    result = true;
                }
            }
            catch (Exception)
            {
                // Reached when the file cannot be read or deserialized, or when the read content
                // is not a DeviceSetupFileModel.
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
        /// Applies a file's items only when its equipment, model and version id match the loaded
        /// data. Otherwise it returns false and changes nothing.
        /// </summary>
        private Boolean LoadConfigurationsToImport(DeviceSetupFileModel file)
        {
            if (file.Equipment == _EquipmentData.EquipmentName && file.Model == _EquipmentData.Model && file.VersionId == _EquipmentData.ProductionEquipmentVersionId)
            {
                this.VisibilityPanelConfigurations = System.Windows.Visibility.Visible;
                ConfigurationAtomItemBusinessHViewModel itemConfigurationItemViewModel;
                foreach (ConfigurationAtomItemFileModel configurationAtomItem in file.ConfigurationItems)
                {
                    // After a normal load every item already exists, so this usually finds it. The
                    // branch below creates view models only for ids that have none yet.
                    itemConfigurationItemViewModel = this._ConfigurationAtomItemBusinessH.Where(x => x.SelectedConfigurationAtomItem.Id == configurationAtomItem.ConfigurationItemId).FirstOrDefault();
                    if (itemConfigurationItemViewModel == null)
                    {
                        // The file's atom id and item id are looked up in the loaded equipment
                        // data. The first match of each lookup is used directly, so both ids must
                        // exist there.
                        itemConfigurationItemViewModel = new ConfigurationAtomItemBusinessHViewModel(_EquipmentData.ConfigurationsAtom.Where(x => x.Id == configurationAtomItem.ConfigurationId).FirstOrDefault().ConfigurationAtomItems.Where(x => x.Id == configurationAtomItem.ConfigurationItemId).FirstOrDefault(), this._EquipmentData, true);
                        itemConfigurationItemViewModel.ConfigurationItemUserUpdated += new EventHandler(ConfigurationAtomItem_UserUpdated);
                        itemConfigurationItemViewModel.ConfigurationItemDropDownOpen += new EventHandler(ConfigurationAtomItem_DropDownOpen);
                        itemConfigurationItemViewModel.ConfigurationItemDropDownClose += new EventHandler(ConfigurationAtomItem_DropDownClose);
                        itemConfigurationItemViewModel.ConfigurationItemClose += new EventHandler<ConfigurationAtomItemEventArgs>(ConfigurationAtomItem_Close);

                        itemConfigurationItemViewModel.IsSpin = false;
                        itemConfigurationItemViewModel.VisibilityConfigurationItem = System.Windows.Visibility.Visible;
                        this.VisibilityChanged = System.Windows.Visibility.Visible;
                        _ConfigurationAtomItemBusinessH.Add(itemConfigurationItemViewModel);
                        // As in SelectNode, re-sorting by Position replaces the collection object.
                        this._ConfigurationAtomItemBusinessH = new ObservableCollection<ConfigurationAtomItemBusinessHViewModel>(this._ConfigurationAtomItemBusinessH.OrderBy(x => x.Position).ToList());
                    }
                    // The file's values overwrite whatever the item held, including the defaults
                    // loaded just before.
                    itemConfigurationItemViewModel.ImportConfigurationItem(configurationAtomItem);
                    ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(configurationAtomItem.ConfigurationItemId);
                    RaisePropertyChanged("ConfigurationAtomItemOutputsBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemDemandsBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemStatesBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemChannelsBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemNameValueBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemRelayModelBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3BusinessH");
                    RaisePropertyChanged("ConfigurationAtomItemDNP3AnalogBusinessH");
                    RaisePropertyChanged("ConfigurationAtomItem103BusinessH");
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The panel is shown and the spinner is on while handling the selection. Item nodes create
        /// their item if it is missing. Atom nodes create all of their items and toggle their
        /// expansion. The equipment node only toggles the root's expansion.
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
                    // Node ids are strings, so the atom id is converted before it is compared.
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
        /// Any user edit recomputes the ribbon. With errors the partial state is kept; without
        /// errors CheckUserUpdates decides whether send is enabled.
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

        /// <summary>
        /// Fix is false while a drop-down is open and true again once it closes.
        /// </summary>
        private void ConfigurationAtomItem_DropDownOpen(Object sender, EventArgs e)
        {
            Fix = false;
        }

        private void ConfigurationAtomItem_DropDownClose(Object sender, EventArgs e)
        {
            Fix = true;
        }

        /// <summary>
        /// Finds the node of the closed item by id, deselects it and calls SelectNode with true.
        /// That call removes the item's view model and updates the ribbon.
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
