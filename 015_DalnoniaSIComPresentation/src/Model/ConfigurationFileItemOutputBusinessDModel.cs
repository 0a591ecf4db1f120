using System;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Type D output record of 20 bytes, laid out like type A: a logic word, a pulse word, then
    /// four state and item pairs.
    /// </summary>
    public partial class ConfigurationFileItemOutputBusinessDModel
    {
        #region Properties

        /// <summary>
        /// Written in place into the shared buffer. The file checksum must be regenerated after
        /// edits.
        /// </summary>
        internal UInt16 LogicType
        {
            get
            {
                return BitConverter.ToUInt16(_DataConfiguration, _Position);
            }
            set
            {
                byte[] data = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = data[0];
                _DataConfiguration[_Position + 1] = data[1];
            }
        }

        #endregion

    }
}
