/*
 * Identifies a field device over a serial Modbus link or over TCP, then looks the device up in the
 * production equipment catalogue. The link is chosen by which DogTagsAsync overload is called.
 * Each overload registers the task id in the lifetime table and starts a worker on a pool thread.
 * The worker's Identify loop sends one request per step: session start (plain, then encrypted on
 * failure), identification, an optional alias read, and finally the catalogue lookup. The agents'
 * completed and error callbacks run on another thread and pick the next step by writing the shared
 * _Step field, using _PreviousStep to know which request answered. Progress and completion are
 * posted back through the AsyncOperation, and the per-run state lives in instance fields, so one
 * instance drives one identification at a time.
 */
#region Using Directives

using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.MainModule.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Hardware.SerialPorts;
using Dalnonia.SICom.Infrastructure.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#endregion Using Directives
namespace Dalnonia.SICom.App.Engine
{
    #region Using Directives
   
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Dalnonia.SICom.App.Engine.Properties;
    using Dalnonia.SICom.Domain.Equipment.Services;
    using System.Collections.Generic;
    using Dalnonia.SICom.Domain.MainModule.Entities;
    using System.Linq;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
    #endregion Using Directives

    /// <summary>
    /// Follows the event-based asynchronous pattern: callers start work with DogTagsAsync and an
    /// id, and receive ProgressChanged and IdentifyCompleted on the context that was current when
    /// the work started.
    /// </summary>
    public class DogTags : Component
    {
        #region Fields

        /// <summary>
        /// Signature of the serial worker overload. It exists so BeginInvoke can run that worker on
        /// a pool thread.
        /// </summary>
        private delegate void WorkerRTUEventHandler(string configPort,string speedPort, string address ,int interval, AsyncOperation asyncOp);
        /// <summary>
        /// Signature of the TCP worker overload, used the same way through BeginInvoke.
        /// </summary>
        private delegate void WorkerTCPEventHandler(string ip, int tcpPort, string address, int interval, AsyncOperation asyncOp);

        /// <summary>
        /// The three callbacks are built in InitializeDelegates and handed to AsyncOperation.Post,
        /// which runs them on the caller's synchronization context instead of the worker or agent
        /// thread.
        /// </summary>
        private SendOrPostCallback OnProgressReportDelegate;
        private SendOrPostCallback OnCompletedDelegate;
        private SendOrPostCallback OnErrorDelegate;
        /// <summary>
        /// Serial agent for the RTU path. The error handler tests which agent field is non-null to
        /// decide which transport to rebuild after a timeout.
        /// </summary>
        private Infrastructure.Hardware.AgentModbus _AgentModbusRTU;
        /// <summary>
        /// TCP agent for the network path. It is created per Identify call and disposed at the end
        /// of that call or on cancel.
        /// </summary>
        private Infrastructure.Hardware.AgentModbusTCP _AgentModbusTCP;
        /// <summary>
        /// Next action for the worker loop. It is written by the worker thread, by the agent
        /// callbacks and by CancelAsync, and Exit stops the loop.
        /// </summary>
        private DogTagsOperations _Step;
        /// <summary>
        /// Last request actually sent. The callbacks switch on it to interpret a reply or an error,
        /// so it must name the request that is still in flight.
        /// </summary>
        private DogTagsOperations _PreviousStep;         
        /// <summary>
        /// Model, name and the three version parts are taken from the identification reply and then
        /// used for the catalogue lookups and the completion arguments.
        /// </summary>
        private string _Model;
        private string _EquipmentAlias;
        private string _EquipmentName;
        private string _FirstVersion;
        private string _SecondVersion;
        private string _ThirdVersion;
        /// <summary>
        /// Copy of the running operation, so that callbacks and SendMesaggeProgress, which do not
        /// receive it as an argument, can post progress. Identify sets it before any request is
        /// sent.
        /// </summary>
        private AsyncOperation _AsyncOp;
        /// <summary>
        /// The same password feeds both session starts and is cut to LengthPassword or
        /// LengthPasswordEncryt characters.
        /// </summary>
        private string _Password;
        /// <summary>
        /// Set only by the six-argument constructor. In the TCP path it decides whether the wifi
        /// protocol query is sent first.
        /// </summary>
        private bool _IsTcp;
        private bool _WifiTypeDirty;
        /// <summary>
        /// Records which session start worked: 1 for the plain start, 2 for the encrypted one.
        /// </summary>
        private int _IdentificationType;
        /// <summary>
        /// Catalogue version that matched. Identify clears it at the start, and CompletionMethod
        /// passes its Id, or null when nothing matched.
        /// </summary>
        private ProductionEquipmentVersion _ProductionEquipmentVersion;
        /// <summary>
        /// Becomes true only when a catalogue version is found, and is passed to the completion
        /// arguments.
        /// </summary>
        private bool _IsFinishSuccessful;
        /// <summary>
        /// Culture name applied to each worker and callback thread by SetLanguage.
        /// </summary>
        private string _Culture;
        /// <summary>
        /// Speed name sent on completion. When _Speeds exists, CompletionMethod replaces it with
        /// the enabled rate at _SpeedCounter.
        /// </summary>
        private string _Speed;
        private bool _Log;
        private string _Path;
        /// <summary>
        /// Baud rate list for the serial path. Only enabled items count, and their order in Items
        /// decides which index maps to which rate.
        /// </summary>
        private PortsSpeed _Speeds;
        /// <summary>
        /// Index into the list of enabled rates. It starts at the last index and counts down toward
        /// zero as timeouts use up retries.
        /// </summary>
        private int _SpeedCounter;
        /// <summary>
        /// The port, address, TCP port and interval are kept so the error handler can build a fresh
        /// agent with the same settings.
        /// </summary>
        private string _ConfigPort;
        private string _Ip;
        private int _Port;
        private int _Interval;
        /// <summary>
        /// Counts agent errors in the current run. It goes up on every error and is reset only when
        /// the serial path steps down to a lower speed.
        /// </summary>
        private int _Retry;
        /// <summary>
        /// Combined with the equipment name in the catalogue lookups that take a flavour.
        /// </summary>
        private Guid _Flavour;


        /// <summary>
        /// Tells whether the device reported the dirty wifi type in its protocol reply. The TCP
        /// path sets it and copies it to the agent.
        /// </summary>
        public bool WifiTypeDirty
        {
            get { return _WifiTypeDirty; }
            set { _WifiTypeDirty = value; }
        }
        /// <summary>
        /// Exposes which session start succeeded, as 1 or 2. It keeps its last value between runs
        /// until a later session start succeeds.
        /// </summary>
        public int IdentificationType
        {
            get { return _IdentificationType; }
            set { _IdentificationType = value; }
        }
        /// <summary>
        /// Both descriptions are set from the first two version parts when the identification reply
        /// arrives, joined with General.Separator.
        /// </summary>
        public string EquipmentVersionDescription
        {
            get;
            private set;
        }

        public string EquipmentMainVersionDescription
        {
            get;
            private set;
        }
        
        #endregion Fields

