/*
 * Holds a reference to the shared configuration array and an entry offset. It exposes no fields of
 * its own.
 */
namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationFileItemInputBusinessCModel
    {
        #region Atributes

        private byte[] _DataConfiguration;
        private int _Position;

        #endregion

        #region Constructors

        public ConfigurationFileItemInputBusinessCModel(byte[] dataConfiguration, int position)
        {
            _DataConfiguration = dataConfiguration;
            _Position = position;
        }

        #endregion
    }
}
