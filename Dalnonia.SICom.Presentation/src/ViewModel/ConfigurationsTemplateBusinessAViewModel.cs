/*
 * Provides an editing tab for one equipment model's configuration file when no device is
 * connected. InitData reads an existing file if a name was given, disables the save options and
 * starts an asynchronous equipment load. When the worker reports completion, its handler runs on
 * the UI dispatcher. It creates a blank file model if none was read, then builds the equipment
 * tree and one configuration view model per child node, all sharing the file's output list and
 * demand template. Tree selections are routed to the matching configuration model, and any change
 * event sets the "*" flag that drives the tab title and Save enablement. Save and SaveAs serialise
 * that same file model, and Free detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Threading;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using Dalnonia.SICom.Presentation.Worker;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace for a configuration file (.sec) of a business A model, new or opened, edited with
    /// no device connected. The equipment definition is loaded by the worker; every configuration
    /// keeps its values in the file templates, which are saved with BinaryFormatter.
    /// </summary>
    public class ConfigurationsTemplateBusinessAViewModel : WorkspaceViewModel
    {
        #region Atributos
        /// <summary>
        /// Resolved once in the constructor and used for the save dialog and the info, warning and
        /// error windows.
        /// </summary>
        private readonly IDialogService _DialogService;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private string _Equipment;
        private string _Model;
        /// <summary>
        /// Stays 0 when the constructor gets null and no file is read; OpenFromFile replaces it
        /// with the file's Version.
        /// </summary>
        private int _ProductionEquipmentVersionId;
        private string _FileName;
        /// <summary>
        /// Holds either "*" or empty. The NameArea getter appends it, and CheckRibbonStatus reads
        /// it to decide CanSave.
        /// </summary>
        private string _FlagNotSaved;
        /// <summary>
        /// Used only as the owner of the open-error window; every other dialog is shown with this
        /// view model as owner.
        /// </summary>
        private object _Parent;
        private bool _IsSpin = true;
        private bool _Fix = true;
        private Visibility _VisibilityTemplate = Visibility.Collapsed;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// The configuration models receive this object's output list and demand template, so
        /// serialising it saves their values.
        /// </summary>
        private FileConfigurationModel _File;
        private ConfigurationsFileWorker _Worker;
        private ObservableCollection<INode> _Nodes;
        /// <summary>
        /// Keyed by Configuration.Id and filled only by the load handler, so tree selections made
        /// before loading finishes are ignored.
        /// </summary>
        private Dictionary<int, ConfigurationTemplateBusinessAViewModel> _Configurations;
        private ConfigurationTemplateBusinessAViewModel _SelectedConfiguration;
        #endregion

        #region Eventos
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;
        #endregion

        #region Constructor
        /// <summary>
        /// A null productionEquipmentVersionId leaves the id at 0. No file is read and no load
        /// starts here; InitData does both.
        /// </summary>
        public ConfigurationsTemplateBusinessAViewModel(RibbonStatus ribbon, string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName, object parent)
        {
            _DialogService = ServiceLocator.Resolve<IDialogService>();

            if (ribbon == null) throw new ArgumentNullException("ribbon");

            _RibbonStatus = ribbon;
            _Equipment = equipment;
            _Model = model;
            if (productionEquipmentVersionId.HasValue) _ProductionEquipmentVersionId = productionEquipmentVersionId.Value;
            _FileName = fileName;
            _Parent = parent;
            _Configurations = new Dictionary<int, ConfigurationTemplateBusinessAViewModel>();

            // A new file shows the not-saved flag until it is saved once.
            if (fileName == null)
            {
                _FlagNotSaved = "*";
                // For example, equipment "X" and model "1" give a title ending in "X1" plus the
                // .sec extension, which is also the name SaveAs suggests.
                NameArea = Resources.WorkspaceNameConfiguration + Resources.TitleSeparator + equipment + model + Resources.ExtensionSec;
            }
            else
            {
                _FlagNotSaved = string.Empty;
                NameArea = Resources.WorkspaceNameConfiguration + Resources.TitleSeparator + fileName;
            }

            _Worker = new ConfigurationsFileWorker();
            // Subscribed here and removed in Free.
            _Worker.LoadEquipmentDataCompleted += Worker_LoadEquipmentDataCompleted;
        }
        #endregion

        #region Propiedades
        public RibbonStatus StatusRibbon
        {
            get { return _RibbonStatus; }
            set
            {
                _RibbonStatus = value;
                RaisePropertyChanged("StatusRibbon");
            }
        }
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Every read of the getter raises SelectedWorkspace with this tab and its ribbon
                // state. The setter ignores the value and only raises the change.
                if (SelectedWorkspace != null) SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                return this;
            }
            set
            {
                RaisePropertyChanged("SelectedTab");
            }
        }
        public string NameArea
        {
            // Because the flag is appended here, changing _FlagNotSaved alone does not update the
            // title; a NameArea change must be raised as well.
            get { return _NameArea + _FlagNotSaved; }
            set
            {
                _NameArea = value;
                RaisePropertyChanged("NameArea");
            }
        }
        public string WorkspaceImage
        {
            get { return "/SICom;component/Images/16x16/Configuration.png"; }
        }
        public string ToolTipImage
        {
            get { return Resources.ImageToolTipConfiguration; }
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
        public Visibility VisibilityTemplate
        {
            get { return _VisibilityTemplate; }
            set
            {
                _VisibilityTemplate = value;
                RaisePropertyChanged("VisibilityTemplate");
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
        public ConfigurationTemplateBusinessAViewModel SelectedConfiguration
        {
            get { return _SelectedConfiguration; }
            set
            {
                _SelectedConfiguration = value;
                RaisePropertyChanged("SelectedConfiguration");
            }
        }
        #endregion

        #region Commands
        public void InitData()
        {
            // Runs first so the equipment and version id read from the file are the ones passed to
            // the worker below.
            OpenFromFile();
            // Save options stay off until the load handler enables them again.
            CheckRibbonStatus(StatusSelector.DisableConfigurationsFileOptions);
            _Worker.LoadEquipmentDataAsync(_ProductionEquipmentVersionId, _Equipment, _Model);
        }

        public void Save()
        {
            // Unlike SaveAs, errors from WriteFile are not caught here and reach the caller. The
            // flag is cleared only after the write returns.
            if (_FileName != null)
            {
                WriteFile(_FileName);
                _FlagNotSaved = string.Empty;
                NameArea = Resources.WorkspaceNameConfiguration + Resources.TitleSeparator + _FileName;
                CheckRibbonStatus(StatusSelector.EnableConfigurationsFileOptions);
            }
            else
            {
                SaveAs();
            }
        }

        public void SaveAs()
        {
            var saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
            saveFileDialog.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
            saveFileDialog.CheckFileExists = false;
            // The suggested name is always equipment plus model plus extension, even when the file
            // already has a name.
            saveFileDialog.FileName = _Equipment + _Model + Resources.ExtensionSec;
            saveFileDialog.Filter = Resources.FileFilterConfiguration;

            if (_DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    WriteFile(saveFileDialog.FileName);
                    // _FileName is assigned only after WriteFile returns, so a failed write keeps
                    // the previous name and the "*" flag.
                    _FileName = saveFileDialog.FileName;
                    _FlagNotSaved = string.Empty;
                    NameArea = Resources.WorkspaceNameConfiguration + Resources.TitleSeparator + _FileName;

                    var model = new InfoWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationSaveSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(this, model);
                    model.Dispose();
                }
                catch (Exception)
                {
                    var model = new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationSaveError);
                    _DialogService.ShowDialog<WarningWindow>(this, model);
                    model.Dispose();
                }
            }
            // Also runs when the dialog is cancelled; CanSave then stays true while the flag is
            // still "*".
            CheckRibbonStatus(StatusSelector.EnableConfigurationsFileOptions);
        }

        /// <summary>
        /// Detaches from the worker and from every configuration model, then drops them and the
        /// equipment data. Nodes and _File are left as they are.
        /// </summary>
        public void Free()
        {
            _Worker.LoadEquipmentDataCompleted -= Worker_LoadEquipmentDataCompleted;
            foreach (var configuration in _Configurations.Values) configuration.ChangedConfiguration -= Configuration_ChangedConfiguration;
            _Configurations.Clear();
            _EquipmentData = null;
        }
        #endregion

        #region Methods
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.EnableConfigurationsFileOptions:
                    // True only while the flag is non-empty: true after a change or for a new
                    // file, false right after a save.
                    _RibbonStatus.CanSave = !string.IsNullOrEmpty(_FlagNotSaved);
                    _RibbonStatus.CanSaveAs = true;
                    break;
                case StatusSelector.DisableConfigurationsFileOptions:
                    _RibbonStatus.CanSave = false;
                    _RibbonStatus.CanSaveAs = false;
                    break;
            }

            // Raised for either selector; any other StatusSelector value changes no flag but still
            // raises the event.
            if (ChangedRibbonStatus != null)
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        // Método utilizado para guardar el fichero de configuración
        private void WriteFile(string fileName)
        {
            // FileMode.Create truncates an existing file, and the whole _File graph is written,
            // including the templates the configuration models filled.
            using (var fileStream = new FileStream(fileName, FileMode.Create))
                new BinaryFormatter().Serialize(fileStream, _File);
        }

        // Método utilizado para abrir el fichero de configuración
        private void OpenFromFile()
        {
            try
            {
                if (_FileName != null)
                {
                    using (var fileStream = new FileStream(_FileName, FileMode.Open))
                        _File = (FileConfigurationModel)new BinaryFormatter { Binder = new MainWindowViewModel.ConfigurationFileBinder() }.Deserialize(fileStream);

                    _Equipment = _File.Equipment;
                    // Version is stored as a string. A value int.Parse rejects falls into the
                    // catch below, like a read failure.
                    _ProductionEquipmentVersionId = int.Parse(_File.Version);
                }
            }
            catch (Exception)
            {
                // The error window is shown on the UI thread with _Parent as owner. _File stays
                // null, so the load handler later starts a blank file.
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    var model = new ErrorWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationOpenError);
                    _DialogService.ShowDialog<ErrorWindow>(_Parent, model);
                });
            }
        }

        // Método que controla la selección de un nodo de configuración
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            var configuration = e.Item as Configuration;
            // Selections that are not a Configuration, or whose id the load handler did not
            // register, are ignored.
            if (configuration == null || !_Configurations.ContainsKey(configuration.Id)) return;

            SelectedConfiguration = _Configurations[configuration.Id];
            // A model node shows the whole configuration, an output node shows one item chosen by
            // e.Filter, and any other node type shows the item list for that filter.
            switch (e.NodeTypeSelector)
            {
                case NodeSelector.ConfigurationModel:
                    SelectedConfiguration.ShowConfiguration(configuration, true);
                    break;
                case NodeSelector.ConfigurationOutput:
                    SelectedConfiguration.ShowConfigurationItem(configuration, e.Filter);
                    break;
                default:
                    SelectedConfiguration.ShowConfigurationItems(configuration, e.Filter);
                    break;
            }
        }

        // Un cambio en cualquier configuración marca el fichero como no guardado
        private void Configuration_ChangedConfiguration(object sender, EventArgs e)
        {
            _FlagNotSaved = "*";
            // Needed because the flag is only visible through the NameArea getter.
            RaisePropertyChanged("NameArea");
            CheckRibbonStatus(StatusSelector.EnableConfigurationsFileOptions);
        }

        /// <summary>
        /// Builds the tree and one model per configuration. The models fill the file templates for
        /// every item, so a new file holds all items even if they are never shown.
        /// </summary>
        private void Worker_LoadEquipmentDataCompleted(object sender, Dalnonia.SICom.Presentation.Helpers.GuidEventArgs e)
        {
            // All state and bound properties are updated inside the dispatcher, whichever thread
            // the worker reports from.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
            {
                _EquipmentData = _Worker.DataEquipment;
                // With no equipment data the spinner keeps turning, the template stays hidden and
                // the save options stay disabled.
                if (_EquipmentData == null) return;

                // A file read by OpenFromFile is kept, so its saved templates are the ones edited.
                if (_File == null)
                {
                    _File = new FileConfigurationModel();
                    _File.Equipment = _EquipmentData.EquipmentName;
                    // Written as text so that OpenFromFile can read it back with int.Parse.
                    _File.Version = _ProductionEquipmentVersionId.ToString();
                    _File.ConfigurationItemOutputs = new List<ConfigurationFileItemTemplateOutput>();
                    _File.ConfigurationItemDemand = new ConfigurationFileItemTemplateDemand();
                }

                _Nodes = new ObservableCollection<INode>();
                var equipmentNode = new EquipmentNodeViewModel(DefinitionGroup.ConfigurationA, _EquipmentData);
                equipmentNode.SelectedItem += Node_SelectedItem;
                _Nodes.Add(equipmentNode);
                // Called before the loop below reads Children.
                equipmentNode.UpdateNode();
                _Nodes[0].IsExpanded = true;
                RaisePropertyChanged("Nodes");

                // Each child is cast to ConfigurationNodeViewModel, so a child of any other type
                // throws InvalidCastException.
                foreach (ConfigurationNodeViewModel node in equipmentNode.Children)
                {
                    // Every model gets the same list and demand object from _File rather than its
                    // own copy.
                    var configuration = new ConfigurationTemplateBusinessAViewModel(node.SelectedConfiguration, _EquipmentData, _File.ConfigurationItemOutputs, _File.ConfigurationItemDemand);
                    configuration.ChangedConfiguration += Configuration_ChangedConfiguration;
                    // The indexer replaces an entry with the same id instead of throwing as Add
                    // would.
                    _Configurations[node.SelectedConfiguration.Id] = configuration;
                }

                // Reveals the editor. CanSave then starts false for an opened file and true for a
                // new one still flagged "*".
                IsSpin = false;
                VisibilityTemplate = Visibility.Visible;
                CheckRibbonStatus(StatusSelector.EnableConfigurationsFileOptions);
            });
        }
        #endregion
    }
}
