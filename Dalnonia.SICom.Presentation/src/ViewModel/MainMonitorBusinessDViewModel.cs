using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// MainMonitorBusinessDViewModel.Vista del modelo para la gestión de equipos Business D y E.
    /// </summary>
    public class MainMonitorBusinessDViewModel : WorkspaceViewModel
    {
        #region Private Properties

        /// <summary>
        /// Estado de la cinta de opciones.
        /// </summary>
        private RibbonStatus _RibbonStatus ;

        /// <summary>
        /// Nombre del área/workspace.
        /// </summary>
        private string _NameArea;

        /// <summary>
        /// Contiene los datos generales del equipo
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Motor de operación de com.
        /// </summary>
        private SIComEngine _SiComEngine;

        // Solicitudes de comandos

        /// <summary>
        /// Solicitudes de ejecución de comandos con el motor
        /// </summary>
        private CommandRequests _Requests;

        // Alias de las órdenes

        /// <summary>
        /// Identificador de alias - Identify
        /// </summary>
        private const string _IdentifyAlias = "Identificacion - Alias";

        /// <summary>
        /// Equipos
        /// </summary>
        private string _Equipment;

        /// <summary>
        /// Versión
        /// </summary>
        private string _Version;

        /// <summary>
        /// Número de serie
        /// </summary>
        private string _SerialNumber;

        /// <summary>
        /// Identificacion
        /// </summary>
        private string _Identifier;

        /// <summary>
        /// Medida
        /// </summary>
        private ObservableCollection<CommandResponse> _Measures;

        /// <summary>
        /// Estados
        /// </summary>
        private ObservableCollection<CommandResponse> _States;

        /// <summary>
        /// Contadores
        /// </summary>
        private ObservableCollection<CommandResponse> _Counters;

        // Priemros caracteres del MODEL

        /// <summary>
        /// Caracterísitcas básicas del equipo
        /// </summary>
        private ObservableCollection<FeatureValueModel> _FeatureValues;

        /// <summary>
        /// Fecha del equipo
        /// </summary>
        private string _EquipmentDate;

        /// <summary>
        /// Hora del equipo
        /// </summary>
        private string _EquipmentTime;

        /// <summary>
        /// Imagen del estado de comunicación
        /// </summary>
        private string _ImageStatus = "/SICom;component/Images/16x16/Run.png";

        /// <summary>
        /// tooltip del estado de comunicación
        /// </summary>
        private string _ToolTipImageStatus = Properties.Resources.MessageInfoMonitoring; 

        /// <summary>
        /// Visibilidad los contadores.
        /// </summary>
        private Visibility _CountersVisibility = Visibility.Collapsed;
    
        #endregion

        #region Events

        /// <summary>
        /// Evento de selección de pestaña
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Evento de modificación de cinta de opciones
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        /// <summary>
        /// Evento de carga de la información general usando alias.
        /// </summary>
        public event EventHandler LoadGeneralInfoAliasEvent;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="equipmentData">Datos de equipo</param>
        /// <param name="engine">Motor de operación de com.</param>
        /// <param name="requests">Solicitudes de ejecución de comandos con el motor/</param>
        public MainMonitorBusinessDViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests)
            : base()
        {
            // Validar parámetros de entrada

            if (equipmentData == null)
            {
                // All three arguments are required because InitData and the engine handlers use
                // them straight away.
                throw new ArgumentNullException("equipmentData");
            }

            // The engine is only stored after InitData, but it is still checked first so no
            // requests are queued for a view that cannot receive their results.
            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }

            // _Requests is both the queue and the lock object in InitData, so it cannot be null.
            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

            // Inicializar datos
            NameArea = Resources.WorkspaceNameMonitor;
            // _EquipmentData and _Requests must be assigned before InitData, which reads both and
            // locks on _Requests.
            _EquipmentData = equipmentData;
            _Requests = requests;

           // Inicializar datos
            InitData();

            // Configurar evento de avance
            _SiComEngine = engine;
            // Handlers are attached after InitData has queued the requests, so this view only
            // receives responses once the engine raises progress after construction.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
            _SiComEngine.EngineError += SiComEngine_EngineError;
           
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Estado de la cinta de opciones.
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
                // Setting this only notifies the binding; ChangedRibbonStatus is not raised from
                // here.
                RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Obtiene la opción de pestaña seleccionada.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get 
            {
                // Indica haber seleccionado la pestaña y actualizar la información en la cinta de opciones
                if (SelectedWorkspace != null)
                {
                    // Reading SelectedTab raises SelectedWorkspace with the current ribbon status,
                    // so every binding read re-announces this tab and its ribbon actions.
                    SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }
                return this;
            }
           
            set
            {
                // The value is ignored; the setter only raises change notification so the binding
                // reads the getter again and fires SelectedWorkspace.
                RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Obtiene o establece el nombre del área / Workspace.
        /// </summary>
        public string NameArea
        {
            // Construir texto para primero y último char espacio
            get
            {
                return _NameArea;
            }

            set
            {
                // The stored name is always wrapped in the title start and end resources, so
                // reading NameArea back and assigning it again wraps it twice.
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Imagen asociada al workspace
        /// </summary>
        public string WorkspaceImage
        {
            get
            {
                // Fixed pack URI of the tab icon in the SICom assembly.
                return "/SICom;component/Images/16x16/Equipment.png";
            }
        }

        /// <summary>
        /// Obtiene el tooltip utilizado en la imagen.
        /// </summary>
        public string ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipEquipment;
            }
        }

        /// <summary>
        /// Imagen en el estado de comunicación
        /// </summary>
        public string ImageStatus
        {
            set
            {
                // Pack URI of the communication status icon; it starts as the running image and
                // the error handler replaces it.
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }

            get
            {
                return _ImageStatus;
            }
        }

        /// <summary>
        /// tooltip en el estado de comunicación
        /// </summary>
        public string ToolTipImageStatus
        {
            set
            {
                _ToolTipImageStatus = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }

            get
            {
                return _ToolTipImageStatus;
            }
        }

 
        public string Equipment
        {
            set
            {
                // Set from general info and then, if an alias response arrives, replaced by the
                // alias name.
                _Equipment = value;
                RaisePropertyChanged("Equipment");
            }

            get
            {
                return _Equipment;
            }
        }
        /// <summary>
        /// Número de serie
        /// </summary>
        public string SerialNumber
        {
            set
            {
                _SerialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }

            get
            {
                return _SerialNumber;
            }
        }

        /// <summary>
        /// Versión
        /// </summary>
        public string Version
        {
            set
            {
                _Version = value;
                RaisePropertyChanged("Version");
            }

            get
            {
                return _Version;
            }
        }

        /// <summary>
        /// Identificación/Identifier
        /// </summary>
        public string Identifier
        {
            set
            {
                _Identifier = value;
                RaisePropertyChanged("Identifier");
            }

            get
            {
                return _Identifier;
            }
        }

        /// <summary>
        /// Medidas del canal
        /// </summary>
        public ObservableCollection<CommandResponse> Measures
        {
            set
            {
                // Set to null by the error handler, so bindings must accept a null collection.
                _Measures = value;
                RaisePropertyChanged("Measures");
            }

            get
            {
                return _Measures;
            }
        }

        /// <summary>
        /// Estados del equipo
        /// </summary>
        public ObservableCollection<CommandResponse> States
        {
            set
            {
                // Set to null by the error handler, so bindings must accept a null collection.
                _States = value;
                RaisePropertyChanged("States");
            }

            get
            {
                return _States;
            }
        }

        /// <summary>
        /// Caracterísitcas básicas del equipo
        /// </summary>
        public ObservableCollection<FeatureValueModel> FeatureValues
        {
            set
            {
                // Filled once in InitData from the model code; nothing else in this class changes
                // it.
                _FeatureValues = value;
                RaisePropertyChanged("FeatureValues");
            }

            get
            {
                return _FeatureValues;
            }
        }

        /// <summary>
        /// Contaores del equipo
        /// </summary>
        public ObservableCollection<CommandResponse> Counters
        {
            set
            {
                // Rebuilt as a new collection on each counters response, without the "W:" entries.
                _Counters = value;
                RaisePropertyChanged("Counters");
            }

            get
            {
                return _Counters;
            }
        }

        /// <summary>
        /// Fecha del equipo
        /// </summary>
        public string EquipmentDate
        {
            set
            {
                // Date and time come as preformatted strings from the same response and are always
                // set together.
                _EquipmentDate = value;
                RaisePropertyChanged("EquipmentDate");
            }
            get
            {
                return _EquipmentDate;
            }
        }

        /// <summary>
        /// Hora del equipo
        /// </summary>
        public string EquipmentTime
        {
            set
            {
                _EquipmentTime = value;
                RaisePropertyChanged("EquipmentTime");
            }

            get
            {
                return _EquipmentTime;
            }
        }

        /// <summary>
        /// Visibilidad de los contadores.
        /// </summary>
        public Visibility CountersVisibility
        {
            set
            {
                // Starts collapsed; nothing in this class changes it.
                _CountersVisibility = value;
                RaisePropertyChanged("CountersVisibility");
            }

            get
            {
                return _CountersVisibility;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Inicializar datos
        /// </summary>
        /// <returns>Sí puede realizar la operación</returns>
        private bool InitData()
        {
            // result stays false unless GeneralInfo is queued; every later request is queued only
            // while the previous required one was added, and feature decoding runs only when
            // result is true.
            bool result = false;

            // Inicializar datos de la cinta de opciones
            _RibbonStatus = new RibbonStatus() ;

            // Inicializar los parámetros
            CheckRibbonStatus(StatusSelector.EnabledCom);

            // Bloquear
            lock (_Requests)
            {
                // Añadir
                _Requests.Add(DefinitionGroup.GeneralInfo);

                // Verificar si se agrego
                if (result = _Requests.IsAdded)
                {
                    // Sólo es necesario obtener el alias cuando hay cadena de caracteres, en caso contrario no es necesario
                    // obtenerlo porque es el mismo
                    // Verificar
                    if (_EquipmentData.GetModbusMapCommand(_IdentifyAlias) != null)
                    {
                        // Obtener información general usando alias
                        _Requests.Add(DefinitionGroup.GeneralInfoAlias);

                        // Verificar si se agrego
                        result = _Requests.IsAdded;
                    }

                    // Verificar si se agrego
                    if (result)
                    {
                        //Añadir lectura de serie del equipo
                        _Requests.Add(DefinitionGroup.Serial);

                        // Verificar si se agrego
                        if (result = _Requests.IsAdded)
                        {
                            // Sólo es necesario obtener la identificación cuando maneja settings, en caso contrario no es necesario
                            // obtenerlo porque es el mismo
                            // Verificar
                            if (_EquipmentData.IdentifierSettingItem != null)
                            {
                                // Identificación
                                _Requests.Add(DefinitionGroup.Identifier);

                                // Verificar si se agrego
                                result = _Requests.IsAdded;
                            }

                            // Verificar si se agrego
                            if (result)
                            {
                                // Añadir medidas
                                _Requests.Add(DefinitionGroup.MeasureB);

                                // Verificar si se agrego
                                if (result = _Requests.IsAdded)
                                {
                                    // Estados
                                    _Requests.Add(DefinitionGroup.StateB);

                                    // Verificar si se agrego
                                    if (result = _Requests.IsAdded)
                                    {
                                        // Añadir lectura de contadores.
                                        _Requests.IsRead = true;
                                        // Counters and device time are queued only with IsRead
                                        // raised; it is lowered right after each Add so later
                                        // requests on the shared list are not marked as reads.
                                        _Requests.Add(DefinitionGroup.CounterF);
                                        _Requests.IsRead = false;


                                        // Añadir lectura de hora del equipo.
                                        _Requests.IsRead = true;
                                        // Device time is queued whatever the Counters add
                                        // returned, because IsAdded is not checked for these two
                                        // reads and result keeps the value set by the States add.
                                        _Requests.Add (DefinitionGroup.DateTime);
                                        _Requests.IsRead = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Verificar si puede continuar
            if (result)
            {
                // Inicializar datos básicos del equipo
                _FeatureValues = new ObservableCollection<FeatureValueModel>();

                // Contador de posición inicial de la cadena de caracteres del modelo
                int positionStart = 0;

                // Recorrer datos y obtener características del equipo
                foreach (Domain.Equipment.Entities.Feature feature in _EquipmentData.Features)
                {
                    // Verificar si existe registros
                    if (feature.FeatureValues.Count > 0)
                    {
                        // Obtener longitud de la cadena a convertir según el valor del feature
                        int lenght = feature.FeatureValues[0].Value.ToString().Length;

                        // Obtener extracto
                        string featureChar = _EquipmentData.Model.Substring(positionStart, lenght);

                        // Inreementar el contador de posiciones
                        positionStart = positionStart + lenght;

                        // Buscar característica seleccionada
                     Domain.Equipment.Entities.FeatureValue featureValue = feature.FeatureValues.Where(x => x.Value == featureChar).FirstOrDefault();

                     // Verificar si existe dato
                     if (featureValue != null)
                     {
                         // Añadir dato a la lista
                         _FeatureValues.Add(new FeatureValueModel(
                                                                   feature.NameTranlated,
                                                                   featureChar,
                                                                   featureValue.DescriptionTranlated 
                                                                  )
                                            );
                     }
                    }
                }

                // Informar cambios
                RaisePropertyChanged("FeatureValues");
            }

            // Verificar
            return result;
        }

        /// <summary>
        /// Verificar estado de la cinta de opciones.
        /// </summary>
        /// <param name="statusSelector">Selector del estado</param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            // Verificar
            if (statusSelector == StatusSelector.EnabledCom)
            {
                // Actualizar parámteros
                _RibbonStatus.CanStartCom = false;
                // With communication enabled, stopping and setting the date and time are always
                // allowed; the other actions follow what the equipment data says it supports.
                _RibbonStatus.CanStopCom = true;
                // These flags reflect what the equipment definition supports; states, settings and
                // the rest are greyed out when the data says they are not present.
                _RibbonStatus.CanViewStates = _EquipmentData.HasStates;
                _RibbonStatus.CanViewSettings = _EquipmentData.HasSettings;
                _RibbonStatus.CanViewConfiguration = _EquipmentData.HasConfigurations;
                _RibbonStatus.CanViewHMISetup = _EquipmentData.HasHMISetups;
                _RibbonStatus.CanViewEvents = _EquipmentData.HasEvents;
                _RibbonStatus.CanViewFaults = _EquipmentData.HasFaultReports;
                _RibbonStatus.CanViewDemands = _EquipmentData.HasDemands;
                _RibbonStatus.CanViewOscillos = _EquipmentData.HasOscillos;
                _RibbonStatus.CanSetDateTime = true;
                _RibbonStatus.CanSetCounters = _EquipmentData.HasCounters;
                _RibbonStatus.CanExecuteManeuver = _EquipmentData.HasManeuvers;
                _RibbonStatus.CanChangeModel = _EquipmentData.HasChangeName;
                _RibbonStatus.CanChangeAccess = _EquipmentData.HasChangeAccess;
                _RibbonStatus.CanViewCurveHelp = _EquipmentData.HasCurveHelp;
            }

            // Informar evento
            if (ChangedRibbonStatus != null)
            {
                // The event is raised from InitData inside the constructor, before any outside
                // code could have subscribed, so the first status reaches listeners only through
                // SelectedTab.
                ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Cargar información general.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadGeneralInfo(CommandResponses responses)
        {
            // Verificar si posee datos
            if (responses.ResponseGeneralInfo.Count > 0)
            {
                // FirstOrDefault is safe here because Count > 0 was checked; only the first
                // general info response is used.
                Equipment = responses.ResponseGeneralInfo.FirstOrDefault().DataGeneralInfo.EquipmentName;
                Version = responses.ResponseGeneralInfo.FirstOrDefault().DataGeneralInfo.EquipmentVersion;
            }
        }

        /// <summary>
        /// Cargar información general usando Alias.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadGeneralInfoAlias(CommandResponses responses)
        {
            // Verificar si posee datos
            if (responses.ResponseGeneralInfoAlias.Count > 0)
            {
                // When the alias response arrives it overwrites the Equipment name set from
                // general info, and the alias values are stored back into the shared equipment
                // data.
                Equipment = responses.ResponseGeneralInfoAlias.FirstOrDefault().DataGeneralInfo.EquipmentName;
                // A name shorter than four characters is kept whole; the
                // short alias keeps the first four, e.g. "ABCD-12" gives "ABCD".
                _EquipmentData.EquipmentNameAlias = Equipment.Substring(0, Math.Min(4, Equipment.Length));
                _EquipmentData.EquipmentFullNameAlias = Equipment;

                // Evento
                if (LoadGeneralInfoAliasEvent != null)
                {
                    // Listeners are told only when an alias response holds data; an empty alias
                    // response raises nothing.
                    LoadGeneralInfoAliasEvent(this, new EventArgs());
                }                
            }
        }

        /// <summary>
        ///  Cargar serial de equipo.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadSerial(CommandResponses responses)
        {
            // Verificar si posee datos
            if (responses.ResponseSerial.Count > 0)
            {
                // The serial is also copied into the shared equipment data so other views use the
                // same value.
                SerialNumber = responses.ResponseSerial.FirstOrDefault().DataSerial.SerialText;
                _EquipmentData.Serial = SerialNumber;
            }
        }

        /// <summary>
        /// Cargar identificación de equipo.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadIdentifier(CommandResponses responses)
        {
            // Verificar si posee datos
            if (responses.ResponseIdentifier.Count > 0)
            {
                // The identifier is also copied into the shared equipment data; an empty response
                // leaves both values unchanged.
                Identifier = responses.ResponseIdentifier.FirstOrDefault().DataIdentifier.Identifier;
                _EquipmentData.Identifier = Identifier;
            }
        }
        
        /// <summary>
        /// Cargar medidas.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadMeasures(CommandResponses responses)
        {
            // The engine collection is bound directly, not copied, so later changes the engine
            // makes to it show up in the view.
            Measures = responses.ResponseMeasuresB;
        }

        /// <summary>
        /// Cargar estados.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadStates(CommandResponses responses)
        {
            States = responses.ResponseStatesB;
        }


        /// <summary>
        /// Cargar contadores, omitiendo los de demandas (W:XXXXXXXXXX)
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadCounters(CommandResponses responses)
        {
            // A null counters collection leaves the previous Counters unchanged.
            if (responses.ResponseCountersF != null)  
            {
                // Names starting with "W:" are dropped, as the summary says these are demand
                // counters. Substring(0, 2) throws on any name shorter than two characters.
                Counters = new ObservableCollection<CommandResponse>(responses.ResponseCountersF.Where(x => x.Name.Substring(0, 2)  != "W:").ToList()); 
            }
        }

        /// <summary>
        /// Cargar hora de equipo.
        /// </summary>
        /// <param name="responses">Respuestas</param>
        private void LoadDateTime(CommandResponses responses)
        {
            if (responses.ResponseDateTime != null)
            {
                // Only the response from the read date/time package is used; if none matches, date
                // and time keep their previous values.
                CommandResponse response = responses.ResponseDateTime.Where(
                                                                             x => x.PackageName == General.IdentifierPackageReadDateTime
                                                                             ).FirstOrDefault();
                if (response != null)
                {
                    EquipmentDate = response.DataDateTime.EquipmentDate;
                    EquipmentTime = response.DataDateTime.EquipmentTime;
                }

            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Evento de motor de operación de com
        /// </summary>
        /// <param name="e">Parámetros del evento</param>
        void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // Obtener argumento
            SIComEngineProgressChangedEventArgs eventArgs = (SIComEngineProgressChangedEventArgs)e;

            // Evaluar la solicitud
            switch (eventArgs.Group)
            {
                // Each response group goes to its own loader; groups not listed are ignored.
                case DefinitionGroup.GeneralInfo:

                    // Cargar información general
                    LoadGeneralInfo(eventArgs.Responses);
                    break;

                case DefinitionGroup.GeneralInfoAlias:

                    // Cargar información general
                    LoadGeneralInfoAlias(eventArgs.Responses);
                    break;

                case DefinitionGroup.Serial:

                    // Cargar serie
                    LoadSerial(eventArgs.Responses);
                    break;

                case DefinitionGroup.Identifier:

                    // Cargar identificación
                    LoadIdentifier(eventArgs.Responses);
                    break;

                case DefinitionGroup.MeasureB:

                    // Cargar medidas
                    LoadMeasures(eventArgs.Responses);
                    break;

                case DefinitionGroup.StateB:

                    // Cargar estados
                    LoadStates(eventArgs.Responses);
                    break;

                case DefinitionGroup.CounterF:

                    // Cargar contadores
                    LoadCounters(eventArgs.Responses);
                    break;

                case DefinitionGroup.DateTime:

                    // Cargar hora
                    LoadDateTime(eventArgs.Responses);
                    break;

            }
        }

        /// <summary>
        /// Evento externo a la lectura de la trama
        /// </summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">Evento</param>
        void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            // Actualizar información
            ImageStatus = "/SICom;component/Images/16x16/Error.png";
            // On an engine error the status icon changes to the error image and the tooltip shows
            // the engine message; nothing in this class resets them to the running state.
            ToolTipImageStatus = e.Message;

            // Depurar datos
            Measures = null;
            // Measures and States are cleared so stale values are not shown after an error;
            // serial, identifier, counters and time are kept.
            States = null;
        }

        #endregion
    }
}
