namespace Dalnonia.SICom.Presentation.ViewModel
{
    using Dalnonia.SICom.App.Engine;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Infrastructure.Resources;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Properties;
    using Dalnonia.SICom.Presentation.View;
    using Dalnonia.SICom.Presentation.ViewModelNode;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Clase que implementa oscillos
    /// </summary>
    public class OscillosBusinessGViewModel :
        WorkspaceViewModel
    {
        /// <summary>
        /// Total registros
        /// </summary>
        private const int AmountIndex = 2;

        /// <summary>
        /// Multiplicador de peticiones a incrementar
        /// </summary>
        private const int RequestMultiplier = 2;

        #region Declaracion de objetos

        /// <summary>
        /// Servicio de diálogo.
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Variable que verifica el girar de la barra de progreso
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Estado del botón para el ribbon
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Mensaje Lecturas de oscillos.
        /// </summary>
        private string _NameArea;

        /// <summary>
        /// Estado de la ventana de error
        /// </summary>
        private Visibility _VisibilityError = Visibility.Collapsed;

        /// <summary>
        /// Estado de la ventana de oscilos
        /// </summary>
        private Visibility _VisibilityOscillo = Visibility.Collapsed;

        /// <summary>
        /// Estado de la ventana de oscillos
        /// </summary>
        private Visibility _VisibilityOscillos = Visibility.Collapsed;

        /// <summary>
        /// Objeto para tomar una oscillo
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Motor de comunicación
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// Objeto que contiene dos/solo una peticion/es para el controlador que se realiza simpre/se puede
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Verifica si se produjo un error en la petición
        /// </summary>
        private bool _IsError;

        /// <summary>
        /// Ventana padre donde es modal
        /// </summary>
        private object _Parent;

        #endregion

        #region Declaracion de colecciones

        /// <summary>
        /// Colección para los nodos del arbol
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// Colección para las oscillos para cargar los gráficos y pestañas
        /// </summary>
        private ObservableCollection<OscilloBusinessGViewModel> _Oscillos;

        #endregion

        #region Declaracion de propiedades

        /// <summary>
        /// Oscillo seleccionada
        /// </summary>
        private OscilloBusinessGViewModel _SelectedOscillo;

        /// <summary>
        /// Totales de solicitudes de oscillos
        /// </summary>
        private int _TotalOscillosRequests;

        /// <summary>
        /// Peticiones realizadas por las oscillos
        /// </summary>
        private int _OscillosRequests;

        /// <summary>
        /// Totales de solicitudes de caracteristicas de la oscillo
        /// </summary>
        private int _TotalOscilloFeatures;

        /// <summary>
        /// Peticiones realizadas por las caracteristicas de la oscillo
        /// </summary>
        private int _OscilloFeaturesRequets;

        /// <summary>
        /// Totales filas de la oscillo
        /// </summary>
        private int _TotalOscilloDataRows;

        /// <summary>
        /// Peticiones realizadas por las filas de la oscillo
        /// </summary>
        private int _OscilloDataRowsRequets;

        /// <summary>
        /// El mensaje a cargar a progressbar
        /// </summary>
        private string _ProgressMessage;

        /// <summary>
        /// Peticiones realizadas en Progress Bar
        /// </summary>
        private string _ProgressLoad;

        /// <summary>
        /// El mensaje de errores que viene de las solicitudes al controlador
        /// </summary>
        private string _ErrorMessage;

        /// <summary>
        /// Oscillos cargados
        /// </summary>
        private string _TotalOscillosLoaded;

        #endregion

        #region Declaracion de eventos

        /// <summary>
        /// Evento para seleccionar espacio de trabajo.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Evento para cambio de estatus del ribbon.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// Inicializar
        /// </summary>
        /// <param name="ribbon">Ribbon inicial</param>
        /// <param name="equipmentData">Equipment data</param>
        /// <param name="engine">Motor del SICom</param>
        /// <param name="requests">Requests</param>
        /// <param name="parent">Ventana Padre para la modalidad IDialogService</param>
        public OscillosBusinessGViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            //// Inicio de asignación de valores por defecto a variables/objetos de la clase

            //// Dialog Service
            //// Actuación: Guarda la instancia del servicio de diálogo
            this._DialogService = ServiceLocator.Resolve<IDialogService>();

            //// Verificaciones
            //// Actuación: Verifica que los parámetros no referencien a valores nulos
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

            //// OscillosGViewModel

            //// Actuación: Asigna valores por defecto a las variables del constructor

            this.NameArea = Resources.WorkspaceNameOscillos;

            //// Variables

            //// Actuación: Asigna el ribbon que se recibe por parámetro
            this._RibbonStatus = ribbon;

            //// Actuación: Asigna el equipmentData que se recibe por parámetro
            this._EquipmentData = equipmentData;

            //// Actuación: Asigna el resquests que se recibe por parámetro
            this._Requests = requests;

            //// Actuación: Asigna el motor del SiCom que se recibe por parámetro
            this._SiComEngine = engine;

            //// Actuación: Guarda la referencia de la ventana padre
            this._Parent = parent;

            //// Propiedades Generales

            //// Actuación: Asigna el parámetro el workspace name
            this.NameArea = Resources.WorkspaceNameOscillos;

            //// Suscripción de metodos a eventos

            //// Actuación: Evento para el motor del sicom
            this._SiComEngine.ProgressChanged += this.SiComEngine_ProgressChanged;

            ////Fin de asignación de valores por defecto a variables/objetos de la clase
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Propiedad para el estado de la ventana de error
        /// Get: Obtiene el estado de la ventana actual de error
        /// Set: Asigna el estado de la ventana que se recibio
        /// </summary>
        public Visibility VisibilityError
        {
            get
            {
                return this._VisibilityError;
            }

            set
            {
                this._VisibilityError = value;

                this.RaisePropertyChanged("VisibilityError");
            }
        }

        /// <summary>
        /// Propiedad para el estado de la ventana de oscillo
        /// Get: Obtiene el estado de la ventana actual de oscillo
        /// Set: Asigna el estado de la ventana que se recibio
        /// </summary>
        public Visibility VisibilityOscillo
        {
            get
            {
                return this._VisibilityOscillo;
            }

            set
            {
                this._VisibilityOscillo = value;

                this.RaisePropertyChanged("VisibilityOscillo");
            }
        }

        /// <summary>
        /// Propiedad para el estado de la ventana de oscillos
        /// Get: Obtiene el estado de la ventana actual de oscillos
        /// Set: Asigna el estado de la ventana que se recibio
        /// </summary>
        public Visibility VisibilityOscillos
        {
            get
            {
                return this._VisibilityOscillos;
            }

            set
            {
                this._VisibilityOscillos = value;

                this.RaisePropertyChanged("VisibilityOscillos");
            }
        }

        /// <summary>
        /// Propiedad para el estado del Ribbon
        /// Get: Obtiene el estado del Ribbon
        /// Set: Asigna el estado del Ribbon
        /// </summary>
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
        /// Propiedad para el area seleccionado
        /// Get: Obtiene el area seleccionado
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // This getter has side effects. Every time a binding reads SelectedTab, it
                // refreshes the settings flags and raises SelectedWorkspace.
                this.CheckRibbonStatusAsync();
                
                var eventHandler = this.SelectedWorkspace;

                if (eventHandler != null)
                {
                    eventHandler(this, new WorkspaceEventArgs(this, this._RibbonStatus));
                }

                return this;
            }

