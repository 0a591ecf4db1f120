using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Threading;
using Dalnonia.SICom.Infrastructure.Hardware.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Globalization;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    public partial class AgentModbus : IAgentModbus, IDisposable
    {
        private int _Interval;
        private System.Timers.Timer _Timer;
        private SerialPort _Port;
        private string _ErrorMessage;
        private string[] _Parameters;
        private ModbusProtocol _Modbus;
        private string _MessageName;
        private string _Observation;
        private ModbusMapCommand _ModbusMapCommand;
        private bool _Log;
        private string _Baudrate;
        private string _Culture;
        private int _ReplyHandled;

        public event EventHandler<ErrorAgentEventArgs> ErrorAgent;
        public event EventHandler<CompletedAgentEventArgs> CompletedAgent;

        /// <summary>
        /// configPort is a comma-separated list of port name, parity, data bits, stop bits,
        /// handshake and timeout interval in ms, e.g. "COM1,None,8,One,None,500". The baud rate is
        /// passed separately. Parsing and Open failures are rethrown to the caller, not reported
        /// through ErrorAgent.
        /// </summary>
        public AgentModbus(string baudrate, string configPort, string culture, bool log, string path)
        {
            try
            {
                _Log = log;
                _Modbus = new ModbusProtocol(culture);
                _Baudrate = baudrate;
                _Culture = culture;

                GetConfigItem(configPort);
                _Port = new SerialPort(GetPortName(), GetBaudRate(), GetPortParity(), GetDataBits(), GetPortStopBits());
                _Port.Handshake = GetPortHandshake();
                _Interval = GetInterval();

                if (_Port.IsOpen)
                {
                    // Puerto abierto, no se puede establecer conexión
                    if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(Resources.ErrorPortOpen, false, AgentModbusErrorType.PortOpen));
                }
                else
                {
                    // The timer measures silence on the line. Its Elapsed handler runs on a
                    // thread-pool thread.
                    _Timer = new System.Timers.Timer();
                    _Timer.Interval = _Interval;
                    _Timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
                    // ReadByte throws TimeoutException after 2 s without data, and
                    // Port_DataReceived reports that as ReceivingData.
                    _Port.ReadTimeout = 2000;
                    // A write blocked for 1 s throws, and the send methods report it as
                    // SendingData.
                    _Port.WriteTimeout = 1000;
                    _Port.ReadBufferSize = 8192;
                    _Port.ErrorReceived += new SerialErrorReceivedEventHandler(Port_ErrorReceived);
                    _Port.Encoding = new System.Text.ASCIIEncoding();
                    _Port.Open();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public AgentModbus() { }

        #region Methods

        /// <summary>
        /// Envia una petición con determinado mensaje al puerto.
        /// Si el parámetro ignoreResponse es true, no se espera respuesta
        /// de la petición y se lanza el evento CompletedAgent sin datos.
        /// Si ocurre un error se lanza el evento ErrorAgent.
        /// </summary>
        /// <param name="messageName">Nombre del mensaje</param>
        /// <param name="data">Información del mensaje</param>
        /// <param name="ignoreResponse">True -> si ignorar respuesta</param>
        /// <param name="equipmentName">Nombre del equipo</param>
        public void SendMessageDogTags(byte address, string messageName, object data, bool ignoreResponse, string equipmentName)
        {
            SetLanguage();

            try
            {
                _MessageName = messageName;
                byte[] bMessage = _Modbus.GenerateMessageWithoutMap(address, messageName, data, out _Observation, equipmentName);

                // Bytes left from an earlier exchange are dropped so they cannot be read as the
                // reply to this request.
                _Port.DiscardOutBuffer();//limpia buffer salida
                _Port.DiscardInBuffer();//limpia buffer entrada
                // Clears a break left set after a stream error in Port_DataReceived.
                _Port.BreakState = false;

                // Incluimos el evento de lectura si debemos de escuchar respueta
                if (!ignoreResponse)
                {
                    // Unlike SendMessage, this keeps whatever timer interval was last set, either
                    // the configured one or one extended by an earlier map command.
                    Interlocked.Exchange(ref _ReplyHandled, 0);
                    _Timer.Start();
                    // Each send that expects a reply adds the handler once. It is removed again on
                    // reply, timeout or port error, so a second send before that would attach it
                    // twice.
                    _Port.DataReceived += new SerialDataReceivedEventHandler(Port_DataReceived);
                }
                else
                {
                    // Removing a delegate that is not attached has no effect. This keeps
                    // unexpected bytes from starting a read.
                    _Port.DataReceived -= new SerialDataReceivedEventHandler(Port_DataReceived);
                }

                _Port.Write(bMessage, 0, bMessage.Length);

                // Generar evento de respuesta si se ha enviado sin respuesta
                if (ignoreResponse)
                {
                    // With no reply expected, completion is reported right after Write with a null
                    // response, and the timer is not started.
                    if (CompletedAgent != null) CompletedAgent(this, new CompletedAgentEventArgs(null, _Observation));
                }
            }
            catch (Exception e)
            {
                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(e.Message, false, AgentModbusErrorType.SendingData));
            }
        }

        /// <summary>
        /// Envia una petición con determinado mensaje al puerto.
        /// Si el parámetro ignoreResponse es true, no se espera respuesta
        /// de la petición y se lanza el evento CompletedAgent sin datos.
        /// Si ocurre un error se lanza el evento ErrorAgent.
        /// </summary>
        public void SendMessage(ModbusMapCommand mapCommand, byte address, object data, bool ignoreResponse, MapCommandExtension extension)
        {
            SetLanguage();

            try
            {
                // A null map command sends nothing and reports completion with Error true,
                // RequestWithoutCommand as the only item, and the name of the previous message.
                if (mapCommand != null)
                {
                    _ModbusMapCommand = mapCommand;
                    _MessageName = _ModbusMapCommand.Name;

                    byte[] bMessage = _Modbus.GenerateMessage(mapCommand, extension, address, data, out _Observation);

                    _Port.DiscardOutBuffer();//limpia buffer salida
                    _Port.DiscardInBuffer();//limpia buffer entrada
                    _Port.BreakState = false;

                    // Incluimos el evento de lectura si debemos de escuchar respueta
                    if (!ignoreResponse)
                    {
                        // The command's Timeout is added to the configured interval: an interval
                        // of 500 and a Timeout of 300 give 800 ms.
                        if (mapCommand.Timeout != null) _Timer.Interval = _Interval + mapCommand.Timeout.Value; else _Timer.Interval = _Interval;
                        Interlocked.Exchange(ref _ReplyHandled, 0);
                        _Timer.Start();
                        _Port.DataReceived += new SerialDataReceivedEventHandler(Port_DataReceived);
                    }
                    else
                    {
                        _Port.DataReceived -= new SerialDataReceivedEventHandler(Port_DataReceived);
                    }

                    _Port.Write(bMessage, 0, bMessage.Length);

                    // Generar evento de respuesta si se ha enviado sin respuesta
                    if (ignoreResponse)
                    {
                        if (CompletedAgent != null) CompletedAgent(this, new CompletedAgentEventArgs(null, _Observation));
                    }
                }
                else
                {
                    if (CompletedAgent != null)
                    {
                        List<object> response = new List<object>();
                        response.Add(Resources.RequestWithoutCommand);
                        CompletedAgent(this, new CompletedAgentEventArgs(response, true, _Observation, _MessageName, DateTime.Now));
                    }
                }
            }
            catch (Exception e)
            {
                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(e.Message, false, AgentModbusErrorType.SendingData));
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Limpia y asigna la información para la configuración del puerto.
        /// </summary> 
        /// <param name="configPort">Configuración del puerto para la creación del mensaje</param>
        private void GetConfigItem(string configPort)
        {
            // StringSplitOptions.None keeps empty fields, so field positions stay fixed even when
            // a value is blank. With fewer than six fields, the getters throw
            // IndexOutOfRangeException instead of ConfigPortException.
            _Parameters = configPort.Split(new string[] { "," }, StringSplitOptions.None);
        }

        /// <summary>
        /// Devuelve el nombre del puerto de la configuración.
        /// </summary>
        /// <returns>Nombre del puerto</returns>
        private string GetPortName()
        {
            if (!string.IsNullOrEmpty(_Parameters[0]))
            {
                return _Parameters[0];
            }
            else
            {
                // No se a establecido el puerto en la configuración
                throw new ConfigPortException(Resources.ErrorPortName);
            }
        }

        /// <summary>
        /// Devuelve la velocidad del puerto de la configuración.
        /// </summary>
        /// <returns>Velocidad del puerto</returns>
        private int GetBaudRate()
        {
            int bp = 0;
            // Any integer passes here. SerialPort rejects values of zero or less.
            if (int.TryParse(_Baudrate, out bp))
            {
                return bp;
            }
            else
            {
                // No se han establecido correctamente la velocidad
                throw new ConfigPortException(Resources.ErrorBaudRate);
            }
        }

        /// <summary>
        /// Devuelve la paridad del puerto de la configuración.
        /// </summary>
        /// <returns>Paridad del puerto</returns>
        private Parity GetPortParity()
        {
            // Enum.IsDefined is case-sensitive and checks names only, so the text must match the
            // enum name exactly ("None", not "none" or "0"), even though Parse ignores case.
            if (Enum.IsDefined(typeof(Parity), _Parameters[1]))
            {
                return (Parity)Enum.Parse(typeof(Parity), _Parameters[1], true);
            }
            else
            {
                // No se han establecido la paridad correctamente
                throw new ConfigPortException(Resources.ErrorParity);
            }
        }

        /// <summary>
        /// Devuelve los bits por datos del puerto de la configuración.
        /// </summary>
        /// <returns>Bits por datos del puerto</returns>
        private int GetDataBits()
        {
            int db = 0;
            if (int.TryParse(_Parameters[2], out db))
            {
                return db;
            }
            else
            {
                // No se han establecido los bits por datos correctamente
                throw new ConfigPortException(Resources.ErrorDataBits);
            }
        }

        /// <summary>
        /// Devuelve los bits de paradas del puerto de la configuración.
        /// </summary>
        /// <returns>Bits de paradas del puerto</returns>
        private StopBits GetPortStopBits()
        {
            // The same exact-name rule applies, e.g. "One" or "Two".
            if (Enum.IsDefined(typeof(StopBits), _Parameters[3]))
            {
                return (StopBits)Enum.Parse(typeof(StopBits), _Parameters[3], true);
            }
            else
            {
                // No se han establecido bits de parada correctamente
                throw new ConfigPortException(Resources.ErrorStopBits);
            }
        }

        /// <summary>
        /// Devuelve el control de flujo del puerto de la configuración.
        /// </summary>
        /// <returns>Handshake</returns>
        private Handshake GetPortHandshake()
        {
            // The same exact-name rule applies, e.g. "None" or "RequestToSend".
            if (Enum.IsDefined(typeof(Handshake), _Parameters[4]))
            {
                return (Handshake)Enum.Parse(typeof(Handshake), _Parameters[4], true);
            }
            else
            {
                // No se ha establecido control de flujo correctamente
                throw new ConfigPortException(Resources.ErrorHandshake);
            }
        }

        /// <summary>
        /// Devuelve el interfalo de tiempo en la configuración.
        /// </summary>
        /// <returns>Interfalo de tiempo</returns>
        private int GetInterval()
        {
            int it = 0;
            // The value becomes Timer.Interval, which throws for zero or less.
            if (int.TryParse(_Parameters[5], out it))
            {
                return it;
            }
            else
            {
                // No se ha establecido el intervalo de tiempo correctamente
                throw new ConfigPortException(Resources.ErrorInterval);
            }
        }

        /// <summary>
        /// Establece el lenguaje de las respuestas.
        /// </summary>
        private void SetLanguage()
        {
            // Port and timer handlers run on their own threads with their own culture. Every entry
            // point calls this first so Resources messages come out in the configured language.
            CultureInfo ci = new CultureInfo(_Culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
        #endregion

        #region Port

        /// <summary>
        /// Evento Port_DataReceived
        /// Puerto recibe datos
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads the whole reply byte by byte. The timer runs only while the input buffer is
            // empty, so the timeout counts silence between bytes, not total reply time.
            SetLanguage();

            bool error = false;
            bool timeError = false;
            int contEnd = 0;
            List<object> result = null;

            try
            {
                // A short pause lets more of the reply be buffered before the loop starts.
                Thread.Sleep(20);

                if (_Port.IsOpen)
                {
                    bool end = false;
                    List<byte> lMessage = new List<byte>();

                    while (!end && Thread.VolatileRead(ref _ReplyHandled) == 0)
                    {
                        // When no byte is waiting, CheckMessageEnd decides from what has been read
                        // whether the reply is complete or has failed.
                        if (_Port.BytesToRead == 0)
                        {
                            if (_Timer != null) _Timer.Start();

                            // Comprobar si es el final del mensaje
                            if (ModbusProtocol.CheckMessageEnd(contEnd, lMessage, out timeError)) end = true;
                        }
                        else
                        {
                            if (_Timer != null) _Timer.Stop();

                            if (_Port.IsOpen)
                            {
                                byte b = Convert.ToByte(_Port.ReadByte());
                                lMessage.Add(b);
                            }
                        }
                    }

                    if (_Timer != null) _Timer.Stop();

                    // The timeout has already been reported for this request.
                    if (Interlocked.CompareExchange(ref _ReplyHandled, 1, 0) != 0) return;

                    // After a stream error, a break is set and pending input is read and dropped
                    // before the buffers are cleared.
                    if (timeError)
                    {
                        _Port.BreakState = true;
                        _Port.ReadExisting();
                    }

                    if (_Port.IsOpen)
                    {
                        _Port.DiscardInBuffer();
                        _Port.DiscardOutBuffer();
                    }

                    // The handler is detached before any event is raised, so a handler that sends
                    // the next request attaches it afresh.
                    _Port.DataReceived -= new SerialDataReceivedEventHandler(Port_DataReceived);

                    if (!timeError)
                    {
                        // Comprobar el protocolo
                        result = _Modbus.CheckMessageRTU(lMessage, out error);
                    }

                    // The post-delay runs before the result events, so they are raised only after
                    // it. _ModbusMapCommand is left from the last SendMessage, so this also
                    // applies after SendMessageDogTags.
                    if (_ModbusMapCommand != null)
                    {
                        if (_ModbusMapCommand.SleepPostRTU != null)
                        {
                            Thread.Sleep(_ModbusMapCommand.SleepPostRTU.Value);
                        }
                    }


                    // A stream error goes to ErrorAgent with Timeout false. Otherwise
                    // CompletedAgent carries the parsed result and the protocol error flag.
                    if (timeError)
                    {
                        if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(Resources.ErrorStream, false, AgentModbusErrorType.ReceivingData));
                    }
                    else
                    {
                        if (CompletedAgent != null) CompletedAgent(this, new CompletedAgentEventArgs(result, error, _Observation, _MessageName, DateTime.Now));
                    }
                }
            }
            catch (Exception ex)
            {
                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(ex.Message, false, AgentModbusErrorType.ReceivingData));
            }
        }

        /// <summary>
        /// Evento Port_ErrorReceived
        /// Puerto recibe un error
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SerialErrorReceivedEventArgs</param>
        private void Port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // A line error abandons the current request: buffers are cleared, the read handler is
            // removed and the timer is stopped before the error is reported.
            SetLanguage();

            if (_Port.IsOpen)
            {
                _Port.DiscardInBuffer();
                _Port.DiscardOutBuffer();
            }

            _Port.DataReceived -= new SerialDataReceivedEventHandler(Port_DataReceived);
            _ErrorMessage = Resources.ErrorSerialPort;

            if (_Timer != null) _Timer.Stop();

            if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(_ErrorMessage, false, AgentModbusErrorType.SerialPort));
        }

        #endregion

        #region Timer

        /// <summary>
        /// Evento Timer_Elapsed
        /// Fin del timeout
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ElapsedEventArgs</param>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // In this class this is the only ErrorAgent raised with Timeout true.
            SetLanguage();

            // The reader has already finished this request.
            if (Interlocked.CompareExchange(ref _ReplyHandled, 1, 0) != 0) return;

            if (_Port.IsOpen)
            {
                _Port.DiscardInBuffer();
                _Port.DiscardOutBuffer();
            }

            _Port.DataReceived -= new SerialDataReceivedEventHandler(Port_DataReceived);
            _ErrorMessage = Resources.ErrorTimeout;

            if (_Timer != null) _Timer.Stop();

            if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(_ErrorMessage, true, AgentModbusErrorType.Timeout));
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Cierra el puerto.
        /// </summary>
        public void Dispose()
        {
            // Call the Dispose method with true to inform that the resources should be freed.
            Dispose(true);
            // Suppress the Finalize operation because we don't want to allow
            // the base-class destructors to be executed when we return.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Destructor de la clase.
        /// </summary>
        ~AgentModbus()
        {
            // Call Dispose with false since we're in the
            // destructor and should not reference other objects.
            Dispose(false);
        }
        /// <summary>
        /// Cierra el puerto.
        /// </summary>
        /// <param name="disposing">Indica si se van a liberar recursos.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Exceptions while closing are swallowed so Dispose never throws. The finalizer path
            // releases nothing.
            try
            {
                // Check whether Dispose has been called.
                if (disposing)
                {
                    if (_Timer != null) _Timer.Dispose();
                    if (_Port.IsOpen) _Port.Close();
                    _Port.Dispose();
                }
            }
            catch { }
        }

        #endregion
    }
}
