using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using Application = System.Windows.Application;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace for the event log of a business A device. It first reads the number of stored
    /// events, then the events themselves, always through the shared CommandRequests under a lock
    /// on it, and advances its counters as the engine reports each response.
    /// </summary>
    public class EventsBusinessAViewModel : WorkspaceViewModel
    {
        #region Atributos
        // The event read has one leading index response before the events.
        private const int AmountIndex = 1;
        private readonly IDialogService _DialogService;
        private bool _IsSpin = true;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private bool _IsError = false;
        private object _Parent;
        private ObservableCollection<INode> _Nodes;
        private EventBusinessAViewModel _Events;
        private int _TotalEvents;
        private int _EventsRequests;
        private string _ProgressMessage;
        private string _ProgressLoad;
        private string _ErrorMessage;
        private Visibility _VisibilityError = Visibility.Collapsed;
        private Visibility _VisibilityEvents = Visibility.Collapsed;
        private string _TotalEventsLoaded;
        #endregion

        #region Eventos
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;
        #endregion

        #region Constructor
        public EventsBusinessAViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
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
            NameArea = Resources.WorkspaceNameEvents;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            _Parent = parent;
            _Events = new EventBusinessAViewModel(_EquipmentData);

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
        public Visibility VisibilityEvents
        {
            get { return _VisibilityEvents; }
            set
            {
                _VisibilityEvents = value;
                RaisePropertyChanged("VisibilityEvents");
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
            get { return "/SICom;component/Images/16x16/Event.png"; }
        }
        public string ToolTipImage
        {
            get { return Resources.ImageToolTipEvents; }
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
        public EventBusinessAViewModel Events
        {
            get { return _Events; }
            set
            {
                _Events = value;
                RaisePropertyChanged("Events");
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
        public string ProgressLoad
        {
            get { return _ProgressLoad; }
            set
            {
                _ProgressLoad = value;
                RaisePropertyChanged("ProgressLoad");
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
        public string TotalEventsLoaded
        {
            get { return _TotalEventsLoaded; }
            set
            {
                _TotalEventsLoaded = value;
                RaisePropertyChanged("TotalEventsLoaded");
            }
        }
        #endregion

        #region Metodos Publicos
        // Método utilizado para inicializar los datos
        public bool InitData()
        {
            // Definición de variables
            var supported = false;

            // Limpiamos mensajes
            ProgressMessage = Resources.MessageEventsReadInfoEvents;

            // Deshabilitamos las opciones de la ribbon
            CheckRibbonStatus(StatusSelector.DisableEventsOptions);

            // Nos aseguramos de que el motor de peticiones este libre
            lock (_Requests)
            {
                // Without EventsToRequest the engine first reads how many events are stored.
                _Requests.IsDelete = false;
                _Requests.EventsToRequest = null;
                _Requests.Add(DefinitionGroup.EventA);
                supported = _Requests.IsAdded;
            }

            // Cargamos los nodos
            LoadNode();

            // Si no se puedo agregar la petición, terminamos la espera
            if (!supported) IsSpin = false;

            // Retornamos el resultado del soporte por parte del equipo
            return supported;
        }

        // Método utilizado para liberar los recursos del viewmodel
        public void Free()
        {
            // Nos aseguramos de cancelar cualquier operación que se este realizando
            if (IsSpin) lock (_Requests) _Requests.Stop(DefinitionGroup.EventA);

            // Dejamos de suscribirnos a los eventos controlados
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;

            // Eliminamos cualquier información cargada
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        // Método utilizado para borrar los eventos
        public void DeleteEvents()
        {
            // Definición de variables
            var supported = false;

            // Iniciamos el popup de confirmación
            var confirmWindow = new ConfirmWindowViewModel(Resources.XamlEventTitle, Resources.ConfirmDeleteEvents);
            if (_DialogService.ShowDialog<ConfirmWindow>(this, confirmWindow) == true)
            {
                // Deshabilitamos las opciones de la ribbon
                CheckRibbonStatus(StatusSelector.DisableEventsOptions);

                // Nos aseguramos de que el motor de peticiones este libre
                lock (_Requests)
                {
                    // IsDelete is cleared right after Add inside the lock, so only this request is
                    // queued as a delete.
                    _Requests.IsDelete = true;
                    _Requests.Add(DefinitionGroup.EventA);
                    _Requests.IsDelete = false;
                    supported = _Requests.IsAdded;
                }

                // Indicamos si no is soportada la operación
                OperationNotSupported(supported);

                // Si se puedo agregar la petición, esperamos la respuesta
                if (supported)
                {
                    VisibilityEvents = Visibility.Collapsed;
                    ProgressMessage = Resources.MessageEventsDelete;
                    ProgressLoad = string.Empty;
                    IsSpin = true;
                }
            }

            // Dispose de la ventana provocando que el evento de closing de la confirmación no se ejecute
            confirmWindow.Dispose();
        }

        // Método utilizado para volver a leer los eventos
        public void RefreshEvents()
        {
            // Definición de variables
            var supported = false;

            // Limpiamos eventos y mensajes
            VisibilityEvents = Visibility.Collapsed;
            LoadNode();
            ProgressLoad = string.Empty;
            ProgressMessage = Resources.MessageEventsReadInfoEvents;

            // Deshabilitamos opciones en la ribbon
            CheckRibbonStatus(StatusSelector.DisableEventsOptions);

            // Iniciamos el spin y los contadores
            IsSpin = true;
            _TotalEvents = 0;
            _EventsRequests = 0;
            Events = new EventBusinessAViewModel(_EquipmentData);
            _IsError = false;
            ErrorMessage = string.Empty;
            CheckError();

            // Nos aseguramos de que el motor de peticiones este libre
            lock (_Requests)
            {
                _Requests.IsDelete = false;
                _Requests.EventsToRequest = null;
                _Requests.Add(DefinitionGroup.EventA);
                supported = _Requests.IsAdded;
            }

            // Indicamos que no es soporta la operación
            OperationNotSupported(supported);
        }

        // Método utilizado para exportar los eventos
        public void ExportEvents()
        {
            try
            {
                var saveFileDialogService = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialogService.InitialDirectory = Settings.Default.DefaultEventsFolder;
                saveFileDialogService.CheckFileExists = false;
                saveFileDialogService.Filter = Resources.FileFilterXml;
                saveFileDialogService.FileName = _Events.EventFileName + Resources.ExtensionXml;
                if (_DialogService.ShowSaveFileDialog(this, saveFileDialogService) == System.Windows.Forms.DialogResult.OK)
                {
                    // The file is built from every loaded event, whatever filter is shown.
                    _Events.LoadEventsToExport();

                    var serializer = new XmlSerializer(typeof(EventsFileModel));
                    var textWriter = new StreamWriter(saveFileDialogService.FileName, false, Encoding.UTF8);
                    serializer.Serialize(textWriter, _Events.File);
                    textWriter.Close();

                    var infoWindow = new InfoWindowViewModel(Resources.XamlEventTitle, Resources.MessageEventsSaveSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(this, infoWindow);
                    infoWindow.Dispose();
                }
            }
            catch (Exception)
            {
                var warningWindow = new WarningWindowViewModel(Resources.XamlEventTitle, Resources.MessageEventsSaveError);
                _DialogService.ShowDialog<WarningWindow>(this, warningWindow);
                warningWindow.Dispose();
            }
        }
        #endregion

        #region Metodos Privados
        // Método que controla el estado de la Ribbon
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // RibbonStatus holds no event flags, so the status is only announced to the main
            // view model.
            // Lanzamos el evento ChangedRibbonStatus para comuicar con el viewmodel principal
            if (ChangedRibbonStatus != null)
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
        }

        // Método utilizado para cargar los eventos a medida que se les envía la respuesta
        private void LoadEvents(string responsePackageName, string responseName, CommandResponses responses, bool error)
        {
            // Cargamos el número de eventos
            if (responsePackageName == General.IdentifierPackageInitEvents) LoadPackageInitEvents(responses, error);

            // Cargamos eventos
            if (responsePackageName == General.IdentifierPackageEvents) LoadPackageEvents(responses, error);

            // Cargamos borrado de eventos
            if (responsePackageName == General.IdentifierPackageDeleteEvents) LoadPackageDeleteEvents(error);
        }

        /// <summary>
        /// Handles the answer with the number of stored events. With no events the read ends here;
        /// otherwise that many events are requested.
        /// </summary>
        private void LoadPackageInitEvents(CommandResponses responses, bool error)
        {
            if (error)
            {
                ErrorMessage = Resources.MessageEventsErrorReadInformation;
                _IsError = true;
                CheckError();
                IsSpin = false;
                CheckRibbonStatus(StatusSelector.EnablePartialEventsOptions);
                return;
            }

            var info = responses.ResponseEventsA.Where(x => x.Name == General.RequestTotalEvents).FirstOrDefault();
            _TotalEvents = (info == null || info.DataEventInfo == null) ? 0 : info.DataEventInfo.TotalEvents;
            _EventsRequests = 0;

            // Sin eventos terminamos la espera
            if (_TotalEvents == 0)
            {
                EndLoad(responses);
                return;
            }

            var supported = false;

            // Nos aseguramos de que el motor de peticiones este libre
            lock (_Requests)
            {
                // EventsToRequest is reset to null inside the lock, so a later unrelated request
                // does not carry this amount.
                _Requests.IsDelete = false;
                _Requests.EventsToRequest = _TotalEvents;
                _Requests.Add(DefinitionGroup.EventA);
                supported = _Requests.IsAdded;
                _Requests.EventsToRequest = null;
            }

            // Indicamos que no es soporta la operación
            OperationNotSupported(supported);

            if (supported)
            {
                ProgressMessage = Resources.MessageEventsRead;
                ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + _TotalEvents + General.CharEndCounter;
            }
        }

        /// <summary>
        /// Handles one response of the event read. The first AmountIndex response is the index
        /// write, so progress stays at 0 until the counter passes it.
        /// </summary>
        private void LoadPackageEvents(CommandResponses responses, bool error)
        {
            // Incrementamos peticiones
            _EventsRequests += 1;

            // Mostramos información
            ProgressLoad = General.CharStartCounter + (_EventsRequests <= AmountIndex ? 0 : _EventsRequests - AmountIndex).ToString() + General.CharSeparatorCounter + _TotalEvents + General.CharEndCounter;

            // Comprobamos la respuesta
            if (error)
            {
                if (_EventsRequests <= AmountIndex) ErrorMessage = Resources.MessageEventsErrorWriteIndex;
                else ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageEventsErrorReadEvent + General.CharStartCounter + (_EventsRequests - AmountIndex) + General.CharEndCounter;
                _IsError = true;
            }

            // Comprobamos si se cargaron todos las peticiones
            if (_EventsRequests - AmountIndex == _TotalEvents) EndLoad(responses);
        }

        // Método utilizado para terminar la carga de los eventos
        private void EndLoad(CommandResponses responses)
        {
            // Cargamos los eventos en la vista
            _Events.LoadGroupEvents(responses);
            TotalEventsLoaded = General.CharStartCounter + _Events.Events.Count + General.CharSeparatorCounter + _TotalEvents + General.CharEndCounter;

            // Actualizamos el nodo del equipo
            ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode();
            _Nodes[0].IsExpanded = true;

            // Limpiamos mensajes y ocultamos spin
            ProgressLoad = string.Empty;
            IsSpin = false;
            _EventsRequests = 0;
            VisibilityEvents = Visibility.Visible;
            CheckRibbonStatus(StatusSelector.EnableEventsOptions);
            CheckError();
        }

        /// <summary>
        /// Handles the device's answer to the delete. A good delete reads the events again.
        /// </summary>
        private void LoadPackageDeleteEvents(bool error)
        {
            // Ocultamos spin
            IsSpin = false;

            if (error)
            {
                _IsError = true;
                ErrorMessage = Resources.MessageEventsErrorDeleteEvent;
                CheckError();
                CheckRibbonStatus(StatusSelector.EnablePartialEventsOptions);
            }
            else
            {
                // Mostramos popup de borrado correcto
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var infoWindow = new InfoWindowViewModel(Resources.XamlEventTitle, Resources.MessageEventsDeleteSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindow);
                    infoWindow.Dispose();
                }));

                // Recargamos eventos
                RefreshEvents();
            }
        }

        /// <summary>
        /// Reacts to a request the engine would not queue: stops the spin, shows a popup and sets
        /// the ribbon according to whether events are shown.
        /// </summary>
        private void OperationNotSupported(bool supported)
        {
            if (!supported)
            {
                // Ocultamos spin
                IsSpin = false;

                // Mostramos popup de información
                string message = Resources.MessageOperationNotSupported;
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    var infoWindow = new InfoWindowViewModel(Resources.XamlEventTitle, message);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindow);
                    infoWindow.Dispose();
                }));

                // Cargamos opciones de la ribbon
                if (VisibilityEvents == Visibility.Visible) CheckRibbonStatus(StatusSelector.EnableEventsOptions);
                else CheckRibbonStatus(StatusSelector.EnablePartialEventsOptions);
            }
        }

        // Método para cargar el arbol
        private void LoadNode()
        {
            // Limpiamos la información de los nodos
            if (_Nodes != null) _Nodes.Clear();

            // Inicializamos los nodos del treeList
            _Nodes = new ObservableCollection<INode>();

            // Definición de variables
            var node = new EquipmentNodeViewModel(DefinitionGroup.EventA, _EquipmentData);

            // Nos subscribimos desde el viemodel principal
            node.SelectedItem += Node_SelectedItem;

            // Agregamos el nodo de información del equipo
            _Nodes.Add(node);

            RaisePropertyChanged("Nodes");
        }

        // Método utilizado para mostrar o ocultar errores
        private void CheckError()
        {
            if (_IsError) VisibilityError = Visibility.Visible;
            else VisibilityError = Visibility.Collapsed;
        }

        // Método que controla el evento cuando se selecciona un item: filtra los eventos
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (!IsSpin) _Events.AplyFilter(e.NodeTypeSelector, e.Item as State);
        }

        // Controla los envíos de las respuestas que vienen en el evento
        private void SiComEngine_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            var @event = (SIComEngineProgressChangedEventArgs)e;

            // Si el grupo del evento es de eventos
            if (@event.Group == DefinitionGroup.EventA) LoadEvents(@event.ResponsePackageName, @event.ResponseName, @event.Responses, @event.Error);
        }
        #endregion
    }
}