        #region Events
        /// <summary>
        /// Raised from the posted progress callback. Each message carries a text and an error flag
        /// built by DogTagsProgressChangedEventArgs.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        /// <summary>
        /// Raised once per task when the operation completes, carrying model, name, version id,
        /// speed, success flag, exception and cancel state.
        /// </summary>
        public event DogTagsCompletedEventHandler IdentifyCompleted;
        public event DogTagsErrorEventHandler IdentifyError;
        
        #endregion Events

        #region Properties

        /// <summary>
        /// Maps each running task id to its AsyncOperation. An id is present only while its task
        /// runs, and writes take the SyncRoot lock.
        /// </summary>
        private HybridDictionary UserStateToLifetime = new HybridDictionary();
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Serial (RTU) instances build the baud rate list here. The TCP flag stays false, so the
        /// TCP path skips the wifi protocol query and goes straight to session start.
        /// </summary>
        public DogTags(Guid flavour,string password, string culture,bool log, string path)
        {
            _Password = password;
            _Culture = culture;
            _Log = log;
            _Path = path;
            _IsTcp = false;
            _Flavour = flavour;
            InitializeDelegates();
            // The serial baud rate list is built only here, which makes this the constructor the
            // serial Identify path needs.
            InitBaudrates();

        }
        /// <summary>
        /// This constructor does not call InitBaudrates, so _Speeds stays null. Only the TCP
        /// Identify path may be used with an instance built this way; the serial Identify path
        /// would fail on _Speeds.
        /// </summary>
        public DogTags(Guid flavour, string password, string culture, bool log, string path, bool isTcp)
        {
            _Password = password;
            _Culture = culture;
            _Log = log;
            _Path = path;
            _IsTcp = isTcp;
            _Flavour = flavour;
            // No baud rate list is built, so CompletionMethod leaves _Speed untouched for
            // instances made here.
            InitializeDelegates();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Builds the three SendOrPostCallback wrappers. Both constructors call it before any
        /// operation can post, and a subclass may override it to supply other callbacks.
        /// </summary>
        protected virtual void InitializeDelegates()
        {
            OnProgressReportDelegate = new SendOrPostCallback(ReportProgress);
            OnCompletedDelegate = new SendOrPostCallback(DogTagsCompleted);
            OnErrorDelegate = new SendOrPostCallback(DogTagsError);
        }

        /// <summary>
        /// Raises IdentifyCompleted only when a handler is attached; with none, the completion is
        /// dropped.
        /// </summary>
        protected void OnDogTagsCompleted(DogTagsCompletedEventArgs e)
        {
            if (IdentifyCompleted != null)
                IdentifyCompleted(this, e);
        }

        /// <summary>
        /// Raises ProgressChanged only when a handler is attached. It runs on the synchronization
        /// context the progress was posted to.
        /// </summary>
        protected void OnProgressChanged(ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(e);
        }
        protected void OnDogTagsError(DogTagsErrorEventArgs e)
        {
            if (IdentifyError != null)
                IdentifyError(this, e);
        }

        /// <summary>
        /// Enables each standard rate by name. FirstOrDefault returns null if PortsSpeed has no
        /// item with that name, and the assignment would then throw, so the names must match
        /// PortsSpeed's items exactly.
        /// </summary>
        private void InitBaudrates()
        { 
            // The enabled flags start as PortsSpeed sets them; the lines below then switch on six
            // named rates.
            _Speeds = new  PortsSpeed();
            _Speeds.Items.Where(x => x.Name == "4800").FirstOrDefault().Enabled = true;
            
            _Speeds.Items.Where(x => x.Name == "9600").FirstOrDefault().Enabled = true;
            _Speeds.Items.Where(x => x.Name == "19200").FirstOrDefault().Enabled = true;
            _Speeds.Items.Where(x => x.Name == "38400").FirstOrDefault().Enabled = true;
            _Speeds.Items.Where(x => x.Name == "57600").FirstOrDefault().Enabled = true;
            _Speeds.Items.Where(x => x.Name == "115200").FirstOrDefault().Enabled = true;
        }

        private void DogTagsError(object operationSate)
        {
            // The as cast gives null when the posted state is of another type, and the handler
            // then receives null arguments.
            DogTagsErrorEventArgs e = operationSate as DogTagsErrorEventArgs;
            OnDogTagsError(e);
        }
        private void DogTagsCompleted(object operationSate)
        {
            // Runs on the caller's context through PostOperationCompleted and raises
            // IdentifyCompleted with the arguments built in CompletionMethod.
            DogTagsCompletedEventArgs e = operationSate as DogTagsCompletedEventArgs;
            OnDogTagsCompleted(e);
        }
        private void ReportProgress(object state)
        {
            // Runs on the caller's context for every progress post from the worker, the callbacks
            // and CancelAsync.
            ProgressChangedEventArgs e = state as ProgressChangedEventArgs;
            OnProgressChanged(e);
        }
        /// <summary>
        /// A task counts as canceled once its id has been removed from the lifetime table, either
        /// by CancelAsync or by a completion that was not canceled.
        /// </summary>
        private bool TaskCanceled(object taskId)
        {
            // Also true for an id that was never registered, so an unknown id counts as canceled.
            return (UserStateToLifetime[taskId] == null);
        }

        /// <summary>
        /// Ends one task. It removes the id unless the task was canceled, since CancelAsync already
        /// removed it then, and posts the completion arguments.
        /// </summary>
        private void CompletionMethod(
            Exception exception,
            bool canceled,
            AsyncOperation asyncOp)
        {
            if (!canceled)
            {
                lock (UserStateToLifetime.SyncRoot)
                {
                    // After removal the same id can be used again by a later DogTagsAsync, and
                    // CancelAsync for it finds nothing.
                    UserStateToLifetime.Remove(asyncOp.UserSuppliedState);
                }
            }
            if (_Speeds != null)
            {
                // _SpeedCounter holds the index of the baud rate in use, so the reported speed is
                // the rate that actually answered (or the last one tried). The TCP-only
                // constructor leaves _Speeds null, which skips this lookup and keeps _Speed
                // unchanged.
                _Speed = _Speeds.Items.Where(x => x.Enabled == true).ToList()[_SpeedCounter].Name;
            }
            DogTagsCompletedEventArgs e;
            // The version id is passed only when a catalogue version matched; otherwise the
            // completion carries null in its place.
            if (_ProductionEquipmentVersion != null)
                e = new DogTagsCompletedEventArgs(_Model, _EquipmentName, _ProductionEquipmentVersion.Id,_Speed, _IsFinishSuccessful,exception, canceled, asyncOp.UserSuppliedState);
            else
                e = new DogTagsCompletedEventArgs(_Model, _EquipmentName, null, _Speed, _IsFinishSuccessful, exception, canceled, asyncOp.UserSuppliedState);
            // PostOperationCompleted ends the AsyncOperation, so this is the last post the
            // operation accepts.
            asyncOp.PostOperationCompleted(OnCompletedDelegate, e);
        }


        /// <summary>
        /// Serial worker run on a pool thread by BeginInvoke. It runs Identify and then always
        /// calls CompletionMethod, even when the task was canceled before starting.
        /// </summary>
        private void DogTagsWorker(
            string configPort,
            string speedPort,
            string address,
            int interval,
            AsyncOperation asyncOp)
        {
            // Identify catches its own exceptions and reports them as progress, so e stays null
            // unless something escapes that handler.
            Exception e = null;
            
            // A task canceled before the worker starts skips Identify and goes straight to
            // completion as canceled.
            if (!TaskCanceled(asyncOp.UserSuppliedState))
            {
                try
                {
                       Identify(configPort,speedPort,address,interval,asyncOp);

                }
                catch (Exception ex)
                {
                    e = ex;
                }
            }
            // The canceled state is read again after Identify, because a cancel may arrive while
            // it runs.
            this.CompletionMethod(e, TaskCanceled(asyncOp.UserSuppliedState), asyncOp);
        }
        /// <summary>
        /// TCP worker with the same structure: run Identify unless already canceled, then complete
        /// with the cancel state read after the run.
        /// </summary>
        private void DogTagsWorker(
            string ip,
            int tcpPort,
            string address,
            int interval,
            AsyncOperation asyncOp)
        {
           Exception e = null;
           
            if (!TaskCanceled(asyncOp.UserSuppliedState))
            {
                try
                {
                  
                        Identify(ip, tcpPort, address, interval, asyncOp);
                    
                }
                catch (Exception ex)
                {
                    e = ex;
                }
            }
            this.CompletionMethod(e, TaskCanceled(asyncOp.UserSuppliedState), asyncOp);
        }

        /// <summary>
        /// Setting _Step to Exit stops the worker loop on its next pass. The agents are detached
        /// and disposed under the same lock that guards the lifetime table.
        /// </summary>
        public void CancelAsync(object taskId)
        {
            // The lookup returns null for an unknown or finished id, and the method then does
            // nothing.
            AsyncOperation asyncOp = UserStateToLifetime[taskId] as AsyncOperation;
            if (asyncOp != null)
            {
                lock (UserStateToLifetime.SyncRoot)
                {
                    ProgressChangedEventArgs progress = null;
					
                    // Stops the worker loop on its next check. The loop also stops on its own once
                    // the id is removed below.
                    _Step = DogTagsOperations.Exit;
                    progress = new DogTagsProgressChangedEventArgs( Resources.UserCancel, false, 0, asyncOp.UserSuppliedState);
                    // The cancel message is posted while the operation is still registered, before
                    // the id is removed.
                    asyncOp.Post(OnProgressReportDelegate, progress);
                    if (_AgentModbusRTU != null)
                    {
                        _AgentModbusRTU.CompletedAgent -= AgentModbus_CompletedAgent;
                        _AgentModbusRTU.ErrorAgent -= AgentModbus_ErrorAgent;
                        _AgentModbusRTU.Dispose();
                    }
                    if (_AgentModbusTCP != null)
                    {
                        _AgentModbusTCP.CompletedAgent -= AgentModbus_CompletedAgent;
                        _AgentModbusTCP.ErrorAgent -= AgentModbus_ErrorAgent;
                        _AgentModbusTCP.Dispose();
                    }
                    // After this, TaskCanceled is true for the id, so the worker loop exits and
                    // CompletionMethod reports canceled.
                    UserStateToLifetime.Remove(taskId);
                }
            }
        }

        /// <summary>
        /// Task ids must be unique while running; a duplicate id throws before any work starts. The
        /// worker runs on a thread-pool thread through the delegate's BeginInvoke, and results come
        /// back through the AsyncOperation's synchronization context.
        /// </summary>
        public virtual void DogTagsAsync(string configPort, string speedPort, string address, int interval, object taskId)
        {
         
            // CreateOperation captures the current synchronization context, so events later run on
            // the thread or context that called this method.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);
            lock (UserStateToLifetime.SyncRoot)
            {
                // The check and the insert happen under one lock, so two calls with the same id
                // cannot both register it.
                if (UserStateToLifetime.Contains(taskId))
                {
                    throw new ArgumentException(Resources.ErrorTakId, "taskId");
                }

                UserStateToLifetime[taskId] = asyncOp;
            }
            WorkerRTUEventHandler workerDelegate = new WorkerRTUEventHandler(DogTagsWorker);
            // No callback or state is passed to BeginInvoke; the worker reports everything through
            // the AsyncOperation.
            workerDelegate.BeginInvoke(configPort, speedPort, address, interval, asyncOp, null, null);
            
        }

        /// <summary>
        /// TCP overload. It uses the same duplicate-id rule and lifetime table as the serial one,
        /// then starts the TCP worker on a pool thread.
        /// </summary>
        public virtual void DogTagsAsync(string ip,int tcpPort, string address, int interval, object taskId)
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
            WorkerTCPEventHandler workerDelegate = new WorkerTCPEventHandler(DogTagsWorker);
            workerDelegate.BeginInvoke(ip, tcpPort, address, interval, asyncOp, null, null);

        }

