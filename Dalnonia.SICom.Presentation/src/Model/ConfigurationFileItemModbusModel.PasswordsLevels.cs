/*
 * Reads and writes password and level fields inside a configuration byte buffer that the
 * constructor keeps by reference, so every setter changes the caller's array in place. The four
 * buffer-backed passwords take four bytes each at offsets 6, 12, 18 and 24 from the given
 * position. Their level bytes sit at 11, 17, 23 and 29, which leaves one untouched byte between
 * each password and its level, such as offset 10. The fifth to tenth passwords and levels are
 * plain auto-properties that live only in the object and never reach the buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationFileItemModbusModel
    {
        private byte[] _DataConfiguration;
        private int _Position;

        /// <summary>
        /// position is the base offset for every field; the highest byte used is position + 29, so
        /// the buffer must reach at least that far.
        /// </summary>
        public ConfigurationFileItemModbusModel(byte[] dataConfiguration,int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        internal string FirstPassword
        {
            get
            {
                // Zero bytes are skipped, not treated as a terminator, so the bytes 'A', 0, 'B', 0
                // read back as "AB"; each other byte becomes the char with the same code.
                List<char> aux = new List<char>();
                for (int i = 0; i < 4; i++)
                {
                    if (_DataConfiguration[_Position+6 + i] != 0)
                    {
                        aux.Add(Convert.ToChar(_DataConfiguration[_Position+6 + i]));
                    }
                }
                StringBuilder _Word = new StringBuilder();
                foreach (char item in aux)
                {
                    _Word.Append(item);
                }
                return _Word.ToString();
            }
            set 
            {
                // Writes exactly the first four characters. A shorter string throws
                // IndexOutOfRangeException part-way, after the earlier bytes are already written.
                // Longer strings are cut to four characters. A character above 255 makes
                // Convert.ToByte throw OverflowException. To store fewer characters, pad with
                // '\0', which the getter drops.
                for (int i = 0; i < 4; i++)
                {
                    _DataConfiguration[_Position + 6 + i] = Convert.ToByte(value[i]);
                }
            }
        }

        /// <summary>
        /// Same encoding as FirstPassword, six bytes further on, at offsets 12 to 15.
        /// </summary>
        internal string SecondPassword
        {
            get
            {
                List<char> aux = new List<char>();
                for (int i = 0; i < 4; i++)
                {
                    if (_DataConfiguration[_Position + 12 + i] != 0)
                    {
                        aux.Add(Convert.ToChar(_DataConfiguration[_Position + 12 + i]));
                    }
                }
                StringBuilder _Word = new StringBuilder();
                foreach (char item in aux)
                {
                    _Word.Append(item);
                }
                return _Word.ToString();
            }
            set 
            {
                for (int i = 0; i < 4; i++)
                {
                    _DataConfiguration[_Position + 12 + i] = Convert.ToByte(value[i]);
                }
            }
        }

        /// <summary>
        /// Same encoding, at offsets 18 to 21.
        /// </summary>
        internal string ThirdPassword
        {
            get 
            {
                List<char> aux = new List<char>();
                for (int i = 0; i < 4; i++)
                {
                    if (_DataConfiguration[_Position + 18 + i] != 0)
                    {
                        aux.Add(Convert.ToChar(_DataConfiguration[_Position + 18 + i]));
                    }
                }
                StringBuilder _Word = new StringBuilder();
                foreach (char item in aux)
                {
                    _Word.Append(item);
                }
                return _Word.ToString();
            }
            set
            {
                for (int i = 0; i < 4; i++)
                {
                    _DataConfiguration[_Position + 18 + i] = Convert.ToByte(value[i]);
                }
            }
        }

        /// <summary>
        /// Same encoding, at offsets 24 to 27; its level at 29 is the last byte this class touches.
        /// </summary>
        internal string FourthPassword
        {
            get
            {
                List<char> aux = new List<char>();
                for (int i = 0; i < 4; i++)
                {
                    if (_DataConfiguration[_Position + 24 + i] != 0)
                    {
                        aux.Add(Convert.ToChar(_DataConfiguration[_Position + 24 + i]));
                    }
                }
                StringBuilder _Word = new StringBuilder();
                foreach (char item in aux)
                {
                    _Word.Append(item);
                }
                return _Word.ToString();
            }
            set
            {
                for (int i = 0; i < 4; i++)
                {
                    _DataConfiguration[_Position + 24 + i] = Convert.ToByte(value[i]);
                }
            }
        }

        /// <summary>
        /// Unlike the first four passwords, this one and those after it are not stored in the
        /// buffer, so setting them leaves the configuration bytes unchanged.
        /// </summary>
        public string FifthPassword { get; internal set; }

        public string SixthPassword { get; internal set; }

        public string SeventhPassword { get; internal set; }

        public string EightPassword { get; internal set; }

        public string NinethPassword { get; internal set; }

        public string TenthPassword { get; internal set; }

        /// <summary>
        /// A single raw byte at position + 11, just past the untouched byte that follows
        /// FirstPassword's four characters.
        /// </summary>
        internal byte FirstLevel
        {
            get { return _DataConfiguration[_Position + 11]; }
            set { _DataConfiguration[_Position + 11] = value; }
        }

        internal byte SecondLevel
        {
            get { return _DataConfiguration[_Position + 17]; }
            set { _DataConfiguration[_Position + 17] = value; }
        }

        internal byte ThirdLevel
        {
            get { return _DataConfiguration[_Position + 23]; }
            set { _DataConfiguration[_Position + 23] = value; }
        }

        internal byte FourthLevel
        {
            get { return _DataConfiguration[_Position + 29]; }
            set { _DataConfiguration[_Position + 29] = value; }
        }

        /// <summary>
        /// Held only in the object, like the fifth to tenth passwords.
        /// </summary>
        public byte FifthLevel { get; internal set; }

        public byte SixthLevel { get; internal set; }

        public byte SeventhLevel { get; internal set; }

        public byte EightLevel { get; internal set; }

        public byte NinethLevel { get; internal set; }

        public byte TenthLevel { get; internal set; }
    }
}
