/*
 * Exposes two 16-bit values stored back to back at a fixed offset in a shared configuration byte
 * array. Reads and writes go straight into that array, so a change is visible to every object
 * holding the same array.
 */
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemDemandModel
    {
        #region Atributes

        private byte[] _DataConfiguration;
        private int _Position;

        #endregion

        #region Constructors

        public ConfigurationFileItemDemandModel(byte[] dataConfiguration, int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        #endregion

        #region Properties

        internal UInt16 Level
        {
            get
            {
                // Level takes bytes _Position and _Position+1 in BitConverter's machine byte
                // order.
                return BitConverter.ToUInt16(_DataConfiguration, _Position);
            }
            set
            {
                // GetBytes returns two bytes in the same order ToUInt16 reads them, so a written
                // value reads back unchanged.
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = data[0];
                _DataConfiguration[_Position + 1] = data[1];
            }
        }
        internal UInt16 Time
        {
            get
            {
                // Time follows Level, so each entry spans four bytes.
                return BitConverter.ToUInt16(_DataConfiguration, _Position + 2);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position + 2] = data[0];
                _DataConfiguration[_Position + 3] = data[1];
            }
        }

        #endregion
    }
}
