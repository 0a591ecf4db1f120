/*
 * Gives typed access to one type C output record inside the shared byte buffer _DataConfiguration,
 * reading and writing 16-bit words in place at fixed offsets from _Position. No copy of the record
 * is kept, so every setter changes the buffer at once and every getter sees the latest bytes,
 * including bytes written through an overlapping field. _Position must point at the record's first
 * byte, and the buffer must hold at least _Position + 64 bytes, or reading the word at +62 throws.
 * TotalItems is a plain value and does not touch the buffer.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Type C output record of 64 bytes. Whether the pin field sits at +14 or +20 depends on
    /// counter.
    /// </summary>
    public partial class ConfigurationFileItemOutputBusinessCModel
    {
        #region Properties

        /// <summary>
        /// The number of configuration items of the criterion, not only type C items.
        /// </summary>
        public int TotalItems { get; set; }

        /// <summary>
        /// Word at +0. Like every word here, it is read and written with BitConverter's machine
        /// byte order on both sides, so a value that is set reads back unchanged. On a
        /// little-endian machine, 0x0102 is stored as byte 0x02 followed by byte 0x01.
        /// </summary>
        internal UInt16 DoorEquipType
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position);
            }
            set
            {
                // GetBytes on a UInt16 returns exactly two bytes, which are copied one at a time.
                // If the record runs off the end of the buffer, the first byte can already be
                // written when the second write throws.
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = data[0];
                _DataConfiguration[_Position + 1] = data[1];
            }
        }

        /// <summary>
        /// The offsets step by 2, so the words from +0 to +12 never share a byte with each other.
        /// </summary>
        internal UInt16 TimePulse
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 2);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2] = data[0];
                _DataConfiguration[_Position + 2 + 1] = data[1];
            }
        }
        internal UInt16 CounterType
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 4);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 4] = data[0];
                _DataConfiguration[_Position + 4 + 1] = data[1];
            }
        }
        internal UInt16 DigitalInput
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
        internal UInt16 AnalogInput
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 8);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 8] = data[0];
                _DataConfiguration[_Position + 8 + 1] = data[1];
            }
        }
        internal UInt16 Native
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 10);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 10] = data[0];
                _DataConfiguration[_Position + 10 + 1] = data[1];
            }
        }
        internal UInt16 Binary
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
        internal UInt16 OutputPin
        {
            get
            {
                // Only items with counter 8 and above have a pin word at +14. For lower counters
                // the getter returns 0 and the setter does nothing.
                if (_Counter > 7)
                {
                    // For example, with _Position 128 and counter 8, this reads bytes 142 and 143.
                    return BitConverter.ToUInt16(_DataConfiguration, _Position + 14);
                }
                else
                {
                    // Because 0 is returned here, a caller cannot tell an unused pin word from a
                    // stored pin of 0.
                    return 0;
                }
            }
            set
            {
                if (_Counter > 7)
                {
                    byte[] data = BitConverter.GetBytes(value);
                    _DataConfiguration[_Position + 14] = data[0];
                    _DataConfiguration[_Position + 14 + 1] = data[1];
                }
            }
        }
        /// <summary>
        /// ActiveTask and DeactiveTask are bytes 0 to 3 of the Task_ block. After a Task_ write,
        /// ActiveTask returns bytes 0 and 1 of the array that was set.
        /// </summary>
        internal UInt16 ActiveTask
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
        internal UInt16 DeactiveTask
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 18);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 18] = data[0];
                _DataConfiguration[_Position + 18 + 1] = data[1];
            }
        }
        /// <summary>
        /// The tests are &gt; 7 and &lt; 8, so for a whole-number counter exactly one of OutputPin
        /// and OutputPinLeft reads and writes real bytes, and the other returns 0.
        /// </summary>
        internal UInt16 OutputPinLeft
        {
            get
            {
                // Items with counter 0 to 7 keep their pin at +20 instead. From counter 8 the
                // getter returns 0 and the setter is ignored.
                if (_Counter < 8)
                {
                    // For example, with _Position 0 and counter 3, this reads bytes 20 and 21,
                    // which are also bytes 4 and 5 of the Task_ block.
                    return BitConverter.ToUInt16(_DataConfiguration, _Position + 20);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (_Counter < 8)
                {
                    byte[] data = BitConverter.GetBytes(value);
                    _DataConfiguration[_Position + 20] = data[0];
                    _DataConfiguration[_Position + 20 + 1] = data[1];
                }
            }
        }
        /// <summary>
        /// 32 raw bytes from +16 to +47. This range overlaps ActiveTask, DeactiveTask and
        /// OutputPinLeft, so writing it overwrites those fields.
        /// </summary>
        internal byte[] Task_
        {
            get
            {
                if (_Counter > 7)
                {
                    // The bytes are copied into a new array, so editing the returned array does
                    // not change the buffer. To store a change, assign the array back through the
                    // setter.
                    List<byte> datum = new List<byte>();
                    for (int i = 0; i < 32; i++)                    
                    {
                        // i runs from 0 to 31, so the last byte read is at _Position + 47.
                        datum.Add(_DataConfiguration[_Position + 16 + i]);
                    }                    
                    return datum.ToArray();
                }
                else
                {
                    List<byte> datum = new List<byte>();
                    for (int i = 0; i < 32; i++)
                    {
                        datum.Add(_DataConfiguration[_Position + 16 + i]);
                    }
                    return datum.ToArray();
                }
            }
            set
            {
                if (_Counter > 7)
                {
                    // The value must have at least 32 bytes, or the copy throws.
                    for (int i = 0; i < 32; i++)
                    {
                        // Only the first 32 bytes of value are used, and any longer tail is
                        // ignored. Bytes are written one at a time, so a value that is too short
                        // leaves the earlier bytes already overwritten when the copy throws.
                        _DataConfiguration[_Position + 16 + i] = value[i];                        
                    }
                }
                else
                {
                    for (int i = 0; i < 32; i++)
                    {
                        _DataConfiguration[_Position + 16 + i] = value[i];
                    }
                }
            }
        }
        /// <summary>
        /// Fields from here on, at +52 to +63, come after the task block.
        /// </summary>
        internal UInt16 Delay
        {
            get
            {
                // Delay and the words after it lie beyond +47, so a Task_ write never changes
                // them.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 52);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 52] = data[0];
                _DataConfiguration[_Position + 52 + 1] = data[1];
            }
        }
        internal UInt16 UPTimeOut
        {
            get
            {
                // For example, with _Position 64, this reads bytes 118 and 119.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 54);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 54] = data[0];
                _DataConfiguration[_Position + 54 + 1] = data[1];
            }
        }
        internal UInt16 DownDelay
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 56);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 56] = data[0];
                _DataConfiguration[_Position + 56 + 1] = data[1];
            }
        }
        internal UInt16 Divider
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 58);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 58] = data[0];
                _DataConfiguration[_Position + 58 + 1] = data[1];
            }
        }
        internal UInt16 PreScale
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 60);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 60] = data[0];
                _DataConfiguration[_Position + 60 + 1] = data[1];
            }
        }
        internal UInt16 Reserved
        {
            get
            {
                // The second byte of this word, at +63, is the last byte of the 64-byte record.
                // The next record, if the buffer holds one, would start at _Position + 64.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 62);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 62] = data[0];
                _DataConfiguration[_Position + 62 + 1] = data[1];
            }
        }

        #endregion
    }
}
