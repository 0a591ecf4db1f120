/*
 * Reads and writes ten consecutive 16-bit fields in place, inside a configuration byte array,
 * starting at a given offset, so one output item spans 20 bytes. Each property converts through
 * BitConverter, which follows the machine's byte order. Setters change the caller's array
 * directly, not a copy held here.
 */
using System;
using System.Text;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemOutputBusinessDModel
    {
        #region Private Member

        /// <summary>
        /// Kept by reference, so every setter changes the array given to the constructor, and
        /// anything else reading that array sees the new bytes.
        /// </summary>
        byte[] _DataConfiguration;
        /// <summary>
        /// Start of this item's block. The fields sit at offsets 0 through 18 from here, in steps
        /// of 2.
        /// </summary>
        int _Position;

        #endregion

        #region Public Member

        /// <summary>
        /// Nothing is checked here. The array must hold at least position + 20 bytes, or reading or
        /// writing the later fields throws.
        /// </summary>
        public ConfigurationFileItemOutputBusinessDModel(byte[] dataConfiguration, int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        /// <summary>
        /// Logic Door Type 2 Bytes
        /// </summary>
        internal ushort LogicDoorType
        {
            get
            {
                // Example on a little-endian machine: bytes 0x34 then 0x12 at _Position read as
                // 0x1234.
                return BitConverter.ToUInt16(_DataConfiguration, _Position);
            }
            set
            {
                // GetBytes of a ushort yields two bytes in machine order, so writing x[0] then
                // x[1] round-trips with the getter. Writing 0x1234 stores 0x34 then 0x12 on a
                // little-endian machine.
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = x[0];
                _DataConfiguration[_Position + 1] = x[1];
                
            }
        }
        /// <summary>
        /// Time Pulse 2 Bytes
        /// </summary>
        internal ushort TimePulse
        {
            get
            {
                // Each field sits 2 bytes after the previous one; with _Position 40, TimePulse
                // occupies bytes 42 and 43.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 2);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2] = x[0];
                _DataConfiguration[_Position + 2 + 1] = x[1];
            }
        }
        /// <summary>
        /// First State 2 Bytes
        /// </summary>
        internal ushort FirstState
        {
            get
            {
                // The states sit at offsets 4, 8, 12 and 16, and each is followed 2 bytes later by
                // its item value.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 4);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4] = x[0];
                _DataConfiguration[_Position + 4 + 1] = x[1];
            }
        } 
        /// <summary>
        /// First State Item 2 Bytes
        /// </summary>
        internal ushort FirstStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 6);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 6] = x[0];
                _DataConfiguration[_Position + 6 + 1] = x[1];
            }
        }
        /// <summary>
        /// Second State 2 Bytes
        /// </summary>
        internal ushort SecondState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 8);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8] = x[0];
                _DataConfiguration[_Position + 8 + 1] = x[1];
            }
        } 
        /// <summary>
        /// Second State Item 2 Bytes
        /// </summary>
        internal ushort SecondStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 10);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 10] = x[0];
                _DataConfiguration[_Position + 10 + 1] = x[1];
            }
        }
        /// <summary>
        /// Third State 2 Bytes
        /// </summary>
        internal ushort ThirdState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 12);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12] = x[0];
                _DataConfiguration[_Position + 12 + 1] = x[1];
            }
        } 
        /// <summary>
        /// Third State Item 2 Bytes
        /// </summary>
        internal ushort ThirdStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 14);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 14] = x[0];
                _DataConfiguration[_Position + 14 + 1] = x[1];
            }
        }
        /// <summary>
        /// Fourth State 2 Bytes
        /// </summary>
        internal ushort FourthState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 16);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16] = x[0];
                _DataConfiguration[_Position + 16 + 1] = x[1];
            }
        } 
        /// <summary>
        /// Fourth State Item 2 Bytes
        /// </summary>
        internal ushort FourthStateItem
        {
            get
            {
                // The last field, at offsets 18 and 19; with _Position 40 it uses bytes 58 and 59,
                // the highest index any property touches.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 18);
            }
            set
            {
                var x = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 18] = x[0];
                _DataConfiguration[_Position + 18 + 1] = x[1];
            }
        }

        #endregion
    }
}
