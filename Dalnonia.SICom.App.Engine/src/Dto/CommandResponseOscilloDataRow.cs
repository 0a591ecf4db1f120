/*
 * Holds one sample row of an oscillography record. The constructor creates two growing lists,
 * signed 16-bit analog samples and unsigned 16-bit digital words, which the Add methods fill and
 * the Get methods read back by position.
 */
#region using

using System;
using System.Collections.Generic;

#endregion


namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseOscilloDataRow
    {
        #region Constructors and Destructors

        public CommandResponseOscilloDataRow()
        {
            _DataAnalog = new List<Int16>();
            _DataDigital = new List<ushort>();
        }
        #endregion

        #region Properties

        public bool IsCorrect { get; set; }

        public string ErrorDescription { get; set; }

        /// <summary>
        /// Counts the digital words added so far, so it is 0 until AddDigitalData is called.
        /// </summary>
        public int DigitalGroups
        {
            get
            {
                if (_DataDigital != null)
                {
                    return _DataDigital.Count;
                }
                return 0;
            }
        }

        public int Row { get; set; }

        private List<Int16> _DataAnalog;

        private List<ushort> _DataDigital;

        #endregion

        #region Methods

        public void AddAnalogData(Int16 data)
        {
            _DataAnalog.Add(data);
        }

        /// <summary>
        /// The index is zero-based in add order and must be below the number of samples added,
        /// otherwise the list throws ArgumentOutOfRangeException.
        /// </summary>
        public Int16 GetAnalogData(int index)
        {
            return _DataAnalog[index];
        }

        public void AddDigitalData(ushort data)
        {
            _DataDigital.Add(data);
        }

        public ushort GetDigitalData(int index)
        {
            return _DataDigital[index];
        }
        #endregion
    }
}
