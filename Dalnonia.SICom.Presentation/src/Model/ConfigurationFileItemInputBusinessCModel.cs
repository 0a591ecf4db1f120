/*
 * Wraps a configuration byte buffer kept by reference and reads or writes one 16-bit value at the
 * given position, so each write changes the caller's array directly.
 */
using System;
using System.Text;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemInputBusinessCModel
    {
        private byte[] _DataConfiguration;
        private int _Position;

        public ConfigurationFileItemInputBusinessCModel(byte[] dataConfiguration, int position)
        {

            _DataConfiguration = dataConfiguration;
            _Position = position;
        }
        /// <summary>
        /// Uses the two bytes at _Position and _Position + 1, in BitConverter's machine byte order
        /// for both reading and writing.
        /// </summary>
        internal ushort PhisicalInput
        {
            get { return BitConverter.ToUInt16(_DataConfiguration, _Position); }
            set
            {
                byte[] aux = BitConverter.GetBytes(value);
                _DataConfiguration[_Position] = aux[0];
                _DataConfiguration[_Position + 1] = aux[1];
            }
        }
    }
}