            set
            {
                // The setter ignores the value. It only re-raises the change notification, which
                // makes bindings read the getter again.
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Propiedad para la asignación o retorno del area seleccionado
        /// Get: Obtiene el nombre del area
        /// Set:Asigna el area seleccionado
        /// </summary>
        public string NameArea
        {
            get
            {
                return this._NameArea;
            }

            set
            {
                // The title is rebuilt from the incoming value each time, so setting it twice, as
                // the constructor does, does not wrap it twice.
                this._NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                
                this.RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Imagén del espacio de trabajo
        /// </summary>
        public string WorkspaceImage
        {
            get
            {
                return "/SICom;component/Images/16x16/Oscillo.png";
            }
        }

        /// <summary>
        /// Propiedad para informar de la imagén que se mostrará en el tooltip
        /// </summary>
        public string ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipOscillos;
            }
        }

        /// <summary>
        /// Propiedad para determinar se va girar
        /// Get: Se obtiene le valor booleano que determina si se gira, de forma infinita
        /// Set: Se asigna el valor booleano que va determinar si se gira o no la barra de progreso
        /// </summary>
        public bool IsSpin
        {
            get
            {
                return this._IsSpin;
            }

            set
            {
                this._IsSpin = value;

                this.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Propiedad para cargar los nodos del area
        /// Get: Obtiene los nodos
        /// Set: Asigna el nodo seleccionado
        /// </summary>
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
        /// Propiedad para manejar la Oscillo seleccionada
        /// Get: Obtiene la Oscillo seleccionado
        /// Set: Asigna la Oscillo que se selecciono
        /// </summary>
        public OscilloBusinessGViewModel SelectedOscillo
        {
            get
            {
                return this._SelectedOscillo;
            }

            set
            {
                this._SelectedOscillo = value;

                this.RaisePropertyChanged("SelectedOscillo");
            }
        }

        /// <summary>
        /// Propiedad para manejar el mensaje a visualizar en el progressbar
        /// Get: Obtiene el mensaje actual
        /// Set: Asigna el mensaje a visualizar
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return this._ProgressMessage;
            }

            set
            {
                this._ProgressMessage = value;

                this.RaisePropertyChanged("ProgressMessage");
            }
        }

        /// <summary>
        /// Propiedad para manejar la cuenta del proceso
        /// Get: Obtiene la cuenta actual
        /// Set: Asigna la cuenta
        /// </summary>
        public string ProgressLoad
        {
            get
            {
                return this._ProgressLoad;
            }

            set
            {
                this._ProgressLoad = value;

                this.RaisePropertyChanged("ProgressLoad");
            }
        }

        /// <summary>
        /// Propiedad para manejar el mensaje de errores
        /// Get: Obtiene el mensaje de errores actual
        /// Set: Asigna los mensajes de errores
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this._ErrorMessage;
            }

