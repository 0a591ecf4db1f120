using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;
using Xunit;

namespace Hardware.Tests
{
    /// <summary>
    /// The serial (RTU) frame rules, without a port: Mono's SerialPort cannot open a
    /// pseudo-terminal here.
    /// </summary>
    public class ModbusRtuFrameTests
    {
        [Fact]
        public void ReadAndWriteFramesCarryTheirCrc()
        {
            var protocol = new ModbusProtocol("en-US");

            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD },
                protocol.GenerateMessage(AgentModbusTcpTests.Read(0, 10), null, 1, null));

            Assert.Equal(new byte[] { 0x01, 0x10, 0x00, 0x20, 0x00, 0x01, 0x02, 0x12, 0x34, 0xAC, 0x47 },
                protocol.GenerateMessage(AgentModbusTcpTests.Write(0x20, 1, 4), null, 1, "4660"));
        }

        [Fact]
        public void RepliesAreCheckedForEndAndCrc()
        {
            var protocol = new ModbusProtocol("en-US");
            protocol.GenerateMessage(AgentModbusTcpTests.Read(0, 1, Tuple.Create(0, 1, 9)), null, 1, null);
            bool error;

            var reply = new List<byte> { 0x01, 0x03, 0x02, 0x12, 0x34, 0xB5, 0x33 };
            Assert.True(ModbusProtocol.CheckMessageEnd(0, reply, out error));
            Assert.False(error);
            Assert.False(ModbusProtocol.CheckMessageEnd(0, reply.GetRange(0, 6), out error));

            Assert.Equal(new List<object> { (ushort)0x1234 }, protocol.CheckMessageRTU(reply, out error));
            Assert.False(error);

            reply[6] ^= 0xFF;
            Assert.Null(protocol.CheckMessageRTU(reply, out error));
            Assert.True(error);
        }
    }
}
