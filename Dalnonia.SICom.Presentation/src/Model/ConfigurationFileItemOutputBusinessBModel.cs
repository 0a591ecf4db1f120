/*
 * Reads and writes a type B output record in place inside the shared _DataConfiguration buffer,
 * with each offset counted from _Position. Every property is a 16-bit word converted through
 * BitConverter, so getters and setters use the machine's byte order and a written value reads back
 * unchanged. Writes change the buffer directly; nothing is cached.
 */
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Type B output record of 20 bytes: a type word followed by three groups, each of state, item
    /// and yes words.
    /// </summary>
    public partial class ConfigurationFileItemOutputBusinessBModel
    {
        #region Properties

        // Type
        internal UInt16 DoorEquipType 
        {
            get 
            {
                // Reads bytes _Position and _Position + 1; if the buffer ends before _Position +
                // 1, BitConverter throws rather than returning a partial value.
                return BitConverter.ToUInt16(_DataConfiguration, _Position);
            }
            set 
            {
                // On a little-endian machine 0x1234 gives {0x34, 0x12}, so the low byte goes to
                // the lower offset, as the getter expects.
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = data[0];
                _DataConfiguration[_Position + 1] = data[1];                
            }
        }

        // Group 0
        internal UInt16 ItemStateOne
        {
            get
            {
                // Group 0 starts at offset 4; bytes 2 and 3 after the type word are not touched by
                // any property here.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 4);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4] = data[0];
                _DataConfiguration[_Position + 4 + 1] = data[1];
            }
        }

        internal UInt16 ItemStateOneYes
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 6);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 6] = data[0];
                _DataConfiguration[_Position + 6 + 1] = data[1];
            }
        }

        // Group 1
        internal UInt16 ItemStateTwo
        {
            get
            {
                // Groups start six bytes apart (4, 10, 16), each yes word two bytes after its
                // state word; offsets 8 and 14 are skipped like offset 2.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 10);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 10] = data[0];
                _DataConfiguration[_Position + 10 + 1] = data[1];
            }
        }

        internal UInt16 ItemStateTwoYes
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 12);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 12] = data[0];
                _DataConfiguration[_Position + 12 + 1] = data[1];
            }
        }

        // Group 2
        internal UInt16 ItemStateThree
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 16);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 16] = data[0];
                _DataConfiguration[_Position + 16 + 1] = data[1];
            }
        }

        internal UInt16 ItemStateThreeYes
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 18);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 18] = data[0];
                // The last byte written is _Position + 19, so the buffer must hold 20 bytes from
                // _Position.
                _DataConfiguration[_Position + 18 + 1] = data[1];
            }
        }
        #endregion
    }
}
