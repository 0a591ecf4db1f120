/*
 * Maps a 20-byte entry in the shared configuration array to ten 16-bit fields. The fields are a
 * logic type, a pulse time, then four pairs of state and state item. The offsets and sizes match
 * ConfigurationFileItemOutputBusinessAModel, and the parser steps through these entries with the
 * same 20-byte stride. Each getter uses BitConverter.ToUInt16, and each setter writes both bytes
 * of GetBytes back in place.
 */
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemOutputBusinessDModel
    {
        #region Atributes

        private byte[] _DataConfiguration;
        private int _Position;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the caller's array reference, so every setter changes the buffer the file model
        /// later checksums and sends.
        /// </summary>
        public ConfigurationFileItemOutputBusinessDModel(byte[] dataConfiguration, int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        #endregion

        #region Properties

        internal UInt16 LogicType
        {
            get
            {
                // Bytes 0-1 of the entry, in BitConverter's machine byte order.
                return BitConverter.ToUInt16(_DataConfiguration, _Position);
            }
            set
            {
                // Byte 0 gets GetBytes' first byte and byte 1 its second, matching the order
                // ToUInt16 reads them.
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = data[0];
                _DataConfiguration[_Position + 1] = data[1];
            }
        }

        internal UInt16 TimePulse
        {
            get
            {
                // Bytes 2-3. With an entry at 400 this reads 402-403.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 2);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2] = data[0];
                _DataConfiguration[_Position + 2 + 1] = data[1];
            }
        }

        internal UInt16 FirstState
        {
            get
            {
                // First of four state and item pairs; states sit at 4, 8, 12 and 16, each item
                // right after its state.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 4);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4] = data[0];
                _DataConfiguration[_Position + 4 + 1] = data[1];
            }
        }

        internal UInt16 FirstStateItem
        {
            get
            {
                // Bytes 6-7, holding FirstState's item.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 6);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 6] = data[0];
                _DataConfiguration[_Position + 6 + 1] = data[1];
            }
        }

        internal UInt16 SecondState
        {
            get
            {
                // Bytes 8-9.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 8);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8] = data[0];
                _DataConfiguration[_Position + 8 + 1] = data[1];
            }
        }

        internal UInt16 SecondStateItem
        {
            get
            {
                // Bytes 10-11.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 10);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 10] = data[0];
                _DataConfiguration[_Position + 10 + 1] = data[1];
            }
        }

        internal UInt16 ThirdState
        {
            get
            {
                // Bytes 12-13; at entry 400 this is 412-413.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 12);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12] = data[0];
                _DataConfiguration[_Position + 12 + 1] = data[1];
            }
        }

        internal UInt16 ThirdStateItem
        {
            get
            {
                // Bytes 14-15.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 14);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 14] = data[0];
                _DataConfiguration[_Position + 14 + 1] = data[1];
            }
        }

        internal UInt16 FourthState
        {
            get
            {
                // Bytes 16-17.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 16);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16] = data[0];
                _DataConfiguration[_Position + 16 + 1] = data[1];
            }
        }

        internal UInt16 FourthStateItem
        {
            get
            {
                // Bytes 18-19, the end of the 20-byte entry; writing here never touches the next
                // entry.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 18);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 18] = data[0];
                _DataConfiguration[_Position + 18 + 1] = data[1];
            }
        }
        #endregion

    }
}
