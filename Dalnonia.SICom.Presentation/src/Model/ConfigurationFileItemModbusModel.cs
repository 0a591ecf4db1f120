/*
 * Reads two single bytes from an entry in the shared configuration array: ModbusAddress at the
 * entry offset and BaudRate at the next byte. Both are read-only.
 */
namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationFileItemModbusModel
    {
        #region Properties

        internal byte ModbusAddress
        {
            get
            {
                return _DataConfiguration[_Position];
            }
        }

        internal byte BaudRate
        {
            get
            {
                return _DataConfiguration[_Position + 1];
            }
        }

        #endregion
    }
}
