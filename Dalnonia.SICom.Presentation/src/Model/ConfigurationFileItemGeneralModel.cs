/*
 * Maps three text fields onto a 32-byte region of a shared configuration byte array. Pattern uses
 * bytes 0-15 and Name uses bytes 16-31. EquipmentName reuses bytes 16-19, the start of Name.
 * Getters turn bytes into characters one to one and drop zero bytes. Setters write straight into
 * the array, so the file image changes as soon as a property is assigned.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemGeneralModel
    {
        #region Attributes

        private byte[] _DataConfiguration;
        private int _Position;

        #endregion

        #region Constructors

        public ConfigurationFileItemGeneralModel(byte[] dataConfiguration, int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        #endregion

        #region Properties

        internal string Pattern
        {
            get
            {
                // Skips every zero byte, not just trailing ones, so a zero in the middle also
                // disappears; bytes 41 00 42 read as "AB". A field with all sixteen bytes zero
                // reads as an empty string.
                var stringBuilder = new List<char>();
                for (int i = 0; i < 16; i++)
                {
                    if (_DataConfiguration[_Position + i] != 0x00)
                    {
                        stringBuilder.Add(Convert.ToChar(_DataConfiguration[_Position + i]));
                    }
                }
                // Copies the collected characters into a StringBuilder to build the result.
                StringBuilder myStringBuilder = new StringBuilder();
                foreach (char item in stringBuilder)
                {
                    myStringBuilder.Append(item);
                }
                return myStringBuilder.ToString();
            }
            set
            {
                // Writes all 16 bytes, padding with zeros and dropping characters past the
                // sixteenth. Characters above 255 throw in Convert.ToByte.
                for (int i = 0; i < 16; i++)
                {
                    _DataConfiguration[_Position + i] = i < value.Length ? Convert.ToByte(value[i]) : (byte)0x00;
                }
            }

        }

        /// <summary>
        /// Name occupies the sixteen bytes that follow Pattern.
        /// </summary>
        internal string Name
        {
            get
            {
                List<char> stringBuilder = new List<char>();
                for (int i = 0; i < 16; i++)
                {
                    // Whether a name character is kept depends on the name byte itself.
                    if (_DataConfiguration[_Position + 16 + i] != 0x00)
                    {
                        stringBuilder.Add(Convert.ToChar(_DataConfiguration[_Position + 16 + i]));
                    }
                }
                StringBuilder myStringBuilder = new StringBuilder();
                foreach (char item in stringBuilder)
                {
                    myStringBuilder.Append(item);
                }
                return myStringBuilder.ToString();
            }
            set
            {
                // Writes the same zero-padded sixteen bytes as Pattern, starting at offset 16.
                for (int i = 0; i < 16; i++)
                {
                    _DataConfiguration[_Position + 16 + i] = i < value.Length ? Convert.ToByte(value[i]) : (byte)0x00;
                }
            }

        }

        /// <summary>
        /// EquipmentName reads the same four bytes that begin Name, so setting one changes the
        /// other.
        /// </summary>
        internal string EquipmentName
        {
            get
            {
                List<char> stringBuilder = new List<char>();
                // Only four bytes are read; for Name "ABCDEFG" the result is "ABCD".
                for (int i = 0; i < 4; i++)
                {
                    if (_DataConfiguration[_Position + 16 + i] != 0x00)
                    {
                        stringBuilder.Add(Convert.ToChar(_DataConfiguration[_Position + 16 + i]));
                    }
                }
                StringBuilder myStringBuilder = new StringBuilder();
                foreach (char item in stringBuilder)
                {
                    myStringBuilder.Append(item);
                }
                return myStringBuilder.ToString();
            }
            set
            {
                // Writes exactly four characters with no zero padding. A value shorter than four
                // characters throws IndexOutOfRangeException before all four bytes are written,
                // and characters past the fourth are ignored.
                for (int i = 0; i < 4; i++)
                {
                    _DataConfiguration[_Position + 16 + i] = Convert.ToByte(value[i]);
                }
            }
        }

        #endregion
    }
}
