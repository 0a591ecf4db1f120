using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using Dalnonia.SICom.Presentation.Worker;
using Application = System.Windows.Application;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace for the configuration image of a business A to E device. The whole image is read in
    /// 64-byte blocks through the shared CommandRequests, always under a lock on it, edited through
    /// the configuration models and written back with a new checksum.
    /// </summary>
    public abstract class ConfigurationsBusinessBaseViewModel : WorkspaceViewModel
    {
        #region Atributos
        private const int BlockSize = 64;
        private readonly IDialogService _DialogService;
        private bool _IsSpin = true;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        protected EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private object _Parent;
        protected ObservableCollection<INode> _Nodes;
        protected ConfigurationFileModel _ConfigurationFileModel;
        protected FileConfigurationModel _FileConfigurationModel;
        protected List<ConfigurationItemMemoryModel> _MemoryAddresses;
        private ViewModelBase _SelectedConfiguration;
        protected ConfigurationsFileWorker _Worker;
        private int _TotalReadRequests;
        private int _ReadRequests;
        private int _TotalWriteRequests;
        private int _WriteRequests;
        private bool _WriteError;
        private bool _IsError;
        private string _ProgressMessage;
        private string _ErrorMessage;
        private Visibility _VisibilityError = Visibility.Collapsed;
        private Visibility _VisibilityConfiguration = Visibility.Collapsed;
        #endregion

        #region Eventos
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;
        #endregion

        #region Constructor
        protected ConfigurationsBusinessBaseViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            // Inicializamos el servicio de dialogo
            _DialogService = ServiceLocator.Resolve<IDialogService>();

            // Validamos los datos recibidos
            if (ribbon == null)
                throw new ArgumentNullException("ribbon");
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");
            if (engine == null)
                throw new ArgumentNullException("engine");
            if (requests == null)
                throw new ArgumentNullException("requests");

            // Cargamos los atributos
            NameArea = Resources.WorkspaceNameConfiguration;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            _Parent = parent;

            // El worker guarda el fichero de configuración en segundo plano
            _Worker = new ConfigurationsFileWorker();
            _Worker.SaveConfigurationOnLineCompleted += Worker_SaveConfigurationOnLineCompleted;

            // Nos subscribirmos al evento de si el engine reporta progreso
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
        }
        #endregion

        #region Propiedades
        public Visibility VisibilityError
        {
            get { return _VisibilityError; }
            set
            {
                _VisibilityError = value;
                RaisePropertyChanged("VisibilityError");
            }
        }
        public Visibility VisibilityConfiguration
        {
            get { return _VisibilityConfiguration; }
            set
            {
                _VisibilityConfiguration = value;
                RaisePropertyChanged("VisibilityConfiguration");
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
        public WorkspaceViewModel SelectedTab
        {
            get
            {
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
            get { return _NameArea; }
            set
            {
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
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
        public ObservableCollection<INode> Nodes
        {
            get { return _Nodes; }
            set
            {
                _Nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }
        public ViewModelBase SelectedConfiguration
        {
            get { return _SelectedConfiguration; }
            set
            {
                _SelectedConfiguration = value;
                RaisePropertyChanged("SelectedConfiguration");
            }
        }
        public string ProgressMessage
        {
            get { return _ProgressMessage; }
            set
            {
                _ProgressMessage = value;
                RaisePropertyChanged("ProgressMessage");
            }
        }
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                _ErrorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }
        #endregion

        #region Metodos Protegidos
        /// <summary>
        /// Configuration group read and written by this workspace.
        /// </summary>
        protected abstract DefinitionGroup ConfigurationGroup { get; }

        /// <summary>
        /// The configuration group's image block responses.
        /// </summary>
        protected abstract ObservableCollection<CommandResponse> ConfigurationOf(CommandResponses responses);

        /// <summary>
        /// True when the first package also reads the memory addresses of the state editors.
        /// </summary>
        protected virtual bool ReadsMemoryAddresses { get { return false; } }

        /// <summary>
        /// The configuration group's memory address responses; only read when ReadsMemoryAddresses.
        /// </summary>
        protected virtual ObservableCollection<CommandResponse> MemoryOf(CommandResponses responses) { return null; }

        /// <summary>
        /// Adds to a new configuration file the templates this device's editors take besides the
        /// output templates.
        /// </summary>
        protected virtual void AddFileTemplates(FileConfigurationModel file) { }

        /// <summary>
        /// Builds the editor of one configuration with the file's templates.
        /// </summary>
        protected abstract ViewModelBase CreateConfiguration(Configuration configuration, string filter, FileConfigurationModel file, bool independentFile);

        /// <summary>
        /// Starts the worker that saves the image read from the device to a file.
        /// </summary>
        protected abstract void SaveConfigurationOnLineAsync(string fileName);
        #endregion

        #region Metodos Publicos
        // Método utilizado para inicializar los datos: lectura de la imagen de configuración
        public void InitData()
        {
            LoadNode();
            ReadConfiguration();
        }

        // Método utilizado para liberar los recursos del viewmodel
        public void Free()
        {
            // Nos aseguramos de cancelar cualquier operación que se este realizando
            if (IsSpin) lock (_Requests) _Requests.Stop(ConfigurationGroup);

            // Dejamos de suscribirnos a los eventos controlados
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            _Worker.SaveConfigurationOnLineCompleted -= Worker_SaveConfigurationOnLineCompleted;

            // Eliminamos cualquier información cargada
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        // Método utilizado para enviar la configuración al equipo
        public void SendConfigurationToEquipment()
        {
            // The checksum is generated and stored before the stream is taken, so the image
            // written back carries a checksum that matches it.
            _ConfigurationFileModel.GenerateCheckSum();
            _ConfigurationFileModel.UpdataCheckSum();

            CheckRibbonStatus(StatusSelector.DisableConfigurationOptions);
            ProgressMessage = Resources.MessageUploadConfiguration;
            IsSpin = true;

            lock (_Requests)
            {
                _Requests.StreamConfiguration = _ConfigurationFileModel.StreamConfiguration;
                _Requests.IsRead = false;
                _WriteRequests = 0;
                _WriteError = false;
                _TotalWriteRequests = _Requests.Add(ConfigurationGroup);
            }
        }

        // Método utilizado para volver a leer la configuración
        public void RefreshConfiguration()
        {
            SelectedConfiguration = null;
            VisibilityConfiguration = Visibility.Collapsed;
            LoadNode();
            ReadConfiguration();
        }

        // Método utilizado para exportar la configuración a un fichero .sec
        public void SaveConfigurationToFile()
        {
            var saveFileDialogService = ServiceLocator.Resolve<ISaveFileDialog>();
            saveFileDialogService.CheckFileExists = false;
            saveFileDialogService.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
            saveFileDialogService.Filter = Resources.FileFilterConfiguration;
            saveFileDialogService.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model + Resources.ExtensionSec;
            if (_DialogService.ShowSaveFileDialog(this, saveFileDialogService) == System.Windows.Forms.DialogResult.OK)
            {
                CheckRibbonStatus(StatusSelector.DisableConfigurationOptions);
                IsSpin = true;

                // The templates of every configuration are filled from the image by the worker.
                _FileConfigurationModel = NewFileConfigurationModel();
                SaveConfigurationOnLineAsync(saveFileDialogService.FileName);
            }
        }

        // Método utilizado para importar la configuración de un fichero .sec
        public void OpenConfigurationFromFile()
        {
            var openFileDialogService = ServiceLocator.Resolve<IOpenFileDialog>();
            openFileDialogService.CheckFileExists = true;
            openFileDialogService.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
            openFileDialogService.Filter = Resources.FileFilterConfiguration;
            if (_DialogService.ShowOpenFileDialog(this, openFileDialogService) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    FileConfigurationModel file;
                    using (var fileStream = new FileStream(openFileDialogService.FileName, FileMode.Open))
                        file = (FileConfigurationModel)new BinaryFormatter { Binder = new MainWindowViewModel.ConfigurationFileBinder() }.Deserialize(fileStream);

                    // Only a file made for this equipment and version is applied.
                    if (file.Equipment != _EquipmentData.EquipmentName || file.Version != _EquipmentData.ProductionEquipmentVersionId.ToString())
                    {
                        ShowMessage(new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationFileInvalid));
                        return;
                    }

                    // With independentFile set, each item takes its values from the file templates
                    // and writes them into the image.
                    foreach (ConfigurationNodeViewModel node in ((EquipmentNodeViewModel)_Nodes[0]).Children)
                        CreateConfiguration(node.SelectedConfiguration, null, file, true);

                    SelectedConfiguration = null;
                    VisibilityConfiguration = Visibility.Collapsed;
                    ShowMessage(new InfoWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationLoadSuccessfully));
                }
                catch (Exception)
                {
                    ShowMessage(new ErrorWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationOpenError));
                }
            }
        }

        // Método utilizado para exportar la imagen de configuración tal cual (base)
        public void SaveConfigurationBaseToFile()
        {
            var saveFileDialogService = ServiceLocator.Resolve<ISaveFileDialog>();
            saveFileDialogService.CheckFileExists = false;
            saveFileDialogService.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
            saveFileDialogService.Filter = Resources.FileFilterConfigurationBase;
            saveFileDialogService.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model;
            if (_DialogService.ShowSaveFileDialog(this, saveFileDialogService) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    _ConfigurationFileModel.GenerateCheckSum();
                    _ConfigurationFileModel.UpdataCheckSum();
                    File.WriteAllBytes(saveFileDialogService.FileName, _ConfigurationFileModel.StreamConfiguration);
                    ShowMessage(new InfoWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationSaveSuccessfully));
                }
                catch (Exception)
                {
                    ShowMessage(new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationSaveError));
                }
            }
        }

        // Método utilizado para importar una imagen de configuración base
        public void OpenConfigurationBaseFromFile()
        {
            var openFileDialogService = ServiceLocator.Resolve<IOpenFileDialog>();
            openFileDialogService.CheckFileExists = true;
            openFileDialogService.InitialDirectory = Settings.Default.DefaultConfigurationFolder;
            openFileDialogService.Filter = Resources.FileFilterConfigurationBase;
            if (_DialogService.ShowOpenFileDialog(this, openFileDialogService) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    var stream = File.ReadAllBytes(openFileDialogService.FileName);

                    // The image must have the device's size and a valid checksum.
                    var model = new ConfigurationFileModel((uint)stream.Length, _EquipmentData);
                    model.ConfigurationBlock = (stream.Length + BlockSize - 1) / BlockSize;
                    if (stream.Length != _ConfigurationFileModel.StreamConfiguration.Length)
                    {
                        ShowMessage(new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationFileInvalid));
                        return;
                    }
                    for (int block = 0; block < model.ConfigurationBlock; block++)
                        model.LoadDataConfigurationStream(stream.Skip(block * BlockSize).Take(BlockSize).ToArray(), block);
                    if (!model.IsCheckSumOK)
                    {
                        ShowMessage(new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationFileInvalid));
                        return;
                    }

                    _ConfigurationFileModel = model;
                    SelectedConfiguration = null;
                    VisibilityConfiguration = Visibility.Collapsed;
                    ShowMessage(new InfoWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationLoadSuccessfully));
                }
                catch (Exception)
                {
                    ShowMessage(new ErrorWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationOpenError));
                }
            }
        }
        #endregion

        #region Metodos Privados
        // Método que controla el estado de la Ribbon
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.DisableConfigurationOptions:
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanRefreshConfiguration = false;
                    _RibbonStatus.CanExportConfiguration = false;
                    _RibbonStatus.CanImportConfiguration = false;
                    break;
                case StatusSelector.EnablePartialConfigurationOptions:
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanRefreshConfiguration = true;
                    _RibbonStatus.CanExportConfiguration = false;
                    _RibbonStatus.CanImportConfiguration = false;
                    break;
                case StatusSelector.EnableConfigurationOptions:
                    _RibbonStatus.CanSendConfiguration = true;
                    _RibbonStatus.CanRefreshConfiguration = true;
                    _RibbonStatus.CanExportConfiguration = true;
                    _RibbonStatus.CanImportConfiguration = true;
                    break;
            }

            // Lanzamos el evento ChangedRibbonStatus para comuicar con el viewmodel principal
            if (ChangedRibbonStatus != null)
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        /// <summary>
        /// Queues the read of the image. The first package reads the description (start and size)
        /// and, when ReadsMemoryAddresses, the memory addresses; the blocks are queued when the
        /// description arrives.
        /// </summary>
        private void ReadConfiguration()
        {
            CheckRibbonStatus(StatusSelector.DisableConfigurationOptions);
            ProgressMessage = Resources.MessageInitLoadConfig;
            IsSpin = true;
            _IsError = false;
            CheckError();

            lock (_Requests)
            {
                _Requests.ConfigurationInit = null;
                _Requests.ConfigurationSize = null;
                _Requests.IsRead = true;
                _Requests.Add(ConfigurationGroup);
            }
        }

        // Método utilizado para cargar la configuración a medida que se envía la respuesta
        private void LoadConfiguration(string responseName, string responsePackageName, int? position, CommandResponses responses, bool error)
        {
            if (responsePackageName == General.IdentifierPackageInitConfiguration)
                CheckResponseInit(responseName, responses, error);

            if (responsePackageName == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration)
                CheckResponseRead(responseName, position, responses, error);

            if (responsePackageName == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration)
                CheckResponseWrite(responseName, error);
        }

        /// <summary>
        /// The description carries the image start in its first value and its size in the second;
        /// the memory addresses read before it, if any, are kept for the state editors.
        /// </summary>
        private void CheckResponseInit(string responseName, CommandResponses responses, bool error)
        {
            if (error)
            {
                EndWithError(ReadsMemoryAddresses && responseName == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfigurationMemory ? Resources.MessageDownloadConfigurationErrorMemoryAdress : Resources.MessageDownloadConfigurationError);
                return;
            }

            if (responseName == General.RequestConfigurationDescription)
            {
                var response = responses.Where(x => x.Name == responseName).FirstOrDefault();
                if (response == null) return;

                if (ReadsMemoryAddresses)
                    _MemoryAddresses = MemoryOf(responses).Where(x => x.Id.HasValue).Select(x => new ConfigurationItemMemoryModel(x.Id.Value, x.DataInt32.Value)).ToList();

                lock (_Requests)
                {
                    _Requests.IsRead = true;
                    _Requests.ConfigurationInit = response.DataListUint32[0];
                    _Requests.ConfigurationSize = response.DataListUint32[1];
                    _ConfigurationFileModel = new ConfigurationFileModel(response.DataListUint32[1], _EquipmentData);
                    // Block count is the size divided by 64, rounded up.
                    _ConfigurationFileModel.ConfigurationBlock = (int)((response.DataListUint32[1] + BlockSize - 1) / BlockSize);
                    _TotalReadRequests = _Requests.Add(ConfigurationGroup);
                    _ReadRequests = 0;
                }
                ProgressMessage = Resources.XamlConfigurationLoad;
            }
        }

        /// <summary>
        /// Each block is copied into the image at its position. The read is complete when every
        /// queued request has answered; the image is then parsed (when its checksum is good) and
        /// the configurations are shown.
        /// </summary>
        private void CheckResponseRead(string responseName, int? position, CommandResponses responses, bool error)
        {
            if (error)
            {
                EndWithError(Resources.MessageDownloadConfigurationError);
                return;
            }

            if (responseName == General.RequestConfigurationInit)
                _ReadRequests++;

            if (responseName == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration)
            {
                _ReadRequests++;
                var response = ConfigurationOf(responses).Where(x => x.Position == position).FirstOrDefault();
                if (response != null)
                    _ConfigurationFileModel.LoadDataConfigurationStream(response.DataConfiguration.Data, (int)position);
            }

            if (_TotalReadRequests == _ReadRequests)
            {
                _ReadRequests = 0;
                if (!_ConfigurationFileModel.IsCheckSumOK)
                {
                    EndWithError(Resources.MessageDownloadConfigurationErrorCRC);
                    return;
                }

                ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode();
                _Nodes[0].IsExpanded = true;
                IsSpin = false;
                ProgressMessage = string.Empty;
                CheckRibbonStatus(StatusSelector.EnableConfigurationOptions);
            }
        }

        /// <summary>
        /// The write and its confirmation both count; the outcome is shown once, when every queued
        /// request has answered.
        /// </summary>
        private void CheckResponseWrite(string responseName, bool error)
        {
            if (error) _WriteError = true;

            if (responseName == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite ||
                responseName == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm)
                _WriteRequests++;

            if (_TotalWriteRequests == _WriteRequests)
            {
                _WriteRequests = 0;
                IsSpin = false;
                ProgressMessage = string.Empty;
                CheckRibbonStatus(StatusSelector.EnableConfigurationOptions);
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (_WriteError) ShowMessage(new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageUploadConfigurationError));
                    else ShowMessage(new InfoWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageUploadConfigurationSuccessfully));
                }));
            }
        }

        // Método utilizado para terminar la lectura con error
        private void EndWithError(string message)
        {
            ErrorMessage = message;
            _IsError = true;
            CheckError();
            IsSpin = false;
            ProgressMessage = string.Empty;
            CheckRibbonStatus(StatusSelector.EnablePartialConfigurationOptions);
        }

        // Método utilizado para crear el modelo del fichero .sec
        private FileConfigurationModel NewFileConfigurationModel()
        {
            var file = new FileConfigurationModel();
            file.Equipment = _EquipmentData.EquipmentName;
            file.Version = _EquipmentData.ProductionEquipmentVersionId.ToString();
            file.ConfigurationItemOutputs = new List<ConfigurationFileItemTemplateOutput>();
            AddFileTemplates(file);
            return file;
        }

        // Método para cargar el arbol
        private void LoadNode()
        {
            if (_Nodes != null) _Nodes.Clear();
            _Nodes = new ObservableCollection<INode>();

            var node = new EquipmentNodeViewModel(ConfigurationGroup, _EquipmentData);
            node.SelectedItem += Node_SelectedItem;
            _Nodes.Add(node);

            RaisePropertyChanged("Nodes");
        }

        // Método utilizado para mostrar o ocultar errores
        private void CheckError()
        {
            if (_IsError) VisibilityError = Visibility.Visible;
            else VisibilityError = Visibility.Collapsed;
        }

        // Método utilizado para mostrar un mensaje modal
        private void ShowMessage(ViewModelBase windowViewModel)
        {
            if (windowViewModel is InfoWindowViewModel) _DialogService.ShowDialog<InfoWindow>(_Parent, windowViewModel);
            else if (windowViewModel is WarningWindowViewModel) _DialogService.ShowDialog<WarningWindow>(_Parent, windowViewModel);
            else _DialogService.ShowDialog<ErrorWindow>(_Parent, windowViewModel);
            windowViewModel.Dispose();
        }

        // Método que controla el evento cuando se selecciona un nodo de configuración
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            var configuration = e.Item as Configuration;
            if (configuration == null || IsSpin) return;

            // The editors write straight into the image, so only the selected one is kept.
            // The editor gets the empty templates of a new file.
            SelectedConfiguration = CreateConfiguration(configuration, e.Filter, NewFileConfigurationModel(), false);
            VisibilityConfiguration = Visibility.Visible;
        }

        // Controla el guardado del fichero de configuración
        private void Worker_SaveConfigurationOnLineCompleted(object sender, Dalnonia.SICom.Presentation.Helpers.GuidEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnableConfigurationOptions);
                if (_Worker.Error == null) ShowMessage(new InfoWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationSaveSuccessfully));
                else ShowMessage(new WarningWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationSaveError));
            }));
        }

        // Controla los envíos de las respuestas que vienen en el evento
        private void SiComEngine_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            var @event = (SIComEngineProgressChangedEventArgs)e;
            if (@event.Group == ConfigurationGroup) LoadConfiguration(@event.ResponseName, @event.ResponsePackageName, @event.Position, @event.Responses, @event.Error);
        }
        #endregion
    }
}
