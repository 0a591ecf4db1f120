using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.IO.Ports;
using System.Threading;
using Dalnonia.SICom.Infrastructure.Hardware.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Globalization;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    public partial class AgentModbusTCP : IAgentModbus, IDisposable, IAgentModbusExtended
    {
        /// <summary>
        /// Modbus TCP client over one connection. Each request carries the current _Transaction
        /// number, and a reply is accepted only if its header carries the same number.
        /// </summary>
        private System.Timers.Timer _Timer;
        private Socket _Socket;
        private string _ErrorMessage;
        private ModbusProtocol _Modbus;
        private string _MessageName;
        private ModbusMapCommand _ModbusMapCommand;
        private bool _Log;
        private string _Culture;
        private string _Guid;
        private int _Interval;
        /// <summary>
        /// A reply is taken from a single receive of up to 512 bytes.
        /// </summary>
        private byte[] _BytesReceived = new byte[512];
        private byte[] _BytesReceivedProcessed = new byte[512];
        /// <summary>
        /// Being a ushort, incrementing past 65535 wraps to 0.
        /// </summary>
        private ushort _Transaction = 1;
        /// <summary>
        /// True while a BeginReceive is outstanding, so no second receive is started over it.
        /// </summary>
        private volatile bool _Receiving;

        public bool WifiTypeDirty
        {
            get { return _WifiTypeDirty; }
            set { _WifiTypeDirty = value; }
        }

        /// <summary>
        /// This defaults to true, so received bytes go through ProcessBytesReceived unless a caller
        /// clears it.
        /// </summary>
        private bool _WifiTypeDirty = true;

        public event EventHandler<ErrorAgentEventArgs> ErrorAgent;
        public event EventHandler<CompletedAgentEventArgs> CompletedAgent;
        public event EventHandler RepeatRequestAgent;

        /// <summary>
        /// IPAddress.Parse needs a literal address, not a host name. Connect is synchronous, and
        /// any failure is rethrown to the caller.
        /// </summary>
        public AgentModbusTCP(string ip, int tcpPort, string culture, int interval, bool log, string path)
        {
            try
            {
                _Log = log;
                _Modbus = new ModbusProtocol(culture);
                _Culture = culture;

                _Interval = interval;

                _Socket = new Socket(IPAddress.Parse(ip).AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // These timeouts govern synchronous Send only. BeginReceive ignores them, so the
                // reply timeout comes from _Timer.
                _Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 1000);
                _Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
                _Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, 1);
                _Socket.Connect(new IPEndPoint(IPAddress.Parse(ip), tcpPort));
                    
                _Timer = new System.Timers.Timer();
                _Timer.Interval = interval;
                _Timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Methods

        public void SendMessage(string messageName, int address, object data, string equipmentName)
        {
            SetLanguage();

            try
            {
                _MessageName = messageName;

                if (_Socket != null)
                {
                    if (_Socket.Connected)
                    {
                        _Modbus.IsTcp = true;
                        // The number is set into the request here. It is advanced only when a
                        // reply, timeout or exception ends the exchange.
                        _Modbus.Transaction = _Transaction;

                        byte[] bMessage = _Modbus.GenerateMessage(address, messageName, data, equipmentName);

                        // Comienza timeout
                        _Timer.Start();

                        // The Guid must be set before BeginReceive and is passed as its state.
                        // Socket_DataReceived drops any callback whose state is not the latest
                        // Guid. A fresh buffer and receive are made only when no receive is
                        // pending; otherwise the pending receive, which writes into the current
                        // array, takes the reply.
                        if (!_Receiving)
                        {
                            _BytesReceived = new byte[512];
                            _Receiving = true;
                            _Guid = Guid.NewGuid().ToString();
                            _Socket.BeginReceive(_BytesReceived, 0, _BytesReceived.Length, SocketFlags.None, Socket_DataReceived, _Guid);
                        }

                        _Socket.Send(bMessage);
                    }
                    else
                    {
                        _ErrorMessage = Resources.ErrorPortOpen;
                        if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(_ErrorMessage, false, AgentModbusErrorType.SendingData));
                    }
                }
            }
            catch (Exception e)
            {
                if (_Timer != null) _Timer.Stop();

                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(e.Message, false, AgentModbusErrorType.SendingData));
            }
        }

        public void SendMessage(ModbusMapCommand mapCommand, int address, object data, MapCommandExtension extension)
        {
            SetLanguage();

            try
            {
                if (mapCommand != null)
                {
                    _ModbusMapCommand = mapCommand;
                    _MessageName = _ModbusMapCommand.Name;

                    // With no connected socket nothing is sent and no event is raised.
                    if (_Socket != null && _Socket.Connected)
                    {
                        _Modbus.IsTcp = true;
                        _Modbus.Transaction = _Transaction;

                        byte[] bMessage = _Modbus.GenerateMessage(mapCommand, extension, address, data);

                        // Here a nonzero command Timeout replaces the interval instead of adding
                        // to it. With an interval of 500, a Timeout of 300 gives 300 ms, while
                        // null or 0 gives 500.
                        if (mapCommand.Timeout != null && mapCommand.Timeout.Value != 0) _Timer.Interval = mapCommand.Timeout.Value; else _Timer.Interval = _Interval;

                        // Comienza timeout
                        _Timer.Start();

                        if (!_Receiving)
                        {
                            _BytesReceived = new byte[512];
                            _Receiving = true;
                            _Guid = Guid.NewGuid().ToString();
                            _Socket.BeginReceive(_BytesReceived, 0, _BytesReceived.Length, SocketFlags.None, Socket_DataReceived, _Guid);
                        }

                        _Socket.Send(bMessage);
                    }
                }
            }
            catch (Exception e)
            {
                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(e.Message, false, AgentModbusErrorType.SendingData));
            }
        }

        public void Close()
        {
            // Disconnect(true) allows reuse, but Close releases the socket, so this instance
            // cannot send again.
            _Socket.Disconnect(true);
            _Socket.Close();
        }

        /// <summary>
        /// Establece el lenguaje de las respuestas.
        /// </summary>
        private void SetLanguage()
        {
            CultureInfo ci = new CultureInfo(_Culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Collapses two-byte pairs starting with 0x30 into one byte: 0x30 0x1E becomes 0x7F and
        /// 0x30 0x29 becomes 0x30. Bytes not starting such a pair are copied unchanged. For
        /// example, 01 30 29 02 becomes 01 30 02, so the output is one byte shorter per pair and
        /// the tail stays zero.
        /// </summary>
        private void ProcessBytesReceived()
        {
            _BytesReceivedProcessed = new byte[512];
            int counter = 0;

            for (int i = 0; i < _BytesReceived.Length; i++ )
            {
                byte b = _BytesReceived[i];

                if (b == 0x30)
                {
                    i++;
                    byte next = _BytesReceived[i];

                    if (next == 0x1e)
                    {
                        _BytesReceivedProcessed[counter] = 0x7f;
                    }

                    if (next == 0x29)
                    {
                        _BytesReceivedProcessed[counter] = 0x30;
                    }
                }
                else
                {
                    _BytesReceivedProcessed[counter] = b;
                }
                counter++;
            }
        }

        #endregion

        #region Port

        private void Socket_DataReceived(IAsyncResult result)
        {
            _Receiving = false;
            // Callbacks from superseded receives end here without touching the buffers or the
            // transaction counter.
            if (result.AsyncState.ToString() == _Guid)
            {
                SetLanguage();

                bool error = false;
                List<object> lResult = null;

                try
                {
                    int received = _Socket.EndReceive(result);
                    // The timer is stopped first so a timeout is not reported for a reply that has
                    // arrived.
                    if (_Timer != null) _Timer.Stop();

                    if (_WifiTypeDirty)
                    {
                        ProcessBytesReceived();
                    }
                    else
                    {
                        _BytesReceivedProcessed = _BytesReceived;
                    }

                    // The Modbus TCP header holds transaction id (bytes 0-1), protocol id (2-3)
                    // and length (4-5), all big-endian. The bytes are swapped because BitConverter
                    // reads little-endian on little-endian hosts, so 00 07 gives 7.
                    if (_Transaction == BitConverter.ToUInt16(new byte[2] { _BytesReceivedProcessed[1], _BytesReceivedProcessed[0] }, 0))
                    {
                        // Comprobar mensaje de rechazo por error en write
                        ushort length = BitConverter.ToUInt16(new byte[2] { _BytesReceivedProcessed[5], _BytesReceivedProcessed[4] }, 0);
                        // The length field counts the bytes after the 6-byte header and must fit
                        // both what was received and the buffer. For example, header 00 07 00 00
                        // 00 06 with 12 bytes received copies bytes 6 to 11.
                        if (received < 6 || length > received - 6 || length > _BytesReceivedProcessed.Length - 6)
                        {
                            _Transaction++;

                            // Lanzar error
                            if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(Resources.ErrorStream, false, AgentModbusErrorType.ReceivingData));
                            return;
                        }
                        byte[] msgReceived = new byte[length];
                        Array.Copy(_BytesReceivedProcessed, 6, msgReceived, 0, length);

                        lResult = _Modbus.CheckMessageTCP(new List<byte>(msgReceived), out error);

                        if (error)
                        {
                            // Error texts are compared with Resources strings, which follow the
                            // thread culture set by SetLanguage. Any error other than the two
                            // rejections raises RepeatRequestAgent without advancing _Transaction,
                            // so the repeated request reuses the same number, as does a
                            // transaction mismatch.
                            if (lResult[0].ToString() == Resources.ErrorNackWrite)
                            {
                                // A write or read rejection still ends the exchange: the
                                // transaction advances and CompletedAgent reports it with Error
                                // true.
                                _Transaction++;
                                // Si el error es write, propagamos para que continue la secuencia...
                                // Write Command message
                                // Function Code 0x8c err
                                // Except Code 0x5
                                // Acknowledge Response message

                                if (CompletedAgent != null) CompletedAgent(this, new CompletedAgentEventArgs(lResult, error, null, _MessageName, DateTime.Now));
                            }
                            else if (lResult[0].ToString() == Resources.ErrorNackRead)
                            {
                                _Transaction++;
                                // Si el error es read, propagamos mensaje de error
                                // Read Messages
                                // Function Code 0x83/0x85 err
                                // Except Code 0x5
                                // Acknowledge Response Messages
                                if (CompletedAgent != null) CompletedAgent(this, new CompletedAgentEventArgs(lResult, error, null, _MessageName, DateTime.Now));
                            }
                            else
                            {
                                // el circuito responde con errores incoherentes, por lo que lanzamos evento de reintento de mensaje.
                                if (RepeatRequestAgent != null) RepeatRequestAgent(this, new EventArgs());
                            }
                        }
                        else
                        {
                            _Transaction++;
                            if (CompletedAgent != null)
                            {
                                CompletedAgent(this, new CompletedAgentEventArgs(lResult, error, null, _MessageName, DateTime.Now));
                            }
                        }
                    }
                    else if ((short)(_Transaction - BitConverter.ToUInt16(new byte[2] { _BytesReceivedProcessed[1], _BytesReceivedProcessed[0] }, 0)) > 0)
                    {
                        // A late reply to a request that timed out: the receive waits on for the
                        // reply to the current request.
                        _Receiving = true;
                        _BytesReceived = new byte[512];
                        if (_Timer != null) _Timer.Start();
                        _Socket.BeginReceive(_BytesReceived, 0, _BytesReceived.Length, SocketFlags.None, Socket_DataReceived, _Guid);
                    }
                    else
                    {
                        // el circuito responde con errores incoherentes, por lo que lanzamos evento de reintento de mensaje.
                        if (RepeatRequestAgent != null) RepeatRequestAgent(this, new EventArgs());
                    }
                }
                catch (Exception e)
                {
                    // An exception also ends the exchange, so the next request gets a new number.
                    _Transaction++;

                    // Lanzar error
                    if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(e.Message, false, AgentModbusErrorType.ReceivingData));
                }
            }
        }

        private void Socket_Disconected(IAsyncResult result)
        {
            SetLanguage();

            _Socket.Close();

            _ErrorMessage = Resources.ErrorTcpPort;
            if (_Timer != null) _Timer.Stop();

            // Lanzar error
            if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(_ErrorMessage, false, AgentModbusErrorType.TcpPort));
        }

        #endregion

        #region Timer

        /// <summary>
        /// Timer
        /// Fin del timeout
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ElapsedEventArgs</param>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Advancing the transaction makes a late reply to the timed-out request fail the
                // check in Socket_DataReceived, which passes it over and waits on. Timeout in the
                // event args is false here, so callers must check TypeError.
                SetLanguage();

                _ErrorMessage = Resources.ErrorTimeout;
                _Transaction++;

                if (_Timer != null) _Timer.Stop();

                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(_ErrorMessage, false, AgentModbusErrorType.Timeout));
            }
            catch { }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // Call the Dispose method with true to inform that the resources should be freed.
            Dispose(true);
            // Suppress the Finalize operation because we don't want to allow
            // the base-class destructors to be executed when we return.
            GC.SuppressFinalize(this);
        }

        ~AgentModbusTCP()
        {
            // Call Dispose with false since we're in the
            // destructor and should not reference other objects.
            Dispose(false);
        }

        /// <summary>
        /// Exceptions during shutdown are swallowed so Dispose never throws. The finalizer path
        /// releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Check whether Dispose has been called.
                if (disposing)
                {
                    if (_Timer != null) _Timer.Dispose();
                    if (_Socket != null)
                    {
                        if (_Socket.Connected)
                        {
                            _Socket.Disconnect(true);
                            _Socket.Close();
                        }
                        _Socket.Dispose();
                    }
                }
            }
            catch { }
        }

        #endregion
    }
}
