/*
 * Runs a Modbus session with one piece of equipment on a background thread and keeps sending
 * requests until it is cancelled or a fatal error occurs. A StartCommunicationAsync overload
 * registers the task id and starts a worker, which stores the link settings and runs Communicate,
 * a loop driven by _Step. Each send sets _Step to Sleep. The agent's completed, error or repeat
 * event then runs on the agent's thread under _Sync and chooses the next step, so the loop and the
 * handlers share _Step, _PreviousStep and _Retry. The order is session, access level, permissions,
 * then requests. CancelAsync, Dispose or the end of the loop release the agents.
 */
#region Librerias
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
#endregion

namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Motor de comunicaciones: sesión con el equipo y rotación de peticiones de CommandRequests
    /// a través del agente Modbus (RTU o TCP). Sigue el mismo patrón asíncrono que DogTags.
    /// </summary>
    public partial class SIComEngine : Component
    {
        #region Fields

        /// <summary>
        /// These point at ReportProgress and ReportError. AsyncOperation posts them to the context
        /// captured when the operation was created, so the events are raised there.
        /// </summary>
        private SendOrPostCallback OnProgressReportDelegate;
        private SendOrPostCallback OnErrorDelegate;
        /// <summary>
        /// CreateAgent sets only one of these two fields, chosen by _Ip. DisposeAgents swaps them
        /// to null, so other code copies them into locals before use.
        /// </summary>
        private Infrastructure.Hardware.AgentModbus _AgentModbusRTU;
        private Infrastructure.Hardware.AgentModbusTCP _AgentModbusTCP;
        /// <summary>
        /// _Step is the loop's current state and is written by both the loop and the agent
        /// handlers. _PreviousStep records which send is waiting for a reply, so the handlers know
        /// whether the reply belongs to the session, the access level, the permissions or a
        /// request.
        /// </summary>
        private SIComEngineOperations _Step;
        private SIComEngineOperations _PreviousStep;
        private AsyncOperation _AsyncOp;
        private CommandRequests _Requests;
        private CommandRequestPackageCollection _SelectedRequestPackage;
        private int _PositionRequestPackage;
        private CommandResponses _Reponses;
        private EquipmentData _MonitorEquipment;
        private bool _Error;
        /// <summary>
        /// When set, the next completed request reply moves the loop to Reboot, and the Reboot step
        /// clears it.
        /// </summary>
        private bool _RebootCom;
        private bool _WifiTypeDirty;
        private string _Password;
        private string _Culture;
        private int _TimeRequest;
        /// <summary>
        /// _Retries is the limit and _Retry is the counter. Each completed reply resets the counter
        /// to 0, and each link error or repeat request adds 1 to it.
        /// </summary>
        private int _Retries;
        private int _Retry;
        private bool _Log;
        private string _Path;
        /// <summary>
        /// Parsed with Convert.ToByte, so only text from "0" to "255" is accepted; any other value
        /// throws inside the worker.
        /// </summary>
        private byte _Address;
        private string _Baudrate;
        private string _ConfigPort;
        /// <summary>
        /// A non-null _Ip is what makes CreateAgent choose TCP; only the TCP worker sets it.
        /// </summary>
        private string _Ip;
        private int _Port;
        private int _Interval;

        /// <summary>
        /// Maps each caller's task id to its AsyncOperation under SyncRoot. A missing entry means
        /// the task was cancelled or has completed, which is what TaskCanceled tests.
        /// </summary>
        private HybridDictionary UserStateToLifetime = new HybridDictionary();
        /// <summary>
        /// Held while an agent reply is handled and while the operation ends, so that no report is
        /// posted after the operation has completed.
        /// </summary>
        private readonly object _Sync = new object();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Fuerza una notificación de estados y contadores aunque no hayan cambiado.
        /// </summary>
        public bool ForceRefresh { get; set; }

        /// <summary>
        /// Tipo de inicio de sesión obtenido por DogTags: 1 sesión normal, 2 sesión encriptada.
        /// </summary>
        public int IdentificationType { get; set; }

        /// <summary>
        /// Tipo de wifi obtenido por DogTags; se pasa al agente TCP.
        /// </summary>
        public bool WifiTypeDirty
        {
            get { return _WifiTypeDirty; }
            set
            {
                _WifiTypeDirty = value;
                // The field is read into a local because DisposeAgents can null it on another
                // thread; a live TCP agent receives the new value immediately.
                Infrastructure.Hardware.AgentModbusTCP agentTCP = _AgentModbusTCP;
                if (agentTCP != null)
                    agentTCP.WifiTypeDirty = value;
            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// ProgressChanged handlers receive only the event args, while EngineError handlers also
        /// receive the engine as sender.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        public event SIComEngineErrorEventHandler EngineError;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Crea el motor para un equipo identificado.
        /// </summary>
        /// <param name="password">Contraseña del equipo</param>
        /// <param name="requests">Peticiones a realizar</param>
        /// <param name="culture">Idioma de los mensajes</param>
        /// <param name="timeRequest">Tiempo (milisegundos) entre peticiones</param>
        /// <param name="retries">Reintentos tras un fallo de comunicación antes de lanzar EngineError</param>
        /// <param name="enabledLog">Registro de tramas</param>
        /// <param name="pathLog">Carpeta del registro</param>
        /// <param name="equipment">Datos del equipo</param>
        public SIComEngine(string password, CommandRequests requests, string culture, int timeRequest, int retries, bool enabledLog, string pathLog, EquipmentData equipment)
        {
            // The constructor only stores settings; no link is opened until a
            // StartCommunicationAsync call.
            _Password = password;
            _Requests = requests;
            _Culture = culture;
            _TimeRequest = timeRequest;
            _Retries = retries;
            _Log = enabledLog;
            _Path = pathLog;
            _MonitorEquipment = equipment;
            // Responses are built over the same EquipmentData that the access level and permission
            // replies update.
            _Reponses = new CommandResponses(equipment);
            InitializeDelegates();
        }

        #endregion Constructors

        #region Metodos

        protected virtual void InitializeDelegates()
        {
            OnProgressReportDelegate = new SendOrPostCallback(ReportProgress);
            OnErrorDelegate = new SendOrPostCallback(ReportError);
        }

        protected void OnProgressChanged(ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(e);
        }

        protected void OnEngineError(SIComEngineErrorEventArgs e)
        {
            if (EngineError != null)
                EngineError(this, e);
        }

        /// <summary>
        /// These run on the posting context. The `as` cast hands null to handlers if the state is
        /// of another type.
        /// </summary>
        private void ReportProgress(object state)
        {
            OnProgressChanged(state as ProgressChangedEventArgs);
        }

        private void ReportError(object state)
        {
            OnEngineError(state as SIComEngineErrorEventArgs);
        }

        /// <summary>
        /// True once CancelAsync or CompletionMethod has removed the id. The worker and the loop
        /// poll this to stop.
        /// </summary>
        private bool TaskCanceled(object taskId)
        {
            return (UserStateToLifetime[taskId] == null);
        }

        /// <summary>
        /// Lanza la comunicación por puerto serie (RTU).
        /// </summary>
        public virtual void StartCommunicationAsync(string baudrate, string configPort, string address, object taskId)
        {
            // A task id that is already registered throws ArgumentException, so each id runs at
            // most one communication at a time.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);
            lock (UserStateToLifetime.SyncRoot)
            {
                if (UserStateToLifetime.Contains(taskId))
                {
                    throw new ArgumentException(Resources.ErrorTakId, "taskId");
                }

                UserStateToLifetime[taskId] = asyncOp;
            }
            WorkerRTUEventHandler workerDelegate = new WorkerRTUEventHandler(SIComEngineWorker);
            // BeginInvoke runs the worker on the thread pool without a callback, so the worker
            // catches its own exceptions and reports them through CompletionMethod.
            workerDelegate.BeginInvoke(baudrate, configPort, address, asyncOp, null, null);
        }

        /// <summary>
        /// Lanza la comunicación por TCP/IP.
        /// </summary>
        public virtual void StartCommunicationAsync(string ip, int tcpPort, string address, int interval, object taskId)
        {
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);
            lock (UserStateToLifetime.SyncRoot)
            {
                if (UserStateToLifetime.Contains(taskId))
                {
                    throw new ArgumentException(Resources.ErrorTakId, "taskId");
                }

                UserStateToLifetime[taskId] = asyncOp;
            }
            WorkerTCPEventHandler workerDelegate = new WorkerTCPEventHandler(SIComEngineWorker);
            // Same registration as the serial overload; the worker receives the IP, port and
            // interval instead of serial settings.
            workerDelegate.BeginInvoke(ip, tcpPort, address, interval, asyncOp, null, null);
        }

        /// <summary>
        /// Detiene la comunicación: el bucle del worker termina y los agentes se liberan.
        /// </summary>
        public void CancelAsync(object taskId)
        {
            // An unknown id does nothing. Exit is set under _Sync so that a handler still running
            // cannot replace it afterwards. The worker then leaves its loop and, finding the id
            // gone, calls CompletionMethod with canceled set to true.
            AsyncOperation asyncOp = UserStateToLifetime[taskId] as AsyncOperation;
            if (asyncOp != null)
            {
                lock (UserStateToLifetime.SyncRoot)
                {
                    lock (_Sync)
                        _Step = SIComEngineOperations.Exit;
                    DisposeAgents();
                    UserStateToLifetime.Remove(taskId);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the loop and frees the agents like CancelAsync, but leaves any registered
                // task id in place.
                lock (_Sync)
                    _Step = SIComEngineOperations.Exit;
                DisposeAgents();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called by the worker and by CancelAsync/Dispose: each agent is taken out of its field
        /// once, so only one caller disposes it.
        /// </summary>
        private void DisposeAgents()
        {
            // Interlocked.Exchange hands each agent to exactly one caller. Handlers are detached
            // before Dispose so that late replies are not processed.
            Infrastructure.Hardware.AgentModbus agentRTU = Interlocked.Exchange(ref _AgentModbusRTU, null);
            if (agentRTU != null)
            {
                agentRTU.CompletedAgent -= AgentModbus_CompletedAgent;
                agentRTU.ErrorAgent -= AgentModbus_ErrorAgent;
                agentRTU.Dispose();
            }
            Infrastructure.Hardware.AgentModbusTCP agentTCP = Interlocked.Exchange(ref _AgentModbusTCP, null);
            if (agentTCP != null)
            {
                agentTCP.CompletedAgent -= AgentModbus_CompletedAgent;
                agentTCP.ErrorAgent -= AgentModbus_ErrorAgent;
                agentTCP.RepeatRequestAgent -= AgentModbus_RepeatRequestAgent;
                agentTCP.Dispose();
            }
        }

        private void CompletionMethod(Exception exception, bool canceled, AsyncOperation asyncOp)
        {
            // Only a run that was not cancelled removes its own id; on cancel, CancelAsync has
            // already removed it.
            if (!canceled)
            {
                lock (UserStateToLifetime.SyncRoot)
                {
                    UserStateToLifetime.Remove(asyncOp.UserSuppliedState);
                }
            }
            // The operation ends here, as DogTags ends its own: with the error, if any.
            lock (_Sync)
            {
                // Exit is set under the lock before completing, so any handler queued behind this
                // lock returns early. With an exception, EngineError is raised through the
                // completion post; otherwise the operation ends with no event.
                _Step = SIComEngineOperations.Exit;
                if (exception != null)
                    asyncOp.PostOperationCompleted(OnErrorDelegate, new SIComEngineErrorEventArgs(exception, exception.Message, canceled, asyncOp.UserSuppliedState));
                else
                    asyncOp.OperationCompleted();
            }
        }

        private void SIComEngineWorker(string baudrate, string configPort, string address, AsyncOperation asyncOp)
        {
            Exception e = null;
            // A task cancelled before the thread started skips the work and goes straight to
            // completion.
            if (!TaskCanceled(asyncOp.UserSuppliedState))
            {
                try
                {
                    _Baudrate = baudrate;
                    _ConfigPort = configPort;
                    // Exceptions from Communicate are kept: an unknown culture, a bad address, a
                    // password that is too short or a failure creating the agent. They end the run
                    // through CompletionMethod and EngineError.
                    Communicate(address, asyncOp);
                }
                catch (Exception ex)
                {
                    e = ex;
                }
            }
            // The cancel flag is read after the loop, so a CancelAsync during the run is reported
            // as canceled.
            this.CompletionMethod(e, TaskCanceled(asyncOp.UserSuppliedState), asyncOp);
        }

        private void SIComEngineWorker(string ip, int tcpPort, string address, int interval, AsyncOperation asyncOp)
        {
            Exception e = null;
            if (!TaskCanceled(asyncOp.UserSuppliedState))
            {
                try
                {
                    // The settings are kept in fields so that CreateAgent can rebuild the same
                    // link on Reboot.
                    _Ip = ip;
                    _Port = tcpPort;
                    _Interval = interval;
                    Communicate(address, asyncOp);
                }
                catch (Exception ex)
                {
                    e = ex;
                }
            }
            this.CompletionMethod(e, TaskCanceled(asyncOp.UserSuppliedState), asyncOp);
        }

        /// <summary>
        /// Crea el agente del enlace en uso (TCP si hay IP, si no RTU).
        /// </summary>
        private void CreateAgent()
        {
            if (_Ip != null)
            {
                // The handlers are attached before the agent is stored in the field, so any reply
                // it produces is already routed.
                Infrastructure.Hardware.AgentModbusTCP agentTCP = new Infrastructure.Hardware.AgentModbusTCP(_Ip, _Port, _Culture, _Interval, _Log, _Path);
                agentTCP.WifiTypeDirty = _WifiTypeDirty;
                agentTCP.CompletedAgent += AgentModbus_CompletedAgent;
                agentTCP.ErrorAgent += AgentModbus_ErrorAgent;
                agentTCP.RepeatRequestAgent += AgentModbus_RepeatRequestAgent;
                _AgentModbusTCP = agentTCP;
            }
            else
            {
                Infrastructure.Hardware.AgentModbus agentRTU = new Infrastructure.Hardware.AgentModbus(_Baudrate, _ConfigPort, _Culture, _Log, _Path);
                agentRTU.CompletedAgent += AgentModbus_CompletedAgent;
                agentRTU.ErrorAgent += AgentModbus_ErrorAgent;
                _AgentModbusRTU = agentRTU;
            }
        }

        /// <summary>
        /// Bucle de trabajo: cada paso que envía pasa _Step a Sleep y la respuesta del agente fija
        /// el paso siguiente, igual que en DogTags.
        /// </summary>
        private void Communicate(string address, AsyncOperation asyncOp)
        {
            // The thread culture is set first so that messages produced on this thread use
            // _Culture.
            SetLanguage();
            _AsyncOp = asyncOp;
            _Address = Convert.ToByte(address);
            _Step = SIComEngineOperations.InitSession;
            CreateAgent();

            // The loop ends either on Exit, set by a handler, CancelAsync or Dispose, or when the
            // task id is no longer registered.
            while (_Step != SIComEngineOperations.Exit && !TaskCanceled(asyncOp.UserSuppliedState))
            {
                switch (_Step)
                {
                    case SIComEngineOperations.InitSession:
                        // Sleep is set before the send so that a fast reply's next step is not
                        // overwritten afterwards by the loop.
                        _PreviousStep = _Step;
                        _Step = SIComEngineOperations.Sleep;
                        // The session is opened as DogTags opened it; the password is padded
                        // with NUL to the encrypted length, as KeyWindowViewModel formats it.
                        if (IdentificationType == 2)
                            SendCommand(General.CommandInitSesionEncrypt, _Password.PadRight(int.Parse(General.LengthPasswordEncryt), (char)0).Substring(0, int.Parse(General.LengthPasswordEncryt)));
                        else
                            SendCommand(General.CommandInitSesion, _Password.Substring(0, int.Parse(General.LengthPassword)));
                        break;

                    case SIComEngineOperations.LevelAccess:
                    case SIComEngineOperations.Permission:
                        // The access level and the permissions are read once after the session,
                        // when the equipment's map has those commands.
                        _PreviousStep = _Step;
                        // When the equipment map has no such command, nothing is sent: LevelAccess
                        // moves on to Permission, and Permission moves on to InProgress.
                        ModbusMapCommand command = _MonitorEquipment.GetModbusMapCommand(_Step == SIComEngineOperations.LevelAccess ? General.CommandLevelAccess : General.CommandPermissions);
                        _Step = SIComEngineOperations.Sleep;
                        if (command != null)
                            SendMapCommand(command, null, null);
                        else
                            _Step = (_PreviousStep == SIComEngineOperations.LevelAccess) ? SIComEngineOperations.Permission : SIComEngineOperations.InProgress;
                        break;

                    case SIComEngineOperations.InProgress:
                        // After GetNextRequest, the request is sent only if a package is selected,
                        // enabled, not stopped and has a selected request; otherwise the loop
                        // waits _TimeRequest before trying again.
                        GetNextRequest();
                        if (_SelectedRequestPackage != null && _SelectedRequestPackage.IsEnabled && !_SelectedRequestPackage.Stop && _SelectedRequestPackage.SelectedRequest != null)
                        {
                            _PreviousStep = _Step;
                            _Step = SIComEngineOperations.Sleep;
                            SendRequest();
                        }
                        else
                        {
                            _Step = SIComEngineOperations.InSleepProgress;
                        }
                        break;

                    case SIComEngineOperations.InSleepProgress:
                        Thread.Sleep(_TimeRequest);
                        // A handler, CancelAsync or Dispose may have changed the step during the
                        // sleep; only an unchanged step goes back to InProgress.
                        if (_Step == SIComEngineOperations.InSleepProgress)
                            _Step = SIComEngineOperations.InProgress;
                        break;

                    case SIComEngineOperations.Repeat:
                        _Step = SIComEngineOperations.Sleep;
                        // Session-phase steps are re-run by their own case, which resends the same
                        // command. For requests, the selected request is sent again. _PreviousStep
                        // is left unchanged, so the reply is matched as before.
                        if (_PreviousStep == SIComEngineOperations.InitSession || _PreviousStep == SIComEngineOperations.LevelAccess || _PreviousStep == SIComEngineOperations.Permission)
                            _Step = _PreviousStep;
                        else
                            SendRequest();
                        break;

                    case SIComEngineOperations.Reboot:
                        // The equipment restarts its communications after a reset: a new link
                        // and a new session.
                        _RebootCom = false;
                        // The old agent is detached and disposed before a new one is built with
                        // the stored link settings, then the session is opened again from the
                        // start.
                        DisposeAgents();
                        CreateAgent();
                        _Step = SIComEngineOperations.InitSession;
                        break;

                    case SIComEngineOperations.Sleep:
                        // Waits in 1 ms steps for an agent handler to set the next step.
                        Thread.Sleep(1);
                        break;
                }
            }
            // If CancelAsync or Dispose has already freed the agents, the exchange returns null
            // and nothing is done twice.
            DisposeAgents();
        }

        /// <summary>
        /// Envía un comando por nombre (inicio de sesión).
        /// </summary>
        private void SendCommand(string commandName, object data)
        {
            // The fields are copied into locals in case DisposeAgents clears them between the null
            // check and the send.
            Infrastructure.Hardware.AgentModbusTCP agentTCP = _AgentModbusTCP;
            Infrastructure.Hardware.AgentModbus agentRTU = _AgentModbusRTU;
            if (agentTCP != null)
                agentTCP.SendMessage(commandName, _Address, data, null);
            else if (agentRTU != null)
                agentRTU.SendMessageDogTags(_Address, commandName, data, false, null);
        }

        /// <summary>
        /// Envía la petición seleccionada del paquete seleccionado.
        /// </summary>
        private void SendRequest()
        {
            // Reads the currently selected request, so a Repeat resends whatever request the
            // package still has selected.
            CommandRequest request = _SelectedRequestPackage.SelectedRequest;
            SendMapCommand(request.MapCommad, request.Data, request.CommandExtension);
        }

        private void SendMapCommand(ModbusMapCommand command, object data, MapCommandExtension extension)
        {
            Infrastructure.Hardware.AgentModbusTCP agentTCP = _AgentModbusTCP;
            Infrastructure.Hardware.AgentModbus agentRTU = _AgentModbusRTU;
            if (agentTCP != null)
                agentTCP.SendMessage(command, _Address, data, extension);
            else if (agentRTU != null)
                agentRTU.SendMessage(command, _Address, data, false, extension);
        }

        private void SetLanguage()
        {
            CultureInfo cultureInfo = new CultureInfo(_Culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Runs on the agent's thread: the reply of the session or of the selected request.
        /// </summary>
        private void AgentModbus_CompletedAgent(object sender, CompletedAgentEventArgs e)
        {
            lock (_Sync)
                CompletedAgent(e);
        }

        private void CompletedAgent(CompletedAgentEventArgs e)
        {
            SetLanguage();
            // Any completed reply resets the counter, so _Retries limits consecutive failures, not
            // their total.
            _Retry = 0;
            // Replies that arrive after Exit, from a cancel, Dispose or an earlier fatal error,
            // are ignored.
            if (_Step == SIComEngineOperations.Exit)
                return;
            try
            {
                if (_PreviousStep == SIComEngineOperations.InitSession)
                {
                    if (e.Error)
                    {
                        // A session error is final: the loop stops and a WrongPassword error is
                        // posted without retrying.
                        _Step = SIComEngineOperations.Exit;
                        _AsyncOp.Post(OnErrorDelegate, new SIComEngineErrorEventArgs(null, Resources.WrongPassword, false, _AsyncOp.UserSuppliedState));
                        return;
                    }
                    _Step = SIComEngineOperations.LevelAccess;
                    return;
                }
                if (_PreviousStep == SIComEngineOperations.LevelAccess)
                {
                    // An error reply here leaves the equipment values unchanged, and the sequence
                    // still moves on.
                    if (!e.Error)
                        _MonitorEquipment.LevelAccess = Convert.ToInt32(e.ResponseList[0]);
                    _Step = SIComEngineOperations.Permission;
                    return;
                }
                if (_PreviousStep == SIComEngineOperations.Permission)
                {
                    // A permissions value other than 0 allows changing settings and configuration.
                    if (!e.Error)
                    {
                        // Example: a reply of 0 sets both permissions to false, and a reply of 3
                        // sets both to true.
                        _MonitorEquipment.PermissionSettings = Convert.ToInt32(e.ResponseList[0]) != 0;
                        _MonitorEquipment.PermissionConfigurations = _MonitorEquipment.PermissionSettings;
                    }
                    _Step = SIComEngineOperations.InProgress;
                    return;
                }
                GenResponse(e);
                // Reboot takes priority. Otherwise the step moves to InSleepProgress only if it is
                // still Sleep, so an Exit set elsewhere is kept and the loop waits _TimeRequest
                // before the next request.
                if (_RebootCom)
                    _Step = SIComEngineOperations.Reboot;
                else if (_Step == SIComEngineOperations.Sleep)
                    _Step = SIComEngineOperations.InSleepProgress;
            }
            catch (Exception ex)
            {
                // Any exception while handling a reply stops the loop and is posted as an
                // EngineError. The worker then completes without an exception.
                _Step = SIComEngineOperations.Exit;
                _AsyncOp.Post(OnErrorDelegate, new SIComEngineErrorEventArgs(ex, ex.Message, false, _AsyncOp.UserSuppliedState));
            }
        }

        /// <summary>
        /// A link failure (timeout, port, socket) repeats the request up to the retries given to
        /// the constructor, then ends the communication with EngineError.
        /// </summary>
        private void AgentModbus_ErrorAgent(object sender, ErrorAgentEventArgs e)
        {
            lock (_Sync)
                ErrorAgent(e);
        }

        private void ErrorAgent(ErrorAgentEventArgs e)
        {
            SetLanguage();
            if (_Step == SIComEngineOperations.Exit)
                return;
            // Example with _Retries = 3: failures one to three each lead to Repeat, and the fourth
            // consecutive failure posts the agent's message and stops the loop.
            _Retry++;
            if (_Retry > _Retries)
            {
                _Step = SIComEngineOperations.Exit;
                _AsyncOp.Post(OnErrorDelegate, new SIComEngineErrorEventArgs(null, e.Message, false, _AsyncOp.UserSuppliedState));
            }
            else
            {
                _Step = SIComEngineOperations.Repeat;
            }
        }

        /// <summary>
        /// The TCP agent asks for the same request again after an incoherent reply; repeats count
        /// as retries, like link failures.
        /// </summary>
        private void AgentModbus_RepeatRequestAgent(object sender, EventArgs e)
        {
            lock (_Sync)
            {
                if (_Step == SIComEngineOperations.Exit)
                    return;
                // Shares _Retry with link errors, so repeat requests and failures count against
                // the same limit. Once the limit is passed, EquipmentNotResponse is posted.
                _Retry++;
                if (_Retry > _Retries)
                {
                    _Step = SIComEngineOperations.Exit;
                    _AsyncOp.Post(OnErrorDelegate, new SIComEngineErrorEventArgs(null, Resources.EquipmentNotResponse, false, _AsyncOp.UserSuppliedState));
                }
                else
                {
                    _Step = SIComEngineOperations.Repeat;
                }
            }
        }

        #endregion Metodos
    }
}
