/*
 * Holds optional byte and position values that both agents pass with a ModbusMapCommand to
 * ModbusProtocol.GenerateMessage; each one is nullable and may be left unset.
 */
namespace Dalnonia.SICom.Infrastructure.Hardware
{
    public class MapCommandExtension
    {
        public byte? AddrHigh { get; set; }
        public byte? AddrLow { get; set; }
        public int? Stream0FirstBytePosition { get; set; }
        public int? Stream0LastBytePosition { get; set; }
        public int? NumBytes { get; set; }
        public byte? NumHigh { get; set; }
        public byte? NumLow { get; set; }

    }
}
