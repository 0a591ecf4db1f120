// Stand-in for the protection relay on its Modbus TCP port: a Modbus TCP slave on 127.0.0.1 that
// answers function 03 (read holding registers) and 16 (write multiple registers) from a
// RegisterImage, as the image serves reads (records by index) and takes writes (password, stored
// blocks). Writes persist in memory for the run. Addresses outside the image, and writes that it
// refuses, get exception replies (0x83 / 0x90, code 02); other functions get code 01. While the
// image's WiFi protocol flag holds 1, every reply is escaped as the relay's WiFi link does it
// (0x30 -> 0x30 0x29, 0x7F -> 0x30 0x1E), the form that the TCP agent un-escapes in its "WiFi" mode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RelaySlave
{
    public class ModbusSlave : IDisposable
    {
        #region Fields

        private readonly RegisterImage _Image;
        private readonly TcpListener _Listener;
        private readonly List<TcpClient> _Clients = new List<TcpClient>();
        private volatile bool _Running;

        #endregion

        #region Constructors

        /// <summary>
        /// Port 0 takes a free port; Port tells which once started.
        /// </summary>
        public ModbusSlave(RegisterImage image, int port)
        {
            _Image = image;
            _Listener = new TcpListener(IPAddress.Loopback, port);
        }

        #endregion

        #region Properties

        public int Port
        {
            get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Receives one line per request when set.
        /// </summary>
        public TextWriter Log { get; set; }

        #endregion

        #region Methods

        public void Start()
        {
            _Listener.Start();
            _Running = true;
            var thread = new Thread(AcceptLoop) { IsBackground = true, Name = "RelaySlave accept" };
            thread.Start();
        }

        public void Dispose()
        {
            _Running = false;
            _Listener.Stop();
            lock (_Clients)
            {
                foreach (var client in _Clients) client.Close();
                _Clients.Clear();
            }
        }

        #endregion

        #region Connections

        private void AcceptLoop()
        {
            while (_Running)
            {
                TcpClient client;
                try
                {
                    client = _Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                lock (_Clients) _Clients.Add(client);
                var thread = new Thread(() => Serve(client)) { IsBackground = true, Name = "RelaySlave client" };
                thread.Start();
            }
        }

        /// <summary>
        /// Serves one connection until the master closes it: reads a request (MBAP header and PDU),
        /// answers it with one send.
        /// </summary>
        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                var header = new byte[7];

                while (_Running && ReadExactly(stream, header, 7))
                {
                    var length = (header[4] << 8) | header[5];
                    if (length < 2) break;
                    var pdu = new byte[length - 1];
                    if (!ReadExactly(stream, pdu, pdu.Length)) break;

                    var reply = Answer(pdu);

                    var frame = new byte[7 + reply.Length];
                    frame[0] = header[0];
                    frame[1] = header[1];
                    frame[4] = (byte)((reply.Length + 1) >> 8);
                    frame[5] = (byte)(reply.Length + 1);
                    frame[6] = header[6];
                    Array.Copy(reply, 0, frame, 7, reply.Length);

                    if (_Image.EscapeReplies) frame = Escape(frame);
                    client.Client.Send(frame);
                }
            }
            catch (Exception e)
            {
                if (Log != null) Log.WriteLine("connection ended: " + e.Message);
            }
            finally
            {
                lock (_Clients) _Clients.Remove(client);
                client.Close();
            }
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            var offset = 0;
            while (offset < count)
            {
                var read = stream.Read(buffer, offset, count - offset);
                if (read <= 0) return false;
                offset += read;
            }
            return true;
        }

        #endregion

        #region Modbus

        /// <summary>
        /// Builds the reply PDU for a request PDU.
        /// </summary>
        internal byte[] Answer(byte[] pdu)
        {
            var function = pdu[0];
            var address = pdu.Length >= 5 ? (pdu[1] << 8) | pdu[2] : 0;
            var quantity = pdu.Length >= 5 ? (pdu[3] << 8) | pdu[4] : 0;
            byte[] reply;

            switch (function)
            {
                case 0x03:
                    if (pdu.Length != 5 || quantity < 1 || quantity > 125)
                    {
                        reply = Exception(function, 0x03);
                        break;
                    }
                    ushort[] values;
                    if (!_Image.TryServe(address, quantity, out values))
                    {
                        reply = Exception(function, 0x02);
                        break;
                    }
                    reply = new byte[2 + 2 * quantity];
                    reply[0] = 0x03;
                    reply[1] = (byte)(2 * quantity);
                    for (var i = 0; i < quantity; i++)
                    {
                        reply[2 + 2 * i] = (byte)(values[i] >> 8);
                        reply[3 + 2 * i] = (byte)values[i];
                    }
                    break;

                case 0x10:
                    if (pdu.Length < 6 || quantity < 1 || quantity > 123 || pdu[5] != 2 * quantity || pdu.Length != 6 + pdu[5])
                    {
                        reply = Exception(function, 0x03);
                        break;
                    }
                    var written = new ushort[quantity];
                    for (var i = 0; i < quantity; i++)
                    {
                        written[i] = (ushort)((pdu[6 + 2 * i] << 8) | pdu[7 + 2 * i]);
                    }
                    if (!_Image.TryWrite(address, written))
                    {
                        reply = Exception(function, 0x02);
                        break;
                    }
                    reply = new byte[5];
                    Array.Copy(pdu, 0, reply, 0, 5);
                    break;

                default:
                    reply = Exception(function, 0x01);
                    break;
            }

            if (Log != null)
            {
                Log.WriteLine("fn {0:X2} address 0x{1:X4} quantity {2} -> {3}", function, address, quantity,
                    (reply[0] & 0x80) != 0 ? "exception " + reply[1].ToString("X2") : "ok");
            }
            return reply;
        }

        private static byte[] Exception(byte function, byte code)
        {
            return new byte[] { (byte)(function | 0x80), code };
        }

        /// <summary>
        /// The WiFi link's escaping: 0x30 becomes 0x30 0x29 and 0x7F becomes 0x30 0x1E.
        /// </summary>
        internal static byte[] Escape(byte[] frame)
        {
            var escaped = new List<byte>(frame.Length);
            foreach (var b in frame)
            {
                if (b == 0x30)
                {
                    escaped.Add(0x30);
                    escaped.Add(0x29);
                }
                else if (b == 0x7F)
                {
                    escaped.Add(0x30);
                    escaped.Add(0x1E);
                }
                else
                {
                    escaped.Add(b);
                }
            }
            return escaped.ToArray();
        }

        #endregion
    }
}
