using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using ProgressChangedEventHandler = Dalnonia.SICom.App.Engine.ProgressChangedEventHandler;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Modelo de la vista WindowCounters
    /// </summary>
    public class CountersWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Datos del equipo
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Motor SIcom
        /// </summary>
        private SIComEngine _SiComEngine;
        /// <summary>
        /// Comamdos de ececución 
        /// </summary>
        private CommandRequests _Requests;
        /// <summary>
        /// ¿Indica si esta girando el control de prograso?
        /// </summary>
        private bool _IsSpin;
        /// <summary>
        /// Visualización del control OK
        /// </summary>
        private Visibility _VisibilityOk = Visibility.Collapsed;
        /// <summary>
        /// Visualización del control Cancelar y "hacer click"
        /// </summary>
        private Visibility _VisibilityCancel = Visibility.Collapsed;
        /// <summary>
        /// Visualización del control Salir y "hacer click"
        /// </summary>
        private Visibility _VisibilityExit = Visibility.Collapsed;
        /// <summary>
        /// Visualización del control de las opciones de Contadores
        /// </summary>
        private Visibility _VisibilityOptions = Visibility.Collapsed;
        /// <summary>
        /// Visualización del control de Contadores
        /// </summary>
        private Visibility _VisibiliytCounters = Visibility.Collapsed;
        /// <summary>
        /// Visualización del control de progreso
        /// </summary>
        private Visibility _VisibiliytProgress = Visibility.Collapsed;
        /// <summary>
        /// Visualización del control de error
        /// </summary>
        private Visibility _VisibilityError;
        /// <summary>
        /// Visualización del control de resultados
        /// </summary>
        private Visibility _VisibilityResult = Visibility.Collapsed;
        /// <summary>
        /// Mensaje del control de Progreso, mensaje de error o resultados.
        /// </summary>
        private string _Message;
        /// <summary>
        /// ¿Es la primera carga de datos?
        /// </summary>
        private bool _FirtsLoad = true;
        /// <summary>
        /// Colodección con los datos de los contadores
        /// </summary>
        private ObservableCollection<CounterViewModel> _Counters;
        /// <summary>
        /// ¿Indica si esta habilitado el control Ok de la ventana?
        /// </summary>
        private bool _IsOkEnabled = true;
        /// <summary>
        /// Total del número de solicutides de escritura de los contadores
        /// </summary>
        private int _TotalWriteRequests;
        /// <summary>
        /// Número de solicitudes de escritura de los contadores
        /// </summary>
        private int _WriteRequests;
        /// <summary>
        /// Última respuesta de escritura con error de los contadores
        /// </summary>
        private CommandResponse _FailedWrite;
        /// <summary>
        /// Grupo de solicitudes.
        /// </summary>
        private DefinitionGroup _Group;
        /// <summary>
        /// Comando de escritura de los contadores 
        /// </summary>
        private RelayCommand _SetCountersCommand;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="CountersWindowViewModel"/>.
        /// </summary>
        /// <param name="equipmentData">Datos del equipo.</param>
        /// <param name="engine">Motor Sicom.</param>
        /// <param name="requests">Comandos.</param>
        /// <param name="group">Grupo de consultas.</param>
        public CountersWindowViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, DefinitionGroup group)
        {
            // The group argument is not checked, so a null or unlisted group leaves the counter
            // list empty and only spinning progress is shown.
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

            this._EquipmentData = equipmentData;
            this._Requests = requests;
            this._SiComEngine = engine;
            this._Group = group;
            // These handlers stay attached to the engine until Free is called, so each window
            // instance must call Free when it closes or the engine keeps it alive and keeps
            // updating it.
            this._SiComEngine.ProgressChanged += new ProgressChangedEventHandler(this.SiComEngine_ProgressChanged);
            this._SiComEngine.EngineError += new SIComEngineErrorEventHandler(this.SiComEngine_EngineError);
            this.InitData();
            // Set after InitData and after subscribing, so the refreshed responses that follow
            // reach this window's handlers.
            this._SiComEngine.ForceRefresh = true;
        }

        /// <summary>
        /// Obtiene la solicitud de definir un comando.
        /// </summary>
        public RelayCommand SetCountersCommand
        {
            get
            {
                // Created once and cached so the view always binds to the same command instance.
                this._SetCountersCommand = this._SetCountersCommand ?? new RelayCommand(x => this.SetCounter());
                return this._SetCountersCommand;
            }
        }

        /// <summary>
        /// Obtiene o establece el mensaje.
        /// </summary>
        public string Message
        {
            set
            {
                this._Message = value;
                this.RaisePropertyChanged("Message");
            }
            get
            {
                return this._Message;
            }
        }

        /// <summary>
        /// Obtiene un valor que indica si girar el control de progreso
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
        /// Obtiene o establece la colección de contadores de la vista.
        /// </summary>
        public ObservableCollection<CounterViewModel> Counters
        {
            // Returns a new collection sorted by Postion on every read, so the view must rebind
            // through the Counters notification rather than observe edits to the returned
            // collection; null until the first progress event builds the list.
            get
            {
                if (this._Counters != null)
                {
                    return new ObservableCollection<CounterViewModel>(this._Counters.OrderBy(x => x.Postion));
                }

                return null;
            }

            // The value is ignored; setting only raises the change so the view reads a freshly
            // sorted copy.
            set
            {
                this.RaisePropertyChanged("Counters");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del control de error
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
        /// Obtiene o establece la visibilidad del control de OK de la ventana.
        /// </summary>
        public Visibility VisibilityOk
        {
            get
            {
                return this._VisibilityOk;
            }

            set
            {
                this._VisibilityOk = value;
                this.RaisePropertyChanged("VisibilityOk");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del control Cancelar de la ventana.
        /// </summary>
        public Visibility VisibilityCancel
        {
            get
            {
                return this._VisibilityCancel;
            }

            set
            {
                this._VisibilityCancel = value;
                this.RaisePropertyChanged("VisibilityCancel");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del control Salir de la ventana.
        /// </summary>
        public Visibility VisibilityExit
        {
            get
            {
                return this._VisibilityExit;
            }

            set
            {
                this._VisibilityExit = value;
                this.RaisePropertyChanged("VisibilityExit");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del contenedor de las opciones de Contadores.
        /// </summary>
        public Visibility VisibilityOptions
        {
            get
            {
                return this._VisibilityOptions;
            }

            set
            {
                this._VisibilityOptions = value;
                this.RaisePropertyChanged("VisibilityOptions");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del contenedor de progreso.
        /// </summary>
        public Visibility VisibiliytProgress
        {
            get
            {
                return this._VisibiliytProgress;
            }

            set
            {
                this._VisibiliytProgress = value;
                this.RaisePropertyChanged("VisibiliytProgress");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del contenedor de resultados.
        /// </summary>
        public Visibility VisibilityResult
        {
            get
            {
                return this._VisibilityResult;
            }

            set
            {
                this._VisibilityResult = value;
                this.RaisePropertyChanged("VisibilityResult");
            }
        }

        /// <summary>
        /// Obtiene o establece la visibilidad del contenedor de Contadores
        /// </summary>
        public Visibility VisibilityCounters
        {
            get
            {
                return this._VisibiliytCounters;
            }

            set
            {
                this._VisibiliytCounters = value;
                this.RaisePropertyChanged("VisibilityCounters");
            }
        }

        /// <summary>
        /// Obtiene o establece el valor qu indica si el botón OK de la vista esta habilitado.
        /// </summary>
        public bool IsOkEnabled
        {
            get
            {
                return this._IsOkEnabled;
            }

            set
            {
                this._IsOkEnabled = value;
                this.RaisePropertyChanged("IsOkEnabled");
            }
        }

        /// <summary>
        /// Escribe los contadores en la unidad de protección.
        /// </summary>
        private void SetCounter()
        {
            // Both counters and the failed write are reset before queuing, so the completion
            // check in LoadCounters compares only against this batch of writes.
            this._WriteRequests = 0;
            this._TotalWriteRequests = 0;
            this._FailedWrite = null;
            this.VisibilityCancel = Visibility.Collapsed;
            this.VisibilityOk = Visibility.Collapsed;
            this.VisibilityOptions = Visibility.Collapsed;
            this.VisibilityCounters = Visibility.Collapsed;
            this.VisibiliytProgress = Visibility.Visible;
            this.Message = Resources.MessageSendingCounters;
            this.IsSpin = true;

            // The lock is held while the shared request object is reused for each write, since
            // Data and SelectedCounter are set, added and then cleared per counter.
            lock (this._Requests)
            {
                foreach (CounterViewModel counter in this._Counters)
                {
                    // Only edited counters are sent; if none were edited nothing is queued and the
                    // progress panel stays visible with no write ever completing.
                    if (counter.IsChange)
                    {
                        this._Requests.IsRead = false;
                        this._Requests.SelectedCounter = counter.SelectedCounter;
                        // Cleared before the write so responses for this counter update it again,
                        // because LoadCounters skips counters still marked as changed.
                        counter.IsChange = false;
                        counter.VisibilityImageStatus = Visibility.Hidden;

                        if (counter.IsBigCounter)
                        {
                            // The value field sent matches the counter type: big, then float, then
                            // plain as the fallback.
                            this._Requests.Data = counter.BigCounterValue;
                        }
                        else if (counter.IsFloatCounter)
                        {
                            this._Requests.Data = counter.FloatCounterValue;
                        }
                        else
                        {
                            this._Requests.Data = counter.CounterValue;
                        }

                        this._Requests.Add(this._Group);
                        // Reset so later requests queued through the same object carry no counter
                        // selection.
                        this._Requests.SelectedCounter = null;

                        // Counted only for queued writes; LoadCounters finishes the batch when its
                        // write responses reach this number.
                        this._TotalWriteRequests++;
                    }
                }
            }
        }

        /// <summary>
        /// Inicializar los datos de la ventana que se necesitan
        /// </summary>
        public void InitData()
        {
            this.IsSpin = true;
            this.VisibiliytProgress = Visibility.Visible;
            this.Message = Resources.MessageReceivingCounters;
        }

        /// <summary>
        /// Liberamos los evetos del controlador
        /// </summary>
        public void Free()
        {
            // Removing a newly built delegate still detaches the handler, because delegate removal
            // matches by target and method.
            this._SiComEngine.ProgressChanged -= new ProgressChangedEventHandler(this.SiComEngine_ProgressChanged);
            this._SiComEngine.EngineError -= new SIComEngineErrorEventHandler(this.SiComEngine_EngineError);
        }

        #region Eventos
        #region MotorSICom.

        /// <summary>
        /// Carga los datos de los contadores.
        /// </summary>
        private void LoadCounters(CommandResponses responses, string name)
        {
            // The index response is skipped for value updates but still lets the list refresh at
            // the end.
            if (name != General.RequestCounterIndex)
            {
                CommandResponse command = null;
                switch (this._Group)
                {
                    // Group A has no counter responses, so nothing is updated for it.
                    case DefinitionGroup.CounterA:
                        command = null;
                        break;
                    case DefinitionGroup.CounterB:
                        command = responses.ResponseCountersB.Where(x => x.Name == name).FirstOrDefault();
                        break;
                    case DefinitionGroup.CounterC:
                        command = responses.ResponseCountersC.Where(x => x.Name == name).FirstOrDefault();
                        break;
                    case DefinitionGroup.CounterF:
                        command = responses.ResponseCountersF.Where(x => x.Name == name).FirstOrDefault();
                        break;
                }

                if (command != null)
                {
                    // A name whose prefix before the first colon is the write identifier is a
                    // write acknowledgement, not a read value.
                    if (name.Split(':')[0] != General.IdentifierWrite)
                    {
                        CounterViewModel counterVm = this._Counters.Where(x => x.Name == name).FirstOrDefault();
                        // Counters the user has edited but not sent keep the edited value instead
                        // of being overwritten by a read.
                        if (counterVm != null && !counterVm.IsChange)
                        {
                            if (command.DataCounter.IsBigCounter)
                            {
                                counterVm.Counter = command.DataCounter.BigCounter.ToString();
                                counterVm.VisibilityImageStatus = Visibility.Collapsed;
                                counterVm.IsChange = false;
                            }
                            else if (command.DataCounter.IsFloatCounter)
                            {
                                counterVm.Counter = command.DataCounter.FloatCounter.ToString();
                                counterVm.VisibilityImageStatus = Visibility.Collapsed;
                                counterVm.IsChange = false;
                            }
                            else
                            {
                                // Only the plain counter value is checked for null; big and float
                                // values are used as received.
                                if (command.DataCounter.Counter != null)
                                {
                                    counterVm.Counter = command.DataCounter.Counter.ToString();
                                    counterVm.VisibilityImageStatus = Visibility.Collapsed;
                                    counterVm.IsChange = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        this._WriteRequests++;
                        if (command.Error)
                        {
                            this._FailedWrite = command;
                        }

                        // Completion is shown only when every queued write is acknowledged; the
                        // message is success only if none of the batch's writes failed.
                        if (this._TotalWriteRequests == this._WriteRequests)
                        {
                            this.IsSpin = false;
                            this.VisibilityExit = Visibility.Visible;
                            if (this._FailedWrite != null)
                            {
                                this.Message = this._FailedWrite.MessageError;
                            }
                            else
                            {
                                this.Message = Resources.MessageCounterSendSuccessfully;
                            }
                        }
                    }
                }
            }

            // Group F refreshes the list only after a write batch has finished and Exit is
            // visible; other groups refresh on every response.
            if (DefinitionGroup.CounterF != this._Group)
            {
                this.RaisePropertyChanged("Counters");
            }
            else
            {
                if ((DefinitionGroup.CounterF == this._Group) && (this.VisibilityExit == Visibility.Visible))
                {
                    this.RaisePropertyChanged("Counters");
                }
            }
        }

        /// <summary>
        /// Eventos emitido por el motor por el progreso cuando se carga los datos
        /// </summary>
        /// <param name="e">Argumentos del evento</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            SIComEngineProgressChangedEventArgs ev = (SIComEngineProgressChangedEventArgs)e;
            // The first load retries on each progress event until the number of built counters
            // matches the equipment's counter count.
            if (this._FirtsLoad)
            {
                this._FirtsLoad = false;
                if (this._Counters == null)
                {
                    this._Counters = new ObservableCollection<CounterViewModel>();
                }


                switch (this._Group)
                {
                    case DefinitionGroup.CounterA:
                        break;
                    case DefinitionGroup.CounterB:
                        foreach (CommandResponse item in ev.Responses.ResponseCountersB)
                        {
                            // Existing names are skipped so repeated progress events never add the
                            // same counter twice.
                            CounterViewModel counterVm = this._Counters.Where(x => x.Name == item.Name).FirstOrDefault();
                            if (counterVm == null)
                            {
                                if (item.DataCounter != null)
                                {
                                    counterVm = new CounterViewModel(this._EquipmentData, item.DataCounter, item.Name, null);
                                    counterVm.ErrorSignal += this.CounterViewModel_ErrorSignal;
                                    // The index response gets a view model but is kept out of the
                                    // list, so it is neither shown nor counted toward the
                                    // equipment total.
                                    if (item.Name != General.RequestCounterIndex)
                                    {
                                        this._Counters.Add(counterVm);
                                    }
                                }
                            }
                        }

                        break;
                    case DefinitionGroup.CounterC:
                        foreach (var item in ev.Responses.ResponseCountersC)
                        {
                            CounterViewModel counterVm = this._Counters.Where(x => x.Name == item.Name).FirstOrDefault();
                            if (counterVm == null)
                            {
                                if (item.DataCounter !=null) {
                                    counterVm = new CounterViewModel(this._EquipmentData, item.DataCounter, item.Name, null);
                                    counterVm.ErrorSignal += this.CounterViewModel_ErrorSignal;
                                    if (item.Name != General.RequestCounterIndex)
                                    {
                                        this._Counters.Add(counterVm);
                                    }
                                }
                            }
                        }

                        break;
                    case DefinitionGroup.CounterF:
                        foreach (var item in ev.Responses.ResponseCountersF)
                        {
                            CounterViewModel counterVm = this._Counters.Where(x => x.Name == item.Name).FirstOrDefault();
                            if (counterVm == null)
                            {
                                if (item.DataCounter != null) {
                                    // Only group F passes a translated name to the counter view
                                    // model.
                                    counterVm = new CounterViewModel(this._EquipmentData, item.DataCounter, item.Name, item.NameTranslated);
                                    counterVm.ErrorSignal += this.CounterViewModel_ErrorSignal;
                                    if (item.Name != General.RequestCounterIndex)
                                    {
                                        this._Counters.Add(counterVm);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                this.RaisePropertyChanged("Counters");
                // If the equipment lists counters that never arrive, the window stays in progress
                // indefinitely.
                if (this._Counters.Count == this._EquipmentData.Counters.Count)
                {
                    this.IsSpin = false;
                    this.VisibiliytProgress = Visibility.Collapsed;
                    this.VisibilityCounters = Visibility.Visible;
                    this.VisibilityOptions = Visibility.Visible;
                    this.VisibilityCancel = Visibility.Visible;
                    this.VisibilityOk = Visibility.Visible;
                    // Ok starts disabled and is enabled only through CounterViewModel_ErrorSignal.
                    this.IsOkEnabled = false;
                }
                else
                {
                    // Set back to true so the next progress event retries building the list.
                    this._FirtsLoad = true;
                }
            }
            else
            {
                // After the first load, updates are routed by the event's group rather than this
                // window's group, while LoadCounters still looks responses up by this window's
                // group.
                switch (ev.Group)
                {
                    case DefinitionGroup.CounterA:
                        break;
                    case DefinitionGroup.CounterB:
                        this.LoadCounters(ev.Responses, ev.ResponseName);
                        break;
                    case DefinitionGroup.CounterC:
                        this.LoadCounters(ev.Responses, ev.ResponseName);
                        break;
                    case DefinitionGroup.CounterF:
                        this.LoadCounters(ev.Responses, ev.ResponseName);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Eventos emitido por el motor cuando se encuentra un error
        /// </summary>
        /// <param name="sender">Emisor</param>
        /// <param name="e">Argumentos del evento</param>
        private void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            this.VisibilityError = Visibility.Collapsed;
        }
        #endregion

        #region CounterViewModel
        /// <summary>
        /// Evento emitido por CounterViewModel cuando se hay un evento
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Argumentos del evento</param>
        private void CounterViewModel_ErrorSignal(object sender, EventArgs e)
        {
            // Ok is enabled only while no counter reports a value error.
            if (this._Counters.Where(x => x.ValueError).FirstOrDefault() == null)
            {
                this.IsOkEnabled = true;
            }
            else
            {
                this.IsOkEnabled = false;
            }
        }
        #endregion
        #endregion
    }
}
