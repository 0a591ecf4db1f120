/*
 * Checks the RTU framing of ModbusProtocol without a serial port. GenerateMessage must build read
 * and write requests that end in their CRC, and must throw when a write value cannot be converted.
 * Replies must pass CheckMessageEnd for length and CheckMessageRTU for CRC. Each test uses a new
 * instance, built with "en-US", on requests from the AgentModbusTcpTests helpers.
 */
using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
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

            // Slave 1, function 0x03, start register 0 and count 10 as big-endian words, then the
            // two CRC bytes.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD },
                protocol.GenerateMessage(AgentModbusTcpTests.Read(0, 10), null, 1, null));

            // Function 0x10 at register 0x20 for one register and 2 data bytes; 4660 is written
            // big-endian as 0x12 0x34.
            Assert.Equal(new byte[] { 0x01, 0x10, 0x00, 0x20, 0x00, 0x01, 0x02, 0x12, 0x34, 0xAC, 0x47 },
                protocol.GenerateMessage(AgentModbusTcpTests.Write(0x20, 1, 4), null, 1, "4660"));
        }

        [Fact]
        public void AWriteWhoseValueCannotBeConvertedBuildsNoFrame()
        {
            var protocol = new ModbusProtocol("en-US");
            protocol.GenerateMessage(AgentModbusTcpTests.Write(0x20, 1, 4), null, 1, "4660");

            // Not the previous write again.
            Assert.Throws<ArgumentException>(() => protocol.GenerateMessage(AgentModbusTcpTests.Write(0x21, 1, 4), null, 1, "x"));

            // Not a frame with zeros for the stream that cannot be converted.
            var write = AgentModbusTcpTests.Write(0x22, 4, 0);
            foreach (var range in new[] { Tuple.Create(0, 3), Tuple.Create(4, 7) })
            {
                write.ModbusMapCommandReadStreams.Add(new ModbusMapCommandReadStream
                {
                    FirstBytePosition = range.Item1, LastBytePosition = range.Item2,
                    ModbusMapOperation = new ModbusMapOperation { Operation = 3 }
                });
            }
            // 1 address + 1 function + 2 start + 2 count + 1 byte count + 8 data bytes from the
            // two four-byte streams + 2 CRC = 17.
            Assert.Equal(17, protocol.GenerateMessage(write, null, 1, new List<object> { 1u, 2u }).Length);
            Assert.Throws<ArgumentException>(() => protocol.GenerateMessage(write, null, 1, new List<object> { 1u, "x" }));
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
            // The reply is 3 header bytes, 2 data bytes and 2 CRC bytes, so six bytes are one
            // short of complete.
            Assert.False(ModbusProtocol.CheckMessageEnd(0, reply.GetRange(0, 6), out error));

            Assert.Equal(new List<object> { (ushort)0x1234 }, protocol.CheckMessageRTU(reply, out error));
            Assert.False(error);

            // Inverting the last CRC byte makes the CRC fail, so no values come back and error is
            // set.
            reply[6] ^= 0xFF;
            Assert.Null(protocol.CheckMessageRTU(reply, out error));
            Assert.True(error);
        }
    }
}