            set
            {
                this._ErrorMessage = value;

                this.RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Propiedad para manejar el total de oscillos cargados
        /// Get: Obtiene el total de oscillos cargados
        /// Set: Asigna él valor de la cuenta actual
        /// </summary>
        public string TotalOscillosLoaded
        {
            get
            {
                return this._TotalOscillosLoaded;
            }

            set
            {
                this._TotalOscillosLoaded = value;

                this.RaisePropertyChanged("TotalOscillosLoaded");
            }
        }
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Metodo para inicializar los datos del area oscillos
        /// </summary>
        /// <returns>booleano que verifica si se envio correctamente al puerto de comunicación</returns>
        public bool InitData()
        {
            //// Variables

            //// Actuación: Verifica si se envio correctamente al puerto de comunicación
            bool isAdded = false;

            ////Actuación: Preparar hilo para progressbar
            this.ProgressMessage = Resources.MessageOscillosReadOscillos;

            ////Actuación: Deshabilitar el ribbon.
            this.CheckRibbonStatus(StatusSelector.None);

            // The flags and the Add call stay under one lock so no other caller can change
            // IsDelete or NumberFaultReports between setting them and queuing. NumberFaultReports
            // set to null marks this request as the start of a read, before the device's record
            // count is known.
            lock (this._Requests)
            {
                //// Actuación: Verifica si esta iniciando una búsqueda el el controlador
                this._Requests.IsDelete = false;

                //// Actuación: Verifica si esta iniciando una búsqueda del total de oscillos el el controlador
                this._Requests.NumberFaultReports = null;

                ////Actuación: Envia una petición el puerto de comunicación con engine para iniciar por defecto
                this._Requests.Add(DefinitionGroup.OscilloG);

                // IsAdded is read inside the same lock so it reports this Add and not one queued
                // by another thread.
                isAdded = this._Requests.IsAdded;
            }

            ////Actuación: Llama a generar  nodos
            this.LoadNode();

            ////Actuación: Verificar si se envio correctamente al puerto de comunicación
            if (isAdded == false)
            {
                // When nothing was queued, no response will ever arrive to stop the spinner, so it
                // is stopped here.
                this.IsSpin = false;
            }

            ////Actuación: Retorna un valor booleano
            return isAdded;
        }

        /// <summary>
        /// Metodo para liberar recursos
        /// </summary>
        public void Free()
        {
            //// Actuación: Detiene del gira/progresbar
            if (this.IsSpin)
            {
                // Queued oscillo requests are stopped only while a load is in progress; the lock
                // matches the one used around every Add.
                lock (this._Requests)
                {
                    //// Actuación: Detener la variable Spin
                    this._Requests.Stop(DefinitionGroup.OscilloG);
                }
            }

            //// Quita el evento del servicio de gráficas
            ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= this.NotMvwmHelperServiceOscillo_InverseMark;

            //// Quita el evento para el engine y libera la referencia
            this._SiComEngine.ProgressChanged -= this.SiComEngine_ProgressChanged;
            // After Free the engine, requests and equipment fields are null, so Free has to be the
            // last call on this instance. The ProgressChanged handler is removed first so no
            // response can reach those fields once they are null.
            this._SiComEngine = null;

            //// Libera la referencia de Requests
            this._Requests = null;

            //// Libera la referencia del equipmentData
            this._EquipmentData = null;
        }

        /// <summary>
        /// Metodo para Borrar oscillos
        /// </summary>
        public void DeleteOscillos()
        {
            //// Verifica si se envio correctamente al puerto de comunicación
            bool isAdded = false;

            ////Actuación: Visualiza el mensaje para borrar las oscillos
            ConfirmWindowViewModel confirmationBox = new ConfirmWindowViewModel(Resources.XamlOscilloTitle, Resources.ConfirmDeleteOscillos);
            if (this._DialogService.ShowDialog<ConfirmWindow>(
                this, confirmationBox) == true)
            {
                this.CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

                // IsDelete is true only for the single Add below and is reset right after it, so
                // later requests on the shared object are not taken as deletions.
                lock (this._Requests)
                {
                    //// Actuación: Verifica si esta iniciando una búsqueda para eliminar el el controlador
                    this._Requests.IsDelete = true;

                    ////Actuación: Envia una petición el puerto de comunicación con engine
                    this._Requests.Add(DefinitionGroup.OscilloG);

                    //// Actuación: Verifica si esta finalizando una búsqueda para eliminar el el controlador
                    this._Requests.IsDelete = false;

                    //// Actuación: Verifica si se envio correctamente al puerto de comunicación
                    isAdded = this._Requests.IsAdded;
                }

                ////Actuación: Si un paquete no esta soportado deshabilita para la clase
                this.OperationNotSupported(isAdded, true, General.IdentifierPackageDeleteOscillos);

                ////Actuación: Verifica si se envio correctamente al puerto de comunicación
                if (isAdded == true)
                {
                    //// Actuación: Oculta las pestañas de las oscillos
                    this.VisibilityOscillo = Visibility.Collapsed;

                    //// Actuación: Oculta los nodos
                    this.VisibilityOscillos = Visibility.Collapsed;

                    ////Actuación: Llama a recargar nodos
                    this.LoadNode();

                    //// Actuación: Carga el progreso de la barra
                    this.ProgressMessage = Resources.MessageOscillosDeleteOscillos;
                    // The delete reply is handled in LoadPackageDeleteOscillos, which stops the
                    // spinner and then either shows the error or reloads the records.
                    this.ProgressLoad = string.Empty;
                    this.IsSpin = true;
                }
            }

            //// Actuación: Libera el mensaje de confirmación
            confirmationBox.Dispose();
        }

        /// <summary>
        /// Metodo para refrescar oscillos
        /// </summary>
        public void RefreshOscillos()
        {
            //// Verifica si se envio correctamente al puerto de comunicación
            bool isAdded = false;
            
            //// Actuación: Oculta las pestañas de las oscillos
            this.VisibilityOscillo = Visibility.Collapsed;

            //// Actuación: Oculta los nodos
            this.VisibilityOscillos = Visibility.Collapsed;

            ////Actuación: Llama a recargar nodos
            this.LoadNode();

            ////Actuación: Prepara la barra de progresos
            this.ProgressLoad = string.Empty;
            // The ribbon is disabled while reading so that Delete, Refresh or Export cannot queue
            // a second request in the middle of the load.
            this.ProgressMessage = Resources.MessageOscillosReadOscillos;
            this.CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
            this.IsSpin = true;

            ////Actuación: Preparar contadores para iniciar el primer bloque
            this._TotalOscillosRequests = 0;
            // Both counters are reset because LoadPackageOscillos compares them for equality.
            // Leftover counts from an earlier read would make that comparison miss. The total is
            // set again once the record count arrives in LoadPackageNumberOscillos.
            this._OscillosRequests = 0;

            //// Actuación: Limpia la oscillo seleccionada
            this._SelectedOscillo = null;

            //// Actuación: Limpia la colección para cargar forzosamente/recargar las nuevas pestañas y gráficos
            this._Oscillos?.Clear();
            // A new collection is assigned after clearing, so oscillos cached from the previous
            // read are never found again by Node_SelectedItem. Each record is then requested anew.
            this._Oscillos = new ObservableCollection<OscilloBusinessGViewModel>();

            //// Actuación: Inicializa variable en falso
            this._IsError = false;
            this.ErrorMessage = string.Empty;

            //// Actuación: Verifica si hay o se quito el cartel anterior de error
            this.CheckError();

            lock (this._Requests)
            {
                //// Actuación: Verifica si esta finalizando el resto de las búsquedas el el controlador
                this._Requests.IsDelete = false;

                ////Actuación: Verifica si está inciando una búsqueda del total de oscillos el el controlador
                this._Requests.NumberFaultReports = null;

                ////Actuación: Envia una petición el puerto de comunicación con engine para iniciar por defecto
                this._Requests.Add(DefinitionGroup.OscilloG);

                // As in InitData, NumberFaultReports is null, so this request asks the device for
                // its record count first.
                isAdded = this._Requests.IsAdded;
            }

            ////Actuación: Si un paquete no esta soportado deshabilita para la clase
            this.OperationNotSupported(isAdded, true, General.IdentifierPackageOscillos);

            ////Actuación: Verificar si se envio correctamente al puerto de comunicación
            if (isAdded == false)
            {
                // The ribbon stays disabled, but the spinner is stopped because no reply will
                // come.
                this.IsSpin = false;
                this.CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
            }
        }

        /// <summary>
        /// Metodo para exportar oscillos
        /// </summary>
        public void ExportOscillos()
        {
            try
            {
                ////Actuación: Crea la ventana de dialogo para guardar archivo y define sus propiedades
                var saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialog.InitialDirectory = Settings.Default.DefaultOscillosFolder;
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.Filter = Resources.FilterFileComtradeHeader;
                // If no oscillo is selected, this line throws inside the try block, and the user
                // sees the save-error warning instead of a file dialog.
                saveFileDialog.FileName = this._EquipmentData.Identifier + Resources.FileSeparator + this._SelectedOscillo.OscilloFileName + Resources.ExtensionHdr;

                ////Actuación: Verificar si se guardo el archivo
                if (this._DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    //// Actuación: Exportar la oscillo en formato comtrade: hdr, cfg y dat.
                    string path = saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.Length - 4);
                    // The three COMTRADE files share one base path: the chosen file name minus its
                    // last four characters. They differ only in the extension appended to that
                    // base. For example, "X_rec.hdr" gives "X_rec" plus the hdr, cfg and dat
                    // extensions.
                    this._SelectedOscillo.GenerateComtradeHdrFile(path + Resources.ExtensionHdr);
                    this._SelectedOscillo.GenerateComtradeCfgFile(path + Resources.ExtensionCfg);
                    this._SelectedOscillo.GenerateComtradeDatFile(path + Resources.ExtensionDat);

                    //// Actuación: Visualiza el mensaje de finalización de grabado
                    InfoWindowViewModel infoBox = new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscilloSaveSuccessfully);
                    // Any exception from one of the three Generate calls skips this success
                    // message, and the warning is shown instead. Files written before the failure
                    // are left on disk.
                    this._DialogService.ShowDialog<InfoWindow>(this, infoBox);
                }
            }
            catch (Exception)
            {
                ////Actuación: Visualizar el mensaje de que hubo algún error
                WarningWindowViewModel warningBox = new WarningWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosSaveError);
                this._DialogService.ShowDialog<WarningWindow>(this, warningBox);
                warningBox.Dispose();
            }
        }
        #endregion

        #region Metodos Privados

        /// <summary>
        /// Chequea el estado de las opciones del ribbon
        /// </summary>
        /// <param name="statusSelector">Posicionar en el check correspondiente</param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // A selector that matches no case leaves all three flags unchanged, but the ribbon
            // event is still raised below.
            switch (statusSelector)
            {
                case StatusSelector.DisabledOscillosOptions:
                    ////Actuación: Inabilitar ribbon
                    this._RibbonStatus.CanDeleteOscillos = false;
                    this._RibbonStatus.CanRefreshOscillos = false;
                    this._RibbonStatus.CanExportOscillos = false;
                    break;
                // In the partial state, records can be deleted or refreshed but not exported,
                // because no oscillo has been fully loaded.
                case StatusSelector.EnablePartialOscillosOptions:
                    ////Actuación: Habilitar ribbon
                    this._RibbonStatus.CanDeleteOscillos = true;
                    this._RibbonStatus.CanRefreshOscillos = true;
                    this._RibbonStatus.CanExportOscillos = false;
                    break;
                // Once an oscillo is fully loaded, Export is enabled and Delete is disabled.
                case StatusSelector.EnableOscillosOptions:
                    ////Actuación: Habilitar ribbon
                    this._RibbonStatus.CanDeleteOscillos = false;
                    this._RibbonStatus.CanRefreshOscillos = true;
                    this._RibbonStatus.CanExportOscillos = true;
                    break;
            }

            var eventHandler = this.ChangedRibbonStatus;

            if (eventHandler != null)
            {
                eventHandler(this, new RibbonStatusEventArgs(this._RibbonStatus));
            }
        }

        /// <summary>
        /// Chequea el estado de las opciones del ribbon tras finalizar la inicialización
        /// </summary>
        private void CheckRibbonStatusAsync()
        {
            // After Free, _EquipmentData is null, so these flags are left as they were.
            if (this._EquipmentData != null)
            {
                //// Actuación: Habilitar Settings
                this._RibbonStatus.CanViewSettings = this._EquipmentData.HasSettings;

                //// Actuación: Habilitar Change Model
                this._RibbonStatus.CanChangeModel = this._EquipmentData.HasChangeName;

                //// Actuación: Habilitar Change Access
                this._RibbonStatus.CanChangeAccess = this._EquipmentData.HasChangeAccess;
            }
        }

        /// <summary>
        /// Cargar oscillos
        /// </summary>
        /// <param name="responsePackageName">Responsepaquete </param>
        /// <param name="responseName">El nombre de la respuesta, si es una cabecera, subcabecera, trama de una subcabecera, en definitiva no es el nombre de la petición sino de la respuesta</param>
        /// <param name="position">Posición actual en el paquete</param>
        /// <param name="responses">Respuestas del motor</param>
        /// <param name="error">Verifica si se obtuvo un error en la respuesta</param>
        private void LoadOscillos(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error)
        {
            ////Actuación: Compara las respuestas
            if (responsePackageName == General.IdentifierPackageOscillos)
            {
                // The package identifiers are tested one by one with no else branches. A package
                // name that matches none of them is ignored.
                this.LoadPackageOscillos(responseName, responses, error);
            }

            ////Actuación: Compara las respuestas
            if (responsePackageName == General.IdentifierPackageOscilloFeatures)
            {
                LoadPackageOscilloChannel(responseName, responses, error);
            }

            ////Actuación: Compara las respuestas
            if (responsePackageName == General.IdentifierPackageOscilloDataRows)
            {
                LoadPackageOscilloDataRow(responseName, position, responses, error);
            }

            ////Actuación: Compara las respuestas
            if (responsePackageName == General.IdentifierPackageDeleteOscillos)
            {
                LoadPackageDeleteOscillos(responseName, responses, error);
            }

            ////Actuación: Compara las respuestas
            if (responsePackageName == General.IdentifierPackageNumberFaultReports)
            {
                LoadPackageNumberOscillos(responseName, position, responses, error);
            }
        }

        /// <summary>
        /// Cargar oscillos
        /// </summary>
        /// <param name="responseName">El nombre de la respuesta, si es una cabecera, subcabecera, trama de una subcabecera, en definitiva no es el nombre de la petición sino de la respuesta</param>
        /// <param name="responses">Respuestas del motor</param>
        /// <param name="error">Verifica si se obtuvo un error en la respuesta</param>
        private void LoadPackageOscillos(string responseName, CommandResponses responses, bool error)
        {
            ////Actuación: Verificar los packetes será el doble de lo que se selecciona, la primera vez el Oscillos va ser 0
            this._OscillosRequests++;

            ////Actuación: Compara el total de requerimientos con la barra
            this.ProgressLoad = General.CharStartCounter + (this._OscillosRequests / RequestMultiplier) + General.CharSeparatorCounter + (this._TotalOscillosRequests / RequestMultiplier) + General.CharEndCounter;          

            ////Actuación: Verifica que exista un error
            if (error)
            {
                //// Actuación: Segunda petición, siempre falla por estar en cero, sino es por alguna caída en la comunicacion
                if (this._OscillosRequests % RequestMultiplier == 0)
                {
                    // Every record takes RequestMultiplier responses, so the parity of the running
                    // count tells which step of the record failed. An even count gets the
                    // index-write message and an odd count gets the read message.
                    this.ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage = Resources.MessageOscillosErrorReadOscillo;
                }

                // There is no early return, so a failed last response still completes the read.
                this._IsError = true;
            }

            ////Actuación: Compara el total de requerimientos con el cumplido
            if (this._TotalOscillosRequests == this._OscillosRequests)
            {
                ////Actuación: Inicializar coleccion de datos del nodo fault
                this._Oscillos = new ObservableCollection<OscilloBusinessGViewModel>();

                ////Actuación: Carga los nodos correspondientes al cargo de los campos
                ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode(new ObservableCollection<CommandResponse>((from x in responses.ResponseOscilloG where x.Name == General.RequestOscilloReport orderby x.Position select x).ToList()));

                ////Actuación: Expande el nodo e inicializa el gira/progressbar
                this._Nodes[0].IsExpanded = true;
                // The tree is filled only once the response count equals the total, which is 2 per
                // record. For example, with 5 records the total is 10, and the progress shows 3/5
                // after the 7th response because of integer division.
                this.IsSpin = false;

                //// Actuación: Carga el progreso de la barra
                this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                this.VisibilityOscillos = Visibility.Visible;
                // The shown count compares the child nodes actually built against the record count
                // the device reported, for example 4/5.
                this.TotalOscillosLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)this._Nodes[0]).ChildLoaded.ToString() + General.CharSeparatorCounter + this._EquipmentData.ProductionEquipmentVersion.Oscillos + General.CharEndCounter;

                ////Actuación: Verifica que existan errores y los muestra
                this.CheckError();
            }
        }

        /// <summary>
        /// Cargar oscillo
        /// </summary>
        /// <param name="responseName">El nombre de la respuesta, si es una cabecera, subcabecera, trama de una subcabecera, en definitiva no es el nombre de la petición sino de la respuesta</param>
        /// <param name="responses">Respuestas del motor</param>
        /// <param name="error">Verifica si se obtuvo un error en la respuesta</param>
        private void LoadPackageOscilloChannel(string responseName, CommandResponses responses, bool error)
        {
            ////Actuación: Cuenta la petición de caracteristicas recibida
            this._OscilloFeaturesRequets++;

            ////Actuación: Actualiza la barra de progreso.
            this.ProgressLoad = General.CharStartCounter + (this._OscilloFeaturesRequets <= AmountIndex ? 0 : this._OscilloFeaturesRequets - AmountIndex) + General.CharSeparatorCounter + this._SelectedOscillo.TotalChannels + General.CharEndCounter;

            ////Actuación: Verifica que exista un error
            if (error)
            {
                // Which error text is used depends on whether the response count has passed the
                // AmountIndex responses that come before the channel responses.
                if (this._OscilloFeaturesRequets <= AmountIndex)
                {
                    this.ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage += (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadChannel + General.CharStartCounter + (this._OscilloFeaturesRequets - AmountIndex) + General.CharEndCounter;

                    //// Actuación: Cuenta el error
                    this._SelectedOscillo.ErrorCountChannels++;
                }

                this._IsError = true;
            }

            ////Actuación: Inicio comparacion de requerimientos con lo cumplido para la segunda petición o cualquiera de las restantes
            if (this._OscilloFeaturesRequets - AmountIndex == this._SelectedOscillo.TotalChannels)
            {
                ////Actuación: Verifica que existan errores y la cuenta de los fallos este igual a la cuenta de requerimiento, la primera y segunda siempre fallan
                if (this._SelectedOscillo.ErrorCountChannels == (this._OscilloFeaturesRequets - AmountIndex))
                {
                    ////Actuación: Informar que hubo un error para la oscillo y no mostrar los oscillos
                    this._SelectedOscillo.IsError = true;

                    ////Actuación: Limpiar valores para el progressbar
                    this.ProgressLoad = string.Empty;
                    this.IsSpin = false;
                    // The counter is reset here and after a successful load, so the next oscillo
                    // starts counting from zero.
                    this._OscilloFeaturesRequets = 0;

                    //// Actuación: Verifica que existan errores y los muestra
                    this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                }
                else
                {
                    ////Actuación: Verifica si se envio correctamente al puerto de comunicación
                    bool isAdded = false;

                    ////Actuación: Cargar los canales de la oscillo
                    this._SelectedOscillo.LoadChannels(responses);

                    //// Actuación: Limpiar barra e iniciar la otra
                    this.ProgressLoad = string.Empty;
                    this.ProgressMessage = Resources.MessageOscillosReadDataRows;

                    //// Actuación: Reiniciar el contador
                    this._OscilloFeaturesRequets = 0;

                    lock (this._Requests)
                    {
                        //// Actuación: Guarda el número que representa la oscillo sobre la que se esta informando
                        this._Requests.Oscillo = this._SelectedOscillo.Position;

                        //// Actuación: Guarda el número total de registros de la oscillo que se esta informando
                        this._Requests.OscilloTotalDataRows = this._SelectedOscillo.TotalDataRows;
                        // The expected response total is the row count plus AmountIndex extra
                        // responses. For example, 50 rows give 52 responses, and the progress
                        // shows 0 until the third response arrives.
                        this._TotalOscilloDataRows = this._SelectedOscillo.TotalDataRows + AmountIndex;

                        ////Actuación: Envia una petición el puerto de comunicación con engine
                        this._Requests.Add(DefinitionGroup.OscilloG);

                        // The counters for the data rows start at 0 because the channel step reset
                        // its own counter above.
                        isAdded = this._Requests.IsAdded;

                        ////Actuación: Limpiar
                        this._Requests.OscilloTotalDataRows = null;
                        // Oscillo and OscilloTotalDataRows are cleared after Add, so later
                        // requests on the shared object do not carry this record's position or row
                        // count.
                        this._Requests.Oscillo = null;
                    }

                    ////Actuación: Si un paquete no esta soportado deshabilita para la clase
                    this.OperationNotSupported(isAdded, false, General.IdentifierPackageOscilloDataRows);

                    if (isAdded == true)
                    {
                        // The progress shows 0 of the real row count, leaving out the AmountIndex
                        // extra responses.
                        this.ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (this._TotalOscilloDataRows - AmountIndex) + General.CharEndCounter;
                        this.ProgressMessage = Resources.MessageOscillosReadDataRows;
                    }
                }
            }
        }

        /// <summary>
        /// Cargar data row de la oscillo
        /// </summary>
        /// <param name="responseName">El nombre de la respuesta, si es una cabecera, subcabecera, trama de una subcabecera, en definitiva no es el nombre de la petición sino de la respuesta</param>
        /// <param name="position">Posición actual en el paquete</param>
        /// <param name="responses">Respuestas del motor</param>
        /// <param name="error">Verifica si se obtuvo un error en la respuesta</param>
        private void LoadPackageOscilloDataRow(string responseName, int? position, CommandResponses responses, bool error)
        {
            ////Actuación: Cuenta la petición de registros recibida
            this._OscilloDataRowsRequets++;

            ////Actuación: Actualiza la barra de progreso.
            this.ProgressLoad = General.CharStartCounter + (this._OscilloDataRowsRequets <= AmountIndex ? 0 : this._OscilloDataRowsRequets - AmountIndex) + General.CharSeparatorCounter + this._SelectedOscillo.TotalDataRows + General.CharEndCounter;

            ////Actuación: Verifica que exista un error
            if (error)
            {
                if (this._OscilloDataRowsRequets <= AmountIndex)
                {
                    this.ErrorMessage += (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorWriteIndex;
                }
                else
                {
                    this.ErrorMessage += (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + (this._OscilloDataRowsRequets - AmountIndex) + General.CharEndCounter;

                    //// Actuación: Cuenta el error
                    this._SelectedOscillo.ErrorCountDataRows++;
                }

                this._IsError = true;
            }

            ////Actuación: Inicio comparacion de requerimientos con lo cumplido para la segunda petición o cualquiera de las restantes
            if (this._OscilloDataRowsRequets - AmountIndex == this._SelectedOscillo.TotalDataRows)
            {
                ////Actuación: Verifica que existan errores y la cuenta de los fallos este igual a la cuenta de requerimiento, la primera y segunda siempre fallan
                if (this._SelectedOscillo.ErrorCountDataRows == this._OscilloDataRowsRequets - AmountIndex)
                {
                    ////Actuación: Informar cuantos errores hubo localmente
                    this.ErrorMessage = Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + this._SelectedOscillo.ErrorCountDataRows + General.CharEndCounter;

                    ////Actuación: Informar que hubo un error para la oscillo y no mostrar los oscillos
                    this._SelectedOscillo.IsError = true;

                    ////Actuación: Limpiar valores para el progressbar
                    this.ProgressLoad = string.Empty;
                    this.IsSpin = false;
                    this._OscilloDataRowsRequets = 0;

                    //// Actuación: Verifica que existan errores y los muestra
                    this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                }
                else
                {
                    ////Actuación: No hubo ningún error, cargar registros válidos
                    this._SelectedOscillo.IsError = false;
                    // The rows are loaded only when at least one row was read without error. If
                    // every row failed, the oscillo is marked IsError above and is never charted.
                    this._SelectedOscillo.LoadDataRows(responses);

                    ////Actuación: Indicar que es nuevo y no ha sido previamente cargado
                    this._SelectedOscillo.FirstLoad = true;
                    // FirstLoad set to true with IsLoaded set to false tells the chart service
                    // that this is a freshly read oscillo.
                    this._SelectedOscillo.IsLoaded = false;

                    ////Actuación: Limpiar barra e iniciar la otra
                    this.ProgressLoad = string.Empty;
                    // The spinner being off also re-enables tree selection, because
                    // Node_SelectedItem ignores clicks while IsSpin is true.
                    this.IsSpin = false;
                    this._OscilloDataRowsRequets = 0;

                    //// Actuación: Verifica que existan errores y los muestra
                    this.CheckRibbonStatus(StatusSelector.EnableOscillosOptions);

                    ////Actuación: Cargar data grid.
                    this.RaisePropertyChanged("SelectedOscillo");

                    ////Actuación: Lanzar el servicio de gráficas de la oscillo
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= this.NotMvwmHelperServiceOscillo_InverseMark;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark += this.NotMvwmHelperServiceOscillo_InverseMark;
                    ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(this._SelectedOscillo);

                    ////Actuación: Cargar las gráficas
                    this.VisibilityOscillo = Visibility.Visible;
                }

                ////Actuación: Verifica que existan errores y los muestra
                this.CheckError();
            }
        }

        /// <summary>
        /// Borrar oscillos
        /// </summary>
        /// <param name="responseName">El nombre de la respuesta, si es una cabecera, subcabecera, trama de una subcabecera, en definitiva no es el nombre de la petición sino de la respuesta</param>
        /// <param name="responses">Respuestas del motor</param>
        /// <param name="error">Verifica si se obtuvo un error en la respuesta</param>
        private void LoadPackageDeleteOscillos(string responseName, CommandResponses responses, bool error)
        {
            ////Actuación: Llama a recargar nodos
            this.LoadNode();

            ////Actuación: Detiene el gira/progressbar
            this.IsSpin = false;

            ////Actuación: Verifica que exista un error
            if (error)
            {
                ////Actuación: Captura el error sucedido
                string messageError = (from x in responses.ResponseFaultsF where x.Name == General.RequestDeleteOscillos select x).FirstOrDefault().MessageError;
                this._IsError = true;
                this.ErrorMessage = Resources.MessageFaultsErrorDeleteFaults;

                ////Actuación: Verifica que existan errores y los muestra
                this.CheckError();

                //// Actuación: Habilita el Refress
                this.CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
            }
            else
            {
                ////Actuación: Oculta las pestañas de las oscillos
                this.VisibilityOscillo = Visibility.Collapsed;

                //// Actuación: Dispara el aviso de operación que termino correctamente
                App.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    // The dialog is shown through the dispatcher because engine responses may
                    // arrive off the UI thread. Invoke waits for the dialog to close, so
                    // RefreshOscillos below runs only after the user has dismissed it.
                    InfoWindowViewModel infoBox = new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosDeleteSuccessfully);
                    this._DialogService.ShowDialog<InfoWindow>(this._Parent, infoBox);
                    infoBox.Dispose();
                }));

                ////Actuación: Recargar
                this.RefreshOscillos();
            }
        }

        /// <summary>
        /// Cargar el número de oscillos
        /// </summary>
        /// <param name="responseName">El nombre de la respuesta, si es una cabecera, subcabecera, trama de una subcabecera, en definitiva no es el nombre de la petición sino de la respuesta</param>
        /// <param name="position">Posición actual en el paquete</param>
        /// <param name="responses">Respuestas del motor</param>
        /// <param name="error">Verifica si se obtuvo un error en la respuesta</param>
        private void LoadPackageNumberOscillos(string responseName, int? position, CommandResponses responses, bool error)
        {
            ////Actuación: Verifica si es un error
            if (error)
            {
                ////Actuación: Añade el mensaje de error
                this.ErrorMessage += (string.IsNullOrEmpty(this.ErrorMessage) ? string.Empty : General.SeparatorToolTipErrors) + Resources.MessageFaultsErrorReadFault;

                ////Actuación: Indicar que hubo un error.
                this._IsError = true;

                this.IsSpin = false;
                this.CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
                this.CheckError();

                return;
            }

            //// Actuación: Obtiene lo respuesta y se cambia el valor original del equipo para posteriores usos
            var responsesOscilloReports = from x in responses.ResponseNumberFaultsF where x.Name == General.RequestNumberDFR orderby x.Position select x;
            foreach (var item in responsesOscilloReports)
            {
                // Only entries flagged correct overwrite the stored record count. When several are
                // correct, the one with the highest position wins, since the entries are ordered
                // by position.
                if (item.DataNumberFaultF.IsCorrect == true)
                {
                    // The stored count is changed on the equipment data itself, so
                    // TotalOscillosLoaded and later reads use the count the device reported.
                    this._EquipmentData.ProductionEquipmentVersion.Oscillos = (int)item.DataNumberFaultF.TotalDFR;
                }
            }

            // NumberFaultReports is now non-null, so this Add requests the records themselves
            // rather than the count. The total is set to twice the record count, matching the two
            // responses counted per record in LoadPackageOscillos.
            bool isAdded = false;

            lock (this._Requests)
            {
                ////Actuación: Indica que no es una búsqueda para eliminar
                this._Requests.IsDelete = false;

                ////Actuación: Verifica si está inciando una búsqueda del total de registros el el controlador
                this._Requests.NumberFaultReports = this._EquipmentData.ProductionEquipmentVersion.Oscillos;

                ////Actuación: Guarda el número total de oscillos que va a informar
                this._Requests.Oscillos = this._EquipmentData.ProductionEquipmentVersion.Oscillos;

                ////Actuación: Guarda el número total de peticiones por las oscillos
                this._TotalOscillosRequests = (this._EquipmentData.ProductionEquipmentVersion.Oscillos * RequestMultiplier);

                ////Actuación: Envia una petición el puerto de comunicación con engine
                this._Requests.Add(DefinitionGroup.OscilloG);

                //// Actuación: Verifica si se envio correctamente al puerto de comunicación
                isAdded = this._Requests.IsAdded;
            }

            ////Actuación: Si un paquete no esta soportado deshabilita para la clase
            this.OperationNotSupported(isAdded, true, General.IdentifierPackageOscillos);

            ////Actuación: Verifica que existan errores y los muestra
            this.CheckError();
        }

        /// <summary>
        /// Si una operacion no esta soportado los campos se deshabilita
        /// </summary>
        /// <param name="supported">Si no esta soportada por el equipo</param>
        /// <param name="controlVisibility">Control de visibilidad de los graficos</param>
        /// <param name="package">package que no se envio</param>
        private void OperationNotSupported(bool supported, bool controlVisibility, string package)
        {
             ////Actuación: Si la operación no se envió correctamente al puerto de comunicación
            if (!supported)
            {
                ////Actuación: Limpiar valores para el progressbar
                this.IsSpin = false;

                 ////Actuación: Preparar mensaje
                string message = Resources.MessageOperationNotSupported;

                ////Actuación: Dispara el aviso de operación no soportada
                App.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
                {
                    // The message is captured before Invoke, and the dialog is shown on the UI
                    // thread, owned by the parent window.
                    InfoWindowViewModel infoBox = new InfoWindowViewModel(Resources.XamlOscilloTitle, message);
                    this._DialogService.ShowDialog<InfoWindow>(this._Parent, infoBox);
                    infoBox.Dispose();
                }));

                // The ribbon is adjusted only when controlVisibility is set. The channel and row
                // requests pass false and leave the ribbon as it was.
                if (controlVisibility)
                {
                    ////Actuación: Habilitar y deshabilitar opciones del ribbon
                    if (this.VisibilityOscillo == Visibility.Visible)
                    {
                        this.CheckRibbonStatus(StatusSelector.EnableEventsOptions);
                    }
                    else
                    {
                        this.CheckRibbonStatus(StatusSelector.DisableEventsOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para cargar los nodos
        /// </summary>
        private void LoadNode()
        {
            ////Actuación: Verificar si la colección ya existe y liberar la coleccion de nodos actual
            if (this._Nodes != null)
            {
                // The old nodes are cleared before the collection is replaced, so bindings still
                // holding the old collection see it emptied.
                this._Nodes.Clear();
            }

            ////Actuación: Se inicializa la colección de nodos
            this._Nodes = new ObservableCollection<INode>();

            ////Actuación: Se inicializa el nodo.
            var node = new EquipmentNodeViewModel(DefinitionGroup.OscilloG, this._EquipmentData);
            // Each new node gets its own handler. Only the newest node is kept in _Nodes.
            node.SelectedItem += this.Node_SelectedItem;
            this._Nodes.Add(node);

            ////Actuación: Notifica el cambio de los nodos
            this.RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Verifica que existan errores y los muestra
        /// </summary>
        private void CheckError()
        {
            if (this._IsError)
            {
                this.VisibilityError = Visibility.Visible;
                // The error panel is shown or hidden purely from _IsError. Callers reset _IsError
                // before calling this method when they want the panel hidden.
                return;
            }

            this.VisibilityError = Visibility.Collapsed;
        }

        #endregion

        #region Inicio Metodos de los Eventos

        /// <summary>
        /// Metodo para seleccionar y cargar la oscillo determinada
        /// </summary>
        /// <param name="sender">Estado devuelto del evento</param>
        /// <param name="e">Objeto de la oscillo</param>
        private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            ////Actuación: Verificar si es un nodo valido
            if (e.NodeTypeSelector == NodeSelector.Oscillo && e.Item != null && !this.IsSpin && !e.Invalid)
            {
                ////Actuación: Informar la barra de progreso
                this.ProgressMessage = Resources.MessageOscillosReadChannels;
                this.ProgressLoad = string.Empty;

                ////Actuación: Check si la oscillo está cargada en memoria y se seleccionó en el arbol de NODOS
                this._SelectedOscillo = (from x in this._Oscillos where x.Oscillo == ((CommandResponse)e.Item).DataOscilloReport.Fault select x).FirstOrDefault();

                ////Actuación: Verificar si es un item diferente distinto a null y si se cargo antes
                if (this._SelectedOscillo == null)
                {
                    ////Actuación: Verifica que exista un error y los muestra
                    this._IsError = false;
                    // _IsError is reset before the new load so that a previous record's error
                    // panel is hidden.
                    this.CheckError();

                    ////Actuación: informar si se envio correctamente al puerto de comunicación.
                    bool isAdded = false;

                    ////Actuación: Oculta las pestañas de las oscillos
                    this.VisibilityOscillo = Visibility.Collapsed;

                    ////Actuación: Preparar los campos
                    this.IsSpin = true;

                    ////Actuación: Crear nueva oscillo
                    this._SelectedOscillo = new OscilloBusinessGViewModel(this._EquipmentData, (CommandResponse)e.Item);

                    ////Actuación: Llevar la oscillo al collection que contendra todas las oscillos
                    this._Oscillos.Add(this._SelectedOscillo);

                    //// Actuación: Deshabilita las opciones del ribbon
                    this.CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);

                    lock (this._Requests)
                    {
                        ////Actuación: Indicar la posición de la oscillo que se carga
                        this._Requests.Oscillo = ((CommandResponse)e.Item).Position;

                        ////Actuación: Guarda el número total de caracteristicas que va a informar
                        this._Requests.OscilloTotalFeatures = this._SelectedOscillo.TotalChannels;
                        // The expected response total is the channel count plus AmountIndex. For
                        // example, 8 channels give 10 responses.
                        this._TotalOscilloFeatures = this._SelectedOscillo.TotalChannels + AmountIndex;

                        ////Actuación: Informar que va hacer una petición a CO para agregarlo a la fila
                        this._Requests.Add(DefinitionGroup.OscilloG);

                        isAdded = this._Requests.IsAdded;

                        ////Actuación: Limpiar
                        this._Requests.OscilloTotalFeatures = null;
                        // The position and feature count are cleared after Add, so they apply to
                        // this request only.
                        this._Requests.Oscillo = null;
                    }

                    ////Actuación: Si un paquete no esta soportado deshabilita para la clase
                    this.OperationNotSupported(isAdded, false, General.IdentifierPackageOscilloFeatures);

                    ////Actuación: informar si se envio correctamente al puerto de comunicación.
                    if (isAdded == true)
                    {
                        ////Actuación: Informar la barra de progreso
                        this.ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (this._TotalOscilloFeatures - AmountIndex) + General.CharEndCounter;
                        this.ProgressMessage = Resources.MessageOscillosReadChannels;
                    }
                }
                else
                {
                    ////Actuación: Verificar si no hubo un error antes y ya se cargaron los registros
                    if (!this._SelectedOscillo.IsError)
                    {
                        ////Actuación: Verifica que exista un error y los muestra
                        this._IsError = false;
                        this.CheckError();

                        ////Actuación: Indicar que ya cargaron los datos a mostrar
                        this._SelectedOscillo.FirstLoad = false;
                        // FirstLoad set to false marks a cached oscillo being shown again rather
                        // than one just read.
                        this._SelectedOscillo.IsLoaded = false;

                        ////Actuación: Cargar data grid.
                        this.RaisePropertyChanged("SelectedOscillo");

                        ////Actuación: Lanzar el servicio de gráficas de la oscillo
                        ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
                        ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(this._SelectedOscillo);

                        ////Actuación: Cargar los oscillos
                        this.VisibilityOscillo = Visibility.Visible;
                        this.CheckRibbonStatus(StatusSelector.EnableOscillosOptions);
                    }
                    else
                    {
                        ////Actuación: Cargar data grid
                        this.RaisePropertyChanged("SelectedOScillo");

                        ////Actuación: No se carga por tener errores
                        this.VisibilityOscillo = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para cargar las respuestas del engine y selecionar el metodo correspondiente a la petición y respuesta para realizar la acción.
        /// </summary>
        /// <param name="e">Objeto con las respuestas</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            ////Actuación: Obtener las respuesta para salvar entrada de eventos
            SIComEngineProgressChangedEventArgs progressEvents = (SIComEngineProgressChangedEventArgs)e;
            // Both groups are routed to the same loader. Any other group is ignored.
            switch (progressEvents.Group)
            {
                ////Actuación: Verifica si es el grupo correspondiente
                case DefinitionGroup.OscilloG:
                    ////Actuación: Cargar las respuestas
                    this.LoadOscillos(progressEvents.ResponsePackageName, progressEvents.ResponseName, progressEvents.Position, progressEvents.Responses, progressEvents.Error);
                    break;

                ////Actuación: Verifica si es el grupo correspondiente
                case DefinitionGroup.NumberFaultReportF:
                    ////Actuación: Cargar las respuestas
                    this.LoadOscillos(progressEvents.ResponsePackageName, progressEvents.ResponseName, progressEvents.Position, progressEvents.Responses, progressEvents.Error);
                    break;
            }
        }

        /// <summary>
        /// Atiende el cambio de valor del indicador de inverse mark
        /// </summary>
        /// <param name="sender">Objeto que emite el mensaje</param>
        /// <param name="e">Argumentos del evento</param>
        private void NotMvwmHelperServiceOscillo_InverseMark(object sender, EventArgs e)
        {
            ////Actuación: Indicar que ya cargaron los datos a mostrar
            this._SelectedOscillo.FirstLoad = false;
            // When the inverse mark changes, the selected oscillo is redrawn as already loaded, so
            // the chart is rebuilt without reading the device again.
            this._SelectedOscillo.IsLoaded = false;

            ////Actuación: Cargar data grid.
            this.RaisePropertyChanged("SelectedOscillo");

            ////Actuación: Cargar los oscillos
            ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
            ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(this._SelectedOscillo);
        }

        #endregion Fin Metodos de los Eventos
    }
}
