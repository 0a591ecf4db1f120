/*
 * Tests drive the TCP agent against an in-process Modbus slave loaded from a register image, or
 * against a bare TcpListener peer whose replies are written by hand. Read and Write build the map
 * commands the agent sends. Exchange sends one request and blocks until the agent raises one of
 * its three events. The hand-driven tests control exactly which bytes come back, so they can check
 * timeouts, stale replies and transaction id mismatches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using RelaySlave;
using Xunit;

namespace Hardware.Tests
{
    /// <summary>
    /// The TCP agent against the relay stand-in, the way DogTags and the engine drive it: one
    /// request, then wait for CompletedAgent or ErrorAgent.
    /// </summary>
    public class AgentModbusTcpTests
    {
        /// <summary>
        /// Culture name passed to every agent the tests create.
        /// </summary>
        private const string Culture = "en-US";

        /// <summary>
        /// Builds a function 3 read: the address is split into AddrHigh and AddrLow, and the
        /// register count goes only into NumLow, so it must fit a byte. For example, Read(0x0100,
        /// 4, ...) gives AddrHigh 0x01, AddrLow 0x00 and NumBytes 8. Each stream tuple is the first
        /// byte, the last byte and the operation code of one decoded value.
        /// </summary>
        internal static ModbusMapCommand Read(int address, int registers, params Tuple<int, int, int>[] streams)
        {
            var command = new ModbusMapCommand
            {
                Name = "Read", AddrHigh = (byte)(address >> 8), AddrLow = (byte)address,
                NumHigh = 0, NumLow = (byte)registers, NumBytes = 2 * registers,
                ModbusMapFunction = new ModbusMapFunction { Function = 3 }
            };
            // Each stream adds one entry to the agent's ResponseList, in this order.
            foreach (var s in streams)
            {
                command.ModbusMapCommandReadStreams.Add(new ModbusMapCommandReadStream
                {
                    FirstBytePosition = s.Item1, LastBytePosition = s.Item2,
                    ModbusMapOperation = new ModbusMapOperation { Operation = s.Item3 }
                });
            }
            return command;
        }

        /// <summary>
        /// Builds a function 16 write; the operation code tells the agent how to turn the data
        /// string passed to SendMessage into register words.
        /// </summary>
        internal static ModbusMapCommand Write(int address, int registers, int operation)
        {
            return new ModbusMapCommand
            {
                Name = "Write", AddrHigh = (byte)(address >> 8), AddrLow = (byte)address,
                NumHigh = 0, NumLow = (byte)registers, NumBytes = 2 * registers,
                ModbusMapFunction = new ModbusMapFunction { Function = 16 },
                ModbusMapOperation = new ModbusMapOperation { Operation = operation }
            };
        }

        /// <summary>
        /// RegisterImage.Load takes a path, so the image text is first written to a temp file; the
        /// slave is started before it is returned so the agent can connect to its Port.
        /// </summary>
        private static ModbusSlave StartSlave(string image)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, image);
            var slave = new ModbusSlave(RegisterImage.Load(path), 0);
            slave.Start();
            return slave;
        }

        /// <summary>
        /// Sends one request and returns the event it ends with (CompletedAgentEventArgs,
        /// ErrorAgentEventArgs, or the plain EventArgs of RepeatRequestAgent).
        /// </summary>
        private static EventArgs Exchange(AgentModbusTCP agent, Action send)
        {
            // Holds whichever event arrives first; done is set by any of the three handlers.
            EventArgs result = null;
            var done = new ManualResetEventSlim();
            EventHandler<CompletedAgentEventArgs> completed = (s, e) => { result = e; done.Set(); };
            EventHandler<ErrorAgentEventArgs> error = (s, e) => { result = e; done.Set(); };
            EventHandler repeat = (s, e) => { result = e; done.Set(); };
            // Handlers are attached before send so that an event raised quickly, even on another
            // thread, is not missed.
            agent.CompletedAgent += completed;
            agent.ErrorAgent += error;
            agent.RepeatRequestAgent += repeat;
            send();
            // The 5000 ms cap makes the test fail instead of hanging if the agent raises nothing.
            Assert.True(done.Wait(5000), "no event from the agent");
            // Detaching matters because the same agent is reused for several exchanges, and an old
            // handler would otherwise write into a finished closure.
            agent.CompletedAgent -= completed;
            agent.ErrorAgent -= error;
            agent.RepeatRequestAgent -= repeat;
            return result;
        }

        [Fact]
        public void IdentifiesTheSampleRelayThroughTheMainMap()
        {
            // DogTags' TCP sequence, with the map commands of the main database (IoCFactory) and
            // the register image that ships with the sample model.
            var image = RegisterImage.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SIAF.registers"));
            // The slave serves the shipped SIAF.registers image from the output directory.
            using (var slave = new ModbusSlave(image, 0))
            {
                slave.Start();
                using (var agent = new AgentModbusTCP("127.0.0.1", slave.Port, Culture, 1000, false, null))
                {
                    // Wired link, so the agent does no WiFi un-escaping.
                    agent.WifiTypeDirty = false;
                    var first = Exchange(agent, () => agent.SendMessage(General.CommandIdentifyWifiProtocol, 1, null, null));
                    // An ErrorAgent here is rethrown with the agent's message, so the failure
                    // shows its reason instead of an invalid cast.
                    if (first is ErrorAgentEventArgs) throw new Exception(((ErrorAgentEventArgs)first).Message);
                    var wifi = (CompletedAgentEventArgs)first;
                    Assert.Equal(0, Convert.ToInt32(wifi.ResponseList[0]));

                    // Session start with the password "1234" must succeed before identification is
                    // read.
                    var session = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(General.CommandInitSesion, 1, "1234", null));
                    Assert.False(session.Error);

                    var identify = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(General.CommandIdentify, 1, null, null));
                    // The identification reply decodes to five values, and the first begins with
                    // the model name.
                    Assert.Equal("SIAF", ((string)identify.ResponseList[0]).Substring(0, 4));
                    Assert.Equal(5, identify.ResponseList.Count);

                    var alias = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(General.CommandEquipmentAlias, 1, null, null));
                    Assert.Equal("SIAF", alias.ResponseList[0]);
                }
            }
        }

        [Fact]
        public void WriteThenReadIsDecodedFromTheReadStreams()
        {
            // The image puts "SIAF" in 0x0100–0x0101, 0 in 0x0102 and 0x3030 in 0x0103.
            using (var slave = StartSlave("0x0100: \"SIAF\" 0 0x3030\n"))
            using (var agent = new AgentModbusTCP("127.0.0.1", slave.Port, Culture, 1000, false, null))
            {
                // Plain Modbus TCP, as DogTags sets it for a wired link.
                agent.WifiTypeDirty = false;

                // Writes 4660, which is 0x1234, into the one register at 0x0102, which held 0.
                var written = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(Write(0x0102, 1, 4), 1, "4660", null));
                Assert.False(written.Error);

                // Four registers are eight bytes: bytes 0–3 hold the string, 4–5 the register just
                // written and 6–7 the untouched 0x3030.
                var read = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(
                    Read(0x0100, 4, Tuple.Create(0, 3, 0), Tuple.Create(4, 5, 9), Tuple.Create(6, 7, 9)), 1, null, null));
                Assert.False(read.Error);
                Assert.Equal(new List<object> { "SIAF", (ushort)0x1234, (ushort)0x3030 }, read.ResponseList);
            }
        }

        [Fact]
        public void WifiLinkRepliesAreUnescaped()
        {
            // The flag register holds 1, so the stand-in escapes as a WiFi relay does, and the
            // agent's default mode un-escapes.
            using (var slave = StartSlave("wifi 0x0010\n0x0010: 1 0x307F\n"))
            using (var agent = new AgentModbusTCP("127.0.0.1", slave.Port, Culture, 1000, false, null))
            {
                // Both values must come back unchanged after un-escaping, including 0x307F.
                var read = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(Read(0x0010, 2, Tuple.Create(0, 1, 9), Tuple.Create(2, 3, 9)), 1, null, null));
                Assert.Equal(new List<object> { (ushort)1, (ushort)0x307F }, read.ResponseList);
            }
        }

        [Fact]
        public void AddressesOutsideTheImageAreRejected()
        {
            // The image covers only 0x0100–0x0101, so a two-register access at 0x0101 reaches
            // 0x0102, which lies outside it.
            using (var slave = StartSlave("0x0100: 1 2\n"))
            using (var agent = new AgentModbusTCP("127.0.0.1", slave.Port, Culture, 1000, false, null))
            {
                agent.WifiTypeDirty = false;

                // The rejection still arrives as CompletedAgent, with Error set and the NACK text
                // as the first response entry, not as ErrorAgent.
                var read = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(Read(0x0101, 2, Tuple.Create(0, 3, 1)), 1, null, null));
                Assert.True(read.Error);
                Assert.Equal(Dalnonia.SICom.Infrastructure.Hardware.Properties.Resources.ErrorNackRead, read.ResponseList[0]);

                var write = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(Write(0x0101, 2, 2), 1, "7", null));
                Assert.True(write.Error);
                Assert.Equal(Dalnonia.SICom.Infrastructure.Hardware.Properties.Resources.ErrorNackWrite, write.ResponseList[0]);

                // The rejected write changed nothing.
                var after = (CompletedAgentEventArgs)Exchange(agent, () => agent.SendMessage(Read(0x0100, 2, Tuple.Create(0, 3, 1)), 1, null, null));
                // The two registers decode as one four-byte value: 1 in the high word and 2 in the
                // low word give 0x00010002, so the write of "7" left them as they were.
                Assert.Equal(0x00010002, after.ResponseList[0]);
            }
        }

        [Fact]
        public void SilenceEndsInATimeout()
        {
            // Port 0 lets the system choose a free port; the peer accepted below never answers
            // unless a test makes it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The agent connects first, and AcceptTcpClient then picks up that pending
                // connection.
                using (var agent = new AgentModbusTCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, Culture, 300, false, null))
                using (var peer = listener.AcceptTcpClient())
                {
                    // With nobody answering, the 300 ms wait runs out and the agent raises
                    // ErrorAgent of type Timeout.
                    var error = (ErrorAgentEventArgs)Exchange(agent, () => agent.SendMessage(Read(0, 1, Tuple.Create(0, 1, 9)), 1, null, null));
                    Assert.Equal(AgentModbusErrorType.Timeout, error.TypeError);
                }
            }
            finally
            {
                // Stopped in finally so the listener closes even when an assertion throws.
                listener.Stop();
            }
        }

        [Fact]
        public void AfterATimeoutTheNextRequestTakesItsReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var agent = new AgentModbusTCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, Culture, 300, false, null))
                using (var peer = listener.AcceptTcpClient())
                {
                    agent.WifiTypeDirty = false;
                    // A Modbus TCP read request is 12 bytes: the 7-byte MBAP header plus function,
                    // two address bytes and two count bytes.
                    var request = new byte[12];

                    // The first request goes unanswered.
                    var error = (ErrorAgentEventArgs)Exchange(agent, () => agent.SendMessage(Read(0, 1, Tuple.Create(0, 1, 9)), 1, null, null));
                    Assert.Equal(AgentModbusErrorType.Timeout, error.TypeError);
                    // Drains the unanswered request so that the replier's read gets the second
                    // one.
                    peer.GetStream().Read(request, 0, 12);

                    var replier = new Thread(() =>
                    {
                        peer.GetStream().Read(request, 0, 12);
                        // The reply echoes the transaction id in bytes 0–1; length 5 counts the
                        // unit, function, byte count and two data bytes, and the data 0x0007
                        // decodes to 7.
                        peer.GetStream().Write(new byte[] { request[0], request[1], 0, 0, 0, 5, 1, 3, 2, 0, 7 }, 0, 11);
                    });
                    replier.Start();

                    // IsType fails the test if the second request ends in a timeout or anything
                    // else instead of completing.
                    var read = Assert.IsType<CompletedAgentEventArgs>(Exchange(agent, () => agent.SendMessage(Read(0, 1, Tuple.Create(0, 1, 9)), 1, null, null)));
                    Assert.Equal(new List<object> { (ushort)7 }, read.ResponseList);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ALateReplyToARequestThatTimedOutIsPassedOver()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var agent = new AgentModbusTCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, Culture, 300, false, null))
                using (var peer = listener.AcceptTcpClient())
                {
                    agent.WifiTypeDirty = false;
                    var first = new byte[12];
                    var second = new byte[12];

                    var error = (ErrorAgentEventArgs)Exchange(agent, () => agent.SendMessage(Read(0, 1, Tuple.Create(0, 1, 9)), 1, null, null));
                    Assert.Equal(AgentModbusErrorType.Timeout, error.TypeError);
                    peer.GetStream().Read(first, 0, 12);

                    // The first request is answered once the second has been sent, then the second.
                    var replier = new Thread(() =>
                    {
                        peer.GetStream().Read(second, 0, 12);
                        // The reply carrying the first request's id and the value 6 arrives first;
                        // the agent must skip it and keep waiting.
                        peer.GetStream().Write(new byte[] { first[0], first[1], 0, 0, 0, 5, 1, 3, 2, 0, 6 }, 0, 11);
                        // The 100 ms gap lets the stale reply arrive on its own, well inside the
                        // 300 ms wait.
                        Thread.Sleep(100);
                        peer.GetStream().Write(new byte[] { second[0], second[1], 0, 0, 0, 5, 1, 3, 2, 0, 7 }, 0, 11);
                    });
                    replier.Start();

                    var read = Assert.IsType<CompletedAgentEventArgs>(Exchange(agent, () => agent.SendMessage(Read(0, 1, Tuple.Create(0, 1, 9)), 1, null, null)));
                    // Getting 7 rather than 6 shows that the reply was matched by transaction id.
                    Assert.Equal(new List<object> { (ushort)7 }, read.ResponseList);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AReplyToAnotherTransactionAsksForARepeat()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The 2000 ms wait gives the mismatched reply time to arrive long before a
                // timeout.
                using (var agent = new AgentModbusTCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, Culture, 2000, false, null))
                using (var peer = listener.AcceptTcpClient())
                {
                    agent.WifiTypeDirty = false;
                    var replier = new Thread(() =>
                    {
                        var request = new byte[12];
                        peer.GetStream().Read(request, 0, 12);
                        // Same frame as a good reply, but with the next transaction id.
                        peer.GetStream().Write(new byte[] { request[0], (byte)(request[1] + 1), 0, 0, 0, 5, 1, 3, 2, 0, 7 }, 0, 11);
                    });
                    replier.Start();

                    // Exchange listens for only three events, so a result that is neither
                    // completed nor error is the plain EventArgs of RepeatRequestAgent.
                    var result = Exchange(agent, () => agent.SendMessage(Read(0, 1, Tuple.Create(0, 1, 9)), 1, null, null));
                    Assert.IsNotType<CompletedAgentEventArgs>(result);
                    Assert.IsNotType<ErrorAgentEventArgs>(result);
                }
            }
            finally
            {
                // Stopped in finally so the listener closes even when an assertion throws.
                listener.Stop();
            }
        }
    }
}
