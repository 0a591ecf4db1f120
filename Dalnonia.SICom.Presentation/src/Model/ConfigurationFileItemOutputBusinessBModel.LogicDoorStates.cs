/*
 * Maps one 20-byte record in a configuration byte buffer onto ten 16-bit properties, each reading
 * and writing two bytes at a fixed offset from the constructor's position. The buffer is kept by
 * reference, so setters modify the caller's array directly. The record holds a type word at offset
 * 0 and a time word at 2. After them come four state and state-item pairs, at 4/6, 8/10, 12/14 and
 * 16/18.
 */
using System;
using System.Text;

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationFileItemOutputBusinessBModel
    {
        private byte[] _DataConfiguration;
        private int _Position;

        /// <summary>
        /// position must leave at least 20 bytes before the end of the buffer. Reads past the end
        /// throw from BitConverter, and writes past it throw IndexOutOfRangeException.
        /// </summary>
        public ConfigurationFileItemOutputBusinessBModel(byte[] dataConfiguration, int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        internal ushort LogicDoorType
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position); }
            set
            {
                // GetBytes returns the value in the machine's byte order, and the two bytes are
                // stored in that same order, matching what ToUInt16 reads. On a little-endian
                // machine, 0x1234 is stored as 0x34 and then 0x12.
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = aux[0];
                _DataConfiguration[_Position + 1] = aux[1];
            }
           
        }

        /// <summary>
        /// Offset 2; the setter writes _Position + 2 and + 3, the same two bytes the getter reads.
        /// </summary>
        internal ushort TimePulse
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 2); 
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2] = aux[0];
                _DataConfiguration[_Position + 2 + 1] = aux[1];
            }
           
        }

        /// <summary>
        /// First of four state/item pairs; each pair is four bytes, so pair n (1 to 4) starts at
        /// offset 4n, for example the third at 12.
        /// </summary>
        internal ushort FirstState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 4);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4] = aux[0];
                _DataConfiguration[_Position + 4 + 1] = aux[1];
            }
           
        }

        /// <summary>
        /// Follows its state word, at offset 6.
        /// </summary>
        internal ushort FirstStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 6);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 6] = aux[0];
                _DataConfiguration[_Position + 6 + 1] = aux[1];
            }
            
        }

        internal ushort SecondState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 8);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8] = aux[0];
                _DataConfiguration[_Position + 8 + 1] = aux[1];
            }
            
        }

        internal ushort SecondStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 10);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 10] = aux[0];
                _DataConfiguration[_Position + 10 + 1] = aux[1];
            }
            
        }

        internal ushort ThirdState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 12);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12] = aux[0];
                _DataConfiguration[_Position + 12 + 1] = aux[1];
            }
            
        }

        internal ushort ThirdStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 14);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 14] = aux[0];
                _DataConfiguration[_Position + 14 + 1] = aux[1];
            }
            
        }

        /// <summary>
        /// Last pair; FourthStateItem at offset 18 ends the record at byte 19.
        /// </summary>
        internal ushort FourthState
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 16);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16] = aux[0];
                _DataConfiguration[_Position + 16 + 1] = aux[1];
            }
           
        }

        internal ushort FourthStateItem
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 18);
            }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 18] = aux[0];
                _DataConfiguration[_Position + 18 + 1] = aux[1];
            }
            
        }
    }
}