        /// <summary>
        /// Serial identification run. It sets up per-run state, builds the agent at the first rate,
        /// runs the step loop until Exit or cancel, and then disposes the agent.
        /// </summary>
        private void Identify(string configPort, string speedPort,string address, int interval, AsyncOperation asyncOp)
        {
            ProgressChangedEventArgs progress=null; 
            
            try
            {
                // Applies the configured culture to this pool thread so that the resource texts in
                // progress messages use that language.
                SetLanguage();
                _ConfigPort = configPort;
                // Per-run state is reset here, because the instance fields keep values from any
                // earlier run on the same object.
                _IsFinishSuccessful = false;
                _ProductionEquipmentVersion = null;
                _Retry = 0;
                // When the baud rate list exists, CompletionMethod replaces this value with the
                // rate that was in use when the run ended.
                _Speed = speedPort;
                _Interval = interval;
                _AsyncOp = asyncOp;
                _Step = DogTagsOperations.InitSession;

                // The speed index starts at the last enabled baud rate and counts down toward zero
                // on timeouts, so the fastest rate in the list is tried first and 4800 last. With
                // all six rates enabled the index starts at 5.
                _SpeedCounter = _Speeds.Items.Where(x => x.Enabled == true).ToList().Count - 1;
                // The agent opens at the rate named by the starting index, on the given port. A
                // timeout later makes the error handler replace it at the same or a lower rate.
                _AgentModbusRTU = new Infrastructure.Hardware.AgentModbus(_Speeds.Items.Where(x => x.Enabled == true).ToList()[_SpeedCounter].Name, configPort,  _Culture, _Log, _Path);
                 progress = new DogTagsProgressChangedEventArgs(Resources.InitAgentModus, false, 0, asyncOp.UserSuppliedState);
                asyncOp.Post(OnProgressReportDelegate, progress);
                // The handlers are attached after the agent is built and before the loop sends
                // anything, so no reply arrives before they are in place.
                _AgentModbusRTU.CompletedAgent += AgentModbus_CompletedAgent;
                _AgentModbusRTU.ErrorAgent += AgentModbus_ErrorAgent;
                
              
                // The loop only dispatches requests. Every sending step first moves _Step to
                // Sleep, and the agent's completed or error callback then sets the next step. The
                // loop spins through Sleep until a callback sets Exit or the task is canceled.
                while (_Step != DogTagsOperations.Exit && !TaskCanceled(asyncOp.UserSuppliedState))
                {
                    // Each sending case moves _Step off itself before sending, so the request goes
                    // out once even though the loop keeps spinning.
                    switch (_Step)
                    {
                        case DogTagsOperations.InitSession:
                            // _PreviousStep tells the callbacks which request a reply belongs to,
                            // so it must be set before the message is sent.
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            if (_Retry == 0)
                            {
                                // The session progress text includes the current rate name and is
                                // posted only on the first attempt, not after each retry.
                                progress = new DogTagsProgressChangedEventArgs(string.Format(Resources.InitSession, _Speeds.Items.Where(x => x.Enabled==true).ToList()[_SpeedCounter].Name), false, 0, asyncOp.UserSuppliedState);
                                asyncOp.Post(OnProgressReportDelegate, progress);
                            }
                           
                            // The first attempt sends the password truncated to LengthPassword
                            // characters. Substring throws if the password is shorter than that
                            // length; the outer catch then reports the exception message as an
                            // error.
                            _AgentModbusRTU.SendMessageDogTags(Convert.ToByte(address), Infrastructure.Resources.General.CommandInitSesion, _Password.Substring(0, int.Parse(Infrastructure.Resources.General.LengthPassword)),false, null);
                            break;
                            
                        case DogTagsOperations.InitSessionEncript:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            // Passwords longer than the encrypted length are rejected before
                            // sending. Shorter ones would make Substring throw, so only a password
                            // of exactly that length reaches the device.
                            if (_Password.Length > int.Parse(Infrastructure.Resources.General.LengthPasswordEncryt))
                            {
                                progress = new DogTagsProgressChangedEventArgs(Resources.WrongPassword, true, 0, _AsyncOp.UserSuppliedState);
                                _AsyncOp.Post(OnProgressReportDelegate, progress);
                                _Step = DogTagsOperations.Exit;
                            }
                            else
                            {                          
                                _AgentModbusRTU.SendMessageDogTags(Convert.ToByte(address), Infrastructure.Resources.General.CommandInitSesionEncrypt, _Password.Substring(0, int.Parse(Infrastructure.Resources.General.LengthPasswordEncryt)), false, null);
                            }
                            break;
                        // Sent after a successful session start. The reply's parsing and the
                        // choice of alias check or catalogue lookup happen in the completed
                        // callback.
                        case DogTagsOperations.DogTags:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;

                            progress = new DogTagsProgressChangedEventArgs(Resources.RequestIdentification, false, 0, asyncOp.UserSuppliedState);
                            asyncOp.Post(OnProgressReportDelegate, progress);
                            // The identification request carries no payload.
                            _AgentModbusRTU.SendMessageDogTags(Convert.ToByte(address), Infrastructure.Resources.General.CommandIdentify, null,false,null);
                            break;
                       
                        // Reached only when the catalogue entry asks for an alias check. The
                        // callback may replace the equipment name with the alias.
                        case DogTagsOperations.DogTagsAlias:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            _AgentModbusRTU.SendMessageDogTags(Convert.ToByte(address), Infrastructure.Resources.General.CommandEquipmentAlias, null, false, null);
                            break;
                        // Unlike the other steps, this one sends nothing to the device: it runs
                        // the catalogue lookup on the worker thread and always ends with Exit.
                        case DogTagsOperations.FindEquipment:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            // Equipment that is not in the production catalogue at all is reported
                            // as not supported without querying versions.
                            if (IoCFactory.Resolve<ISiComProductionEquipmentService>().FindProductionEquipmentByName(_EquipmentName) != null)
                            {
								bool IsVersions;
                                // The equipment service is resolved with the equipment name as
                                // key, so each equipment can supply its own version lookup.
                                IEquipmentService equipmentService = IoCFactory.Resolve<IEquipmentService>(_EquipmentName);
                                progress = new DogTagsProgressChangedEventArgs(Resources.RequestEquipment, false, 0, asyncOp.UserSuppliedState);
                                asyncOp.Post(OnProgressReportDelegate, progress);                                
                                // IsVersions reports whether any versions are known for this
                                // equipment. The RTU path retries with the generic "X.XX" versions
                                // only when the exact match fails, versions exist and the
                                // equipment allows a generic match.
                                _ProductionEquipmentVersion = equipmentService.FindProductionEquipmentVersion(_EquipmentName, _Model, _FirstVersion, _SecondVersion, _ThirdVersion, out IsVersions);
                                if (_ProductionEquipmentVersion == null)
                                {
                                    if (IsVersions)
                                    { 
                                        // The generic retry is taken only when the catalogue
                                        // entry's AllowGeneric is set; otherwise the failed exact
                                        // match stands.
                                        if (equipmentService.FindProductionEquipment(_EquipmentName).AllowGeneric)
                                        {
                                            progress = new DogTagsProgressChangedEventArgs(Resources.RequestGenericEquipment, false, 0, asyncOp.UserSuppliedState);
                                            asyncOp.Post(OnProgressReportDelegate, progress); 
                                            // The second lookup overwrites IsVersions, and that
                                            // result decides between the two failure messages
                                            // below.
                                            _ProductionEquipmentVersion = equipmentService.FindProductionEquipmentVersion(_EquipmentName, _Model, "X.XX", "X.XX", "X.XX", out IsVersions);
                                        }
                                    }                                
                                }                               
                                if (_ProductionEquipmentVersion != null)
                                {
                                    _IsFinishSuccessful = true;
                                    // A third version equal to IdentifierNoVersion is left out of
                                    // the message, so the text shows two parts, e.g. "1.02"
                                    // instead of "1.02.03".
                                    if (_ThirdVersion == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierNoVersion)
                                    {
                                        progress = new DogTagsProgressChangedEventArgs(Resources.SuccessfulEquipment + Infrastructure.Resources.General.Space + _FirstVersion + Infrastructure.Resources.General.SeparatorVersion + _SecondVersion, false, 0, asyncOp.UserSuppliedState);
                                    }
                                    else
                                    {
                                        progress = new DogTagsProgressChangedEventArgs(Resources.SuccessfulEquipment + Infrastructure.Resources.General.Space + _FirstVersion + Infrastructure.Resources.General.SeparatorVersion + _SecondVersion + Infrastructure.Resources.General.SeparatorVersion + _ThirdVersion, false, 0, asyncOp.UserSuppliedState);
                                    }
                                }
                                else
                                {
                                    // On the serial path both failure outcomes are posted with the
                                    // error flag set.
                                    if (IsVersions)
                                    {
                                        progress = new DogTagsProgressChangedEventArgs(Resources.SuccessfullNotEquipment, true, 0, asyncOp.UserSuppliedState);
                                    }
                                    else
                                        progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotSupported, true, 0, asyncOp.UserSuppliedState);
                                }                                
                            }
                            else
                            {
                                progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotSupported, true, 0, asyncOp.UserSuppliedState);
                            }
                             
                            // One message is posted for whichever outcome was chosen above.
                            asyncOp.Post(OnProgressReportDelegate, progress);
                            
                            _Step = DogTagsOperations.Exit;
                            break;
                        // No wait happens here, so the loop keeps checking _Step and the lifetime
                        // table until a callback or a cancel changes the result.
                        case DogTagsOperations.Sleep:
                            
                            break;
                        case DogTagsOperations.Exit:

                            break;
                    }

                }
                // Gives the last posted progress message time to be delivered before the agent is
                // torn down.
                Thread.Sleep(500);
                _AgentModbusRTU.Dispose();
              
            }
            catch (Exception Ex)
            {
                // Any exception from setup, sending or the catalogue lookup ends up here and is
                // posted as an error message, not rethrown.
                progress = new DogTagsProgressChangedEventArgs(Ex.Message, true, 0, asyncOp.UserSuppliedState);
                asyncOp.Post(OnProgressReportDelegate, progress);
                Thread.Sleep(500);
                // The agent may still be null when the failure happened before it was built, for
                // example in SetLanguage or the rate lookup.
                if(_AgentModbusRTU!=null)
                    _AgentModbusRTU.Dispose();
            
            }
            
        }


        /// <summary>
        /// TCP variant of the same state machine. It starts at IdentifyWifiProtocol so TCP links
        /// can first ask which wifi protocol type the device uses.
        /// </summary>
        private void Identify(string ip, int port, string address, int interval, AsyncOperation asyncOp)
        {
           
            // Builds one TCP agent for the given address, port and interval and runs the same step
            // loop. It adds the wifi protocol step and uses SendMesaggeProgress, which pauses
            // after each post.
            ProgressChangedEventArgs progress = null;

            try
            {
                SetLanguage();

                _Ip = ip;
                _Port = port;
                _IsFinishSuccessful = false;
                _ProductionEquipmentVersion = null;
                _Retry = 0;
                _Interval = interval;
                _AsyncOp = asyncOp;
                // The run starts at the wifi step, which either sends the query or moves straight
                // on to session start.
                _Step = DogTagsOperations.IdentifyWifiProtocol;

                // The TCP agent takes the interval as an argument; the serial agent's constructor
                // does not.
                _AgentModbusTCP = new Infrastructure.Hardware.AgentModbusTCP(ip, port, _Culture, interval, _Log, _Path);

                _AgentModbusTCP.CompletedAgent += AgentModbus_CompletedAgent;
                _AgentModbusTCP.ErrorAgent += AgentModbus_ErrorAgent;

                while (_Step != DogTagsOperations.Exit && !TaskCanceled(asyncOp.UserSuppliedState))
                {
                    switch (_Step)
                    {
                        case DogTagsOperations.IdentifyWifiProtocol:
                            // Only instances built with isTcp true send the wifi protocol query.
                            // Otherwise the dirty flag is cleared on both this object and the
                            // agent, and session start follows directly.
                            if (_IsTcp)
                            {
                                _PreviousStep = _Step;
                                _Step = DogTagsOperations.Sleep;
                                // The property and the field hold the same value, so writing
                                // either clears the flag before the query's reply sets it again.
                                WifiTypeDirty = false;
                                _AgentModbusTCP.WifiTypeDirty = false;
                                _AgentModbusTCP.SendMessage(Infrastructure.Resources.General.CommandIdentifyWifiProtocol, Convert.ToByte(address), null, null);
                            }
                            else
                            {
                                _Step = DogTagsOperations.InitSession;
                                _WifiTypeDirty = false;
                                _AgentModbusTCP.WifiTypeDirty = false;
                            }
                            break;
                        case DogTagsOperations.InitSession:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;                            
                            if (_Retry == 0)
                            {
                                SendMesaggeProgress(string.Format(Resources.InitSession, ip + Dalnonia.SICom.Infrastructure.Resources.General.SeparatorIp + port.ToString()), false, 100);
                            }
                            else
                            {
                                // Retries add the retry count to the address text, wrapped in the
                                // CharStartCounter and CharEndCounter characters.
                                SendMesaggeProgress(string.Format(Resources.InitSession, ip + Dalnonia.SICom.Infrastructure.Resources.General.SeparatorIp + port.ToString()+Infrastructure.Resources.General.Space+Infrastructure.Resources.General.CharStartCounter+Resources.Retry+_Retry.ToString()+Infrastructure.Resources.General.CharEndCounter), false, 100);
                            }
                           
                            // The same LengthPassword truncation as on the serial path applies, so
                            // a shorter password throws and the outer catch reports it.
                            _AgentModbusTCP.SendMessage(Infrastructure.Resources.General.CommandInitSesion, Convert.ToByte(address), _Password.Substring(0, int.Parse(Infrastructure.Resources.General.LengthPassword)), null);
                            break;

                        case DogTagsOperations.InitSessionEncript:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            // The encrypted step shows a retry message only on repeated attempts;
                            // the first attempt follows the plain one without a new message.
                            if (_Retry != 0)
                            {
                                SendMesaggeProgress(string.Format(Resources.InitSession, ip + Dalnonia.SICom.Infrastructure.Resources.General.SeparatorIp + port.ToString() + Infrastructure.Resources.General.Space + Infrastructure.Resources.General.CharStartCounter + Resources.Retry + _Retry.ToString() + Infrastructure.Resources.General.CharEndCounter), false, 100);
                            }
                            if (_Password.Length > int.Parse(Infrastructure.Resources.General.LengthPasswordEncryt))
                            {
                                progress = new DogTagsProgressChangedEventArgs(Resources.WrongPassword, true, 0, _AsyncOp.UserSuppliedState);
                                _AsyncOp.Post(OnProgressReportDelegate, progress);
                                _Step = DogTagsOperations.Exit;
                            }
                            else
                            {
                                _AgentModbusTCP.SendMessage(Infrastructure.Resources.General.CommandInitSesionEncrypt, Convert.ToByte(address), _Password.Substring(0, int.Parse(Infrastructure.Resources.General.LengthPasswordEncryt)), null);
                            }
                            break;
                        case DogTagsOperations.DogTags:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            // Each SendMesaggeProgress call here also pauses the worker for 100 ms
                            // after posting.
                            SendMesaggeProgress(Resources.RequestIdentification, false, 100);
                            _AgentModbusTCP.SendMessage(Infrastructure.Resources.General.CommandIdentify, Convert.ToByte(address), null, null);
                            break;

                        case DogTagsOperations.DogTagsAlias:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            _AgentModbusTCP.SendMessage(Infrastructure.Resources.General.CommandEquipmentAlias, Convert.ToByte(address), null, null);
                            break;
                        case DogTagsOperations.FindEquipment:
                            _PreviousStep = _Step;
                            _Step = DogTagsOperations.Sleep;
                            // Unlike the RTU path, a failed exact version match is not retried
                            // with generic versions, and the "not supported" outcomes are posted
                            // as non-error messages.
                            if (IoCFactory.Resolve<ISiComProductionEquipmentService>().FindProductionEquipmentByName(_EquipmentName) != null)
                            {
                                bool IsVersions;
                                IEquipmentService equipmentService = IoCFactory.Resolve<IEquipmentService>(_EquipmentName);
                                // The lookup flow matches the serial path up to the version query;
                                // the differences are covered in the comment above.
                                SendMesaggeProgress(Resources.RequestEquipment, false, 100);
                                _ProductionEquipmentVersion = equipmentService.FindProductionEquipmentVersion(_EquipmentName, _Model, _FirstVersion, _SecondVersion, _ThirdVersion ,out IsVersions);
                                // In this path _IsFinishSuccessful is set only when a version is
                                // found, which decides the Successful flag passed on completion.
                                if (_ProductionEquipmentVersion != null)
                                {
                                    _IsFinishSuccessful = true;
                                    if (_ThirdVersion == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierNoVersion)
                                    {
                                        SendMesaggeProgress(Resources.SuccessfulEquipment + Infrastructure.Resources.General.Space + _FirstVersion + Infrastructure.Resources.General.SeparatorVersion + _SecondVersion, false, 100);
                                    }
                                    else
                                    {
                                        SendMesaggeProgress(Resources.SuccessfulEquipment + Infrastructure.Resources.General.Space + _FirstVersion + Infrastructure.Resources.General.SeparatorVersion + _SecondVersion + Infrastructure.Resources.General.SeparatorVersion + _ThirdVersion, false, 100);
                                    }                                        
                                }
                                else
                                {
                                    // When versions exist but none matched, the message adds the
                                    // first two version parts reported by the device.
                                    if (IsVersions)
                                        SendMesaggeProgress(Resources.SuccessfullNotEquipment + Infrastructure.Resources.General.Space + _FirstVersion + Infrastructure.Resources.General.SeparatorVersion + _SecondVersion, false, 100);
                                    else
                                        SendMesaggeProgress(Resources.EquipmentNotSupported, false, 100);
                                }
                            }
                            else
                            {
                                SendMesaggeProgress(Resources.EquipmentNotSupported, false, 100);
                            }
                            // Catalogue lookup is the last step, so the loop ends after this pass.
                            _Step = DogTagsOperations.Exit;
                            break;
                        case DogTagsOperations.Sleep:

                            break;
                        case DogTagsOperations.Exit:

                            break;
                    }

                }
                // The agent is disposed on normal exit here with no delay before disposal. The
                // progress helper itself pauses after each post.
                _AgentModbusTCP.Dispose();
            } 
            catch (Exception ex)
            {
                // The helper posts the exception text as an error and pauses 500 ms before the
                // agent is disposed.
                SendMesaggeProgress(ex.Message, true, 500);
                                
                if(_AgentModbusTCP!=null)
                    _AgentModbusTCP.Dispose();
            }
        }
        
        
        /// <summary>
        /// Sets both the formatting and the UI culture of the calling thread. An unknown culture
        /// name makes the CultureInfo constructor throw; in Identify that happens inside the try
        /// and is reported as an error message.
        /// </summary>
        private void SetLanguage()
        {
             CultureInfo cultureInfo = new CultureInfo(_Culture);
                 
             Thread.CurrentThread.CurrentCulture = cultureInfo;
             Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        /// <summary>
        /// Posts a progress message, then blocks the calling thread for the given milliseconds. Any
        /// exception, such as _AsyncOp still being null, is ignored so that progress reporting
        /// never aborts the caller.
        /// </summary>
        private void SendMesaggeProgress(string message, bool error, int time)
        {
           try
           { 
                ProgressChangedEventArgs progress = null;
                // Reads _AsyncOp rather than taking the operation as an argument, so it reports
                // against whichever run set that field last.
                progress = new DogTagsProgressChangedEventArgs(message, error, 0, _AsyncOp.UserSuppliedState);
                _AsyncOp.Post(OnProgressReportDelegate, progress);
                // The pause blocks whichever thread called the helper, either the worker or an
                // agent callback thread.
                Thread.Sleep(time);
           }
           catch(Exception){}
        }
        /// <summary>
        /// Runs on the agent's thread and advances the state machine by reading _PreviousStep. It
        /// sets the culture again because this thread differs from the worker thread.
        /// </summary>
        private void AgentModbus_CompletedAgent(object sender, CompletedAgentEventArgs e)
        {   
            ProgressChangedEventArgs progress =null;
            SetLanguage();
            // Replies are matched to requests only by _PreviousStep, so a reply arriving after
            // another request has been sent is read as the answer to that newer request.
            switch (_PreviousStep)
            {
               
                    
                case DogTagsOperations.IdentifyWifiProtocol:
                    // A failed wifi query ends the run without posting a message.
                    if (e.Error == true)
                    {
                        _Step = DogTagsOperations.Exit;
                    }
                    else
                    {
                        // A first response value of 1 marks the wifi type as dirty. The flag is
                        // copied to the agent so that later messages use it.
                        if (Convert.ToInt32(e.ResponseList[0]) == 1)
                        {
                            _WifiTypeDirty = true;
                        }
                        else
                        {
                            _WifiTypeDirty = false;
                        }
                        // The agent gets the same flag so that later messages on this connection
                        // use the reported wifi type.
                        _AgentModbusTCP.WifiTypeDirty = _WifiTypeDirty;
                        _Step = DogTagsOperations.InitSession;
                    }
                   

                    break;
                case DogTagsOperations.InitSession:
                   
                    // A failed plain session start falls back to an encrypted session start
                    // instead of stopping. Success records identification type 1, and the
                    // encrypted route records 2.
                    if (e.Error == true)
                    {
                        // A plain session start that the device answers with an error is not
                        // counted in _Retry; only agent errors through the error handler are.
                        Thread.Sleep(500);
                        _Step = DogTagsOperations.InitSessionEncript;
                                               
                    }
                        
                    else
                    {
                        progress = new DogTagsProgressChangedEventArgs(Resources.SuccessfulInitSession, false, 0, _AsyncOp.UserSuppliedState);
                        _AsyncOp.Post(OnProgressReportDelegate, progress);
                        Thread.Sleep(500);
                        _Step = DogTagsOperations.DogTags;
                        // The identification type is recorded only on success, so a run that never
                        // opens a session keeps the earlier value.
                        _IdentificationType = 1;
                    }
                    break;

                case DogTagsOperations.InitSessionEncript:
                    
                    // A rejected encrypted start is reported as a wrong password and ends the run;
                    // there is no further fallback.
                    if (e.Error == true)
                    {
                        progress = new DogTagsProgressChangedEventArgs(Resources.WrongPassword, true, 0, _AsyncOp.UserSuppliedState);
                        _AsyncOp.Post(OnProgressReportDelegate, progress);
                        Thread.Sleep(500);
                        _Step = DogTagsOperations.Exit;
                    }
                    else
                    {
                        progress = new DogTagsProgressChangedEventArgs(Resources.SuccessfulInitSession, false, 0, _AsyncOp.UserSuppliedState);
                        _AsyncOp.Post(OnProgressReportDelegate, progress);
                        Thread.Sleep(500);
                        _Step = DogTagsOperations.DogTags;
                        _IdentificationType = 2;
                    }
                    break;
                case DogTagsOperations.DogTags:
                    // An error reply to the identification request is posted with the same
                    // wrong-password message and ends the run.
                    if (e.Error == true)
                    {
                        progress = new DogTagsProgressChangedEventArgs(Resources.WrongPassword, true, 0, _AsyncOp.UserSuppliedState);
                        _AsyncOp.Post(OnProgressReportDelegate, progress);
                        Thread.Sleep(500);
                        _Step = DogTagsOperations.Exit;
                    }
                    else
                    {
                        progress = new DogTagsProgressChangedEventArgs(Resources.SuccessfulIdentification, false, 0, _AsyncOp.UserSuppliedState);
                        _AsyncOp.Post(OnProgressReportDelegate, progress);
                        Thread.Sleep(500); 
                        // The first response string holds a four-character equipment name followed
                        // by the model. For example, "ABCD123" gives the name "ABCD" and the model
                        // "123". A string shorter than four characters makes Substring throw.
                        _Model = ((string)e.ResponseList[0]).Substring(4);
                        _EquipmentName = ((string)e.ResponseList[0]).Substring(0, 4);
                        // Version parts are read from response items 2, 3 and 4; item 1 is not
                        // read.
                        _FirstVersion = (string)e.ResponseList[2];
                        // A trailing ';' is removed from each version string. TrimEnd with an
                        // empty array trims whitespace first, so "1.02; " becomes "1.02". An empty
                        // version string makes the Substring index negative and throws.
                        if (_FirstVersion.TrimEnd(new char[0]).Substring(_FirstVersion.TrimEnd(new char[0]).Length - 1, 1) == ";")
                            _FirstVersion = _FirstVersion.TrimEnd(new char[0]).Substring(0, _FirstVersion.TrimEnd(new char[0]).Length - 1);

                        _SecondVersion = (string)e.ResponseList[3];
                        if (_SecondVersion.TrimEnd(new char[0]).Substring(_SecondVersion.TrimEnd(new char[0]).Length - 1, 1) == ";")
                            _SecondVersion = _SecondVersion.TrimEnd(new char[0]).Substring(0, _SecondVersion.TrimEnd(new char[0]).Length - 1);

                        _ThirdVersion = (string)e.ResponseList[4];
                        if (_ThirdVersion.TrimEnd(new char[0]).Substring(_ThirdVersion.TrimEnd(new char[0]).Length - 1, 1) == ";")
                            _ThirdVersion = _ThirdVersion.TrimEnd(new char[0]).Substring(0, _ThirdVersion.TrimEnd(new char[0]).Length - 1);

                        // Both descriptions use General.Separator, while progress messages join
                        // versions with General.SeparatorVersion.
                        EquipmentVersionDescription = _FirstVersion + Infrastructure.Resources.General.Separator + _SecondVersion;
                        EquipmentMainVersionDescription = _FirstVersion + Infrastructure.Resources.General.Separator + _SecondVersion;
                        // The catalogue is checked by name and flavour here. Equipment whose entry
                        // requires an alias check reads the alias before the version lookup.
                        SiComProductionEquipment productionEquipment = IoCFactory.Resolve<ISiComProductionEquipmentService>().FindProductionEquipmentByNameAndFlavour(_EquipmentName, _Flavour);
                        if (productionEquipment != null)
                        {
                            if (productionEquipment.CheckAlias == true)
                            {
                                _Step = DogTagsOperations.DogTagsAlias;
                            }
                            else
                            {
                                _Step = DogTagsOperations.FindEquipment;
                            }
                        }
                        else
                        {                            
                            // Equipment missing from the catalogue for this flavour ends the run
                            // here, before any alias or version lookup.
                            progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotSupported, true, 0, _AsyncOp.UserSuppliedState);
                            _AsyncOp.Post(OnProgressReportDelegate, progress);
                            _Step = DogTagsOperations.Exit;
                        }
                    }
                    break;
                case DogTagsOperations.DogTagsAlias:
                    // An alias read error does not stop identification. It posts an error message
                    // and then looks the equipment up under its own name.
                    if (e.Error == true)
                    {
                        // The alias failure is posted with the wrong-password message and a 200 ms
                        // pause, and the lookup continues with the original name.
                        progress = new DogTagsProgressChangedEventArgs(Resources.WrongPassword, true, 0, _AsyncOp.UserSuppliedState);
                        _AsyncOp.Post(OnProgressReportDelegate, progress);
                        Thread.Sleep(200);
                        _Step = DogTagsOperations.FindEquipment;
                    }
                    else
                    {
                        Thread.Sleep(500); 
                        _EquipmentAlias = (string)e.ResponseList[0];
                        // The alias is cut to at most four characters: "AB" stays "AB" and
                        // "ABCDEF" becomes "ABCD", matching the four-character names taken from
                        // the identification reply.
                        _EquipmentAlias = _EquipmentAlias.Substring(0, Math.Min(4, _EquipmentAlias.Length));
                        // The alias must itself be in the catalogue for this flavour; if not, the
                        // run ends as not supported even though the device name was found.
                        if (IoCFactory.Resolve<ISiComProductionEquipmentService>().FindProductionEquipmentByNameAndFlavour(_EquipmentAlias, _Flavour) != null)
                        {
                            // The alias replaces the name only when it differs and is not listed
                            // as an alias exception for this equipment.
                            if (IoCFactory.Resolve<ISiComProductionEquipmentAliasService>().FindProductionEquipmentAliasExceptionByName(_EquipmentName).Where(x => x.Alias == _EquipmentAlias).FirstOrDefault() == null &&
                                _EquipmentName != _EquipmentAlias)
                            {
                                _EquipmentName = _EquipmentAlias;
                            }

                            _Step = DogTagsOperations.FindEquipment;
                        }
                        else
                        {
                            progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotSupported, true, 0, _AsyncOp.UserSuppliedState);
                            _AsyncOp.Post(OnProgressReportDelegate, progress);
                            _Step = DogTagsOperations.Exit;
                        }

                    }                        
                    break;
                // Replies for any other step, such as a late reply after Exit, change nothing.
                default:
                    
                    break;
            }
        }

        /// <summary>
        /// Every agent error counts as one retry. On timeouts during session start, the same speed
        /// is tried until the counter reaches 2, then the next lower baud rate is used with the
        /// counter reset. When the speed index is already 0, the device is reported as not
        /// responding.
        /// </summary>
        private void AgentModbus_ErrorAgent(object sender, ErrorAgentEventArgs e)
        {
            // Handles agent errors on the agent's thread. Timeouts during either session start
            // lead to a retry or a lower speed, and every other error ends the run.
            ProgressChangedEventArgs progress = null;
            SetLanguage();
            // The counter goes up before any check, so the first error makes it 1 and the second
            // makes it 2.
            _Retry++; 
            if (e.Timeout == true)
            {
                switch (_PreviousStep)
                {
                    case DogTagsOperations.InitSession:
                        // On TCP links _SpeedCounter is never changed from its default of 0, so
                        // the first timeout during session start ends identification.
                        if ( _SpeedCounter == 0)
                        {
                            progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotResponse, true, 0, _AsyncOp.UserSuppliedState);
                            _AsyncOp.Post(OnProgressReportDelegate, progress);
                            Thread.Sleep(500);
                            _Step = DogTagsOperations.Exit;
                        }
                        else
                        {
                            // Trace with six enabled rates: the index starts at 5, the first
                            // timeout gives retry 1 and a new agent at the same rate, and the
                            // second gives retry 2, index 4 and retry 0. Each rate above index 0
                            // thus gets two attempts, and index 0 gets one before the run ends.
                            if (_Retry == 2)
                            {
                                if (_AgentModbusRTU != null)
                                {
                                    _Retry = 0;
                                    _SpeedCounter--;
                                    // Dispose is called before the handlers are detached, and a
                                    // fresh agent is built at the new speed. The pause gives the
                                    // serial port time to be released before it is reopened.
                                    _AgentModbusRTU.Dispose();
                                    _AgentModbusRTU.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent -= AgentModbus_ErrorAgent;
                                    Thread.Sleep(500);
                                    _AgentModbusRTU = new Infrastructure.Hardware.AgentModbus(_Speeds.Items.Where(x => x.Enabled == true).ToList()[_SpeedCounter].Name, _ConfigPort, _Culture, _Log, _Path);
                                    _AgentModbusRTU.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent += AgentModbus_ErrorAgent;
                                    _Step = DogTagsOperations.InitSession;
                                }
                                // Rebuilds a TCP agent with the stored address, port and interval.
                                // This branch leaves _Step unchanged.
                                if (_AgentModbusTCP != null)
                                {
                                    _AgentModbusTCP.Dispose();
                                    _AgentModbusTCP.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent -= AgentModbus_ErrorAgent;
                                    _AgentModbusTCP = new Infrastructure.Hardware.AgentModbusTCP(_Ip, _Port, _Culture, _Interval, _Log, _Path);
                                    _AgentModbusTCP.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent += AgentModbus_ErrorAgent;
                                    
                                }
                            }
                            else
                            {
                                // Below the retry limit the agent is rebuilt at the same rate and
                                // the same session start is tried again.
                                if (_AgentModbusRTU != null)
                                {
                                    _AgentModbusRTU.Dispose();
                                    _AgentModbusRTU.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent -= AgentModbus_ErrorAgent;
                                    Thread.Sleep(500);
                                    _AgentModbusRTU = new Infrastructure.Hardware.AgentModbus(_Speeds.Items.Where(x => x.Enabled == true).ToList()[_SpeedCounter].Name, _ConfigPort, _Culture, _Log, _Path);
                                    _AgentModbusRTU.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent += AgentModbus_ErrorAgent;
                                }
                                if (_AgentModbusTCP != null)
                                {
                                    _AgentModbusTCP.Dispose();
                                    _AgentModbusTCP.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent -= AgentModbus_ErrorAgent;
                                    _AgentModbusTCP = new Infrastructure.Hardware.AgentModbusTCP(_Ip, _Port, _Culture, _Interval, _Log, _Path);
                                    _AgentModbusTCP.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent += AgentModbus_ErrorAgent;
                                    
                                }
                                _Step = DogTagsOperations.InitSession;
                               
                            }
                                                     
                        }
                        break;
                // Timeouts during the encrypted start follow the same speed and retry rules but
                // retry the encrypted start, not the plain one.
                case DogTagsOperations.InitSessionEncript:
                        if (_SpeedCounter == 0)
                        {
                            progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotResponse, true, 0, _AsyncOp.UserSuppliedState);
                            _AsyncOp.Post(OnProgressReportDelegate, progress);
                            Thread.Sleep(500);
                            
                            _Step = DogTagsOperations.Exit;
                        }
                        else
                        {
                            if (_Retry == 2)
                            {
                                if (_AgentModbusRTU != null)
                                {
                                    _Retry = 0;
                                    _SpeedCounter--;
                                    _AgentModbusRTU.Dispose();
                                    _AgentModbusRTU.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent -= AgentModbus_ErrorAgent;
                                    Thread.Sleep(500);
                                    _AgentModbusRTU = new Infrastructure.Hardware.AgentModbus(_Speeds.Items.Where(x => x.Enabled == true).ToList()[_SpeedCounter].Name, _ConfigPort, _Culture, _Log, _Path);
                                    _AgentModbusRTU.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent += AgentModbus_ErrorAgent;
                                    _Step = DogTagsOperations.InitSessionEncript;
                                }
                                if (_AgentModbusTCP != null)
                                {
                                    _AgentModbusTCP.Dispose();
                                    _AgentModbusTCP.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent -= AgentModbus_ErrorAgent;
                                    _AgentModbusTCP = new Infrastructure.Hardware.AgentModbusTCP(_Ip, _Port, _Culture, _Interval, _Log, _Path);
                                    _AgentModbusTCP.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent += AgentModbus_ErrorAgent;

                                }
                            }
                            else
                            {
                                if (_AgentModbusRTU != null)
                                {
                                    _AgentModbusRTU.Dispose();
                                    _AgentModbusRTU.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent -= AgentModbus_ErrorAgent;
                                    Thread.Sleep(500);
                                    _AgentModbusRTU = new Infrastructure.Hardware.AgentModbus(_Speeds.Items.Where(x => x.Enabled == true).ToList()[_SpeedCounter].Name, _ConfigPort, _Culture, _Log, _Path);
                                    _AgentModbusRTU.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusRTU.ErrorAgent += AgentModbus_ErrorAgent;
                                }
                                if (_AgentModbusTCP != null)
                                {
                                    _AgentModbusTCP.Dispose();
                                    _AgentModbusTCP.CompletedAgent -= AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent -= AgentModbus_ErrorAgent;
                                    _AgentModbusTCP = new Infrastructure.Hardware.AgentModbusTCP(_Ip, _Port, _Culture, _Interval, _Log, _Path);
                                    _AgentModbusTCP.CompletedAgent += AgentModbus_CompletedAgent;
                                    _AgentModbusTCP.ErrorAgent += AgentModbus_ErrorAgent;

                                }
                                _Step = DogTagsOperations.InitSessionEncript;
                               
                            }

                        }
                        break;
                    // A timeout in any step other than session start ends the run. The serial path
                    // posts directly with a 500 ms pause, and the TCP path uses the helper with a
                    // 100 ms pause.
                    default:
                        if (_AgentModbusRTU != null)
                        {
                            progress = new DogTagsProgressChangedEventArgs(Resources.EquipmentNotResponse, true, 0, _AsyncOp.UserSuppliedState);
                            _AsyncOp.Post(OnProgressReportDelegate, progress);
                            Thread.Sleep(500);
                            _Step = DogTagsOperations.Exit;
                        }
                        else
                        {
                            SendMesaggeProgress(Resources.EquipmentNotResponse, true, 100);
                            _Step = DogTagsOperations.Exit;
                        }
                        break;
                }
               
            }
            else
            {
                // Errors other than timeouts always end identification, whatever step caused them.
                if (_AgentModbusRTU != null)
                {
                    // The agent's own error text is posted as the message, not a resource string.
                    progress = new DogTagsProgressChangedEventArgs(e.Message, true, 0, _AsyncOp.UserSuppliedState);
                    _AsyncOp.Post(OnProgressReportDelegate, progress);
                    Thread.Sleep(500);
                }
                else
                {
                    SendMesaggeProgress(e.Message, true, 500);
                }
               
                // The run ends whether or not the message could be posted.
                _Step = DogTagsOperations.Exit;
                
            } 
        }

        /// <summary>
        /// Forwards an agent's informational message as a non-error progress report.
        /// </summary>
        private void AgentModbus_ReportInfoAgent(object sender, InfoAgentEventArgs e)
        {
            ProgressChangedEventArgs progress = null;
            // Runs on the agent's thread, so the culture is set again before the message is
            // posted.
            SetLanguage();
            progress = new DogTagsProgressChangedEventArgs(e.Message, false, 0, _AsyncOp.UserSuppliedState);
            _AsyncOp.Post(OnProgressReportDelegate, progress);

        }

        #endregion Methods
    }
    
}
