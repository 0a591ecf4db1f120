namespace Dalnonia.SICom.Presentation.Helpers
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Linq;

    using Dalnonia.SICom.Presentation.Properties;

    /// <summary>
    /// The user settings of the application (Properties/Settings) as name and value pairs.
    /// </summary>
    public class UserSettingHelper
    {
        #region Constructors

        public UserSettingHelper()
        {
            this.LoadUserSettings();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each user setting's name and value.
        /// </summary>
        public List<KeyValuePair<string, string>> UserSettings { get; private set; }

        /// <summary>
        /// The serial settings that follow the port name in the Modbus RTU agent's port
        /// configuration: ",parity,data bits,stop bits,flow,interval", as
        /// Dalnonia.SICom.Infrastructure's ConfigurationModel.PortConfig builds them.
        /// </summary>
        public string PortConfigRTU
        {
            get
            {
                return "," + Settings.Default.DefaultParity + "," + Settings.Default.DefaultDataBits + "," + Settings.Default.DefaultStopBits
                       + "," + Settings.Default.DefaultFlow + "," + Settings.Default.DefaultTimeoutGlobalRTU;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores value in the user setting named key and saves the user settings.
        /// </summary>
        public void UpdateUserSetting(string key, string value)
        {
            SettingsProperty property = Settings.Default.Properties[key];
            Settings.Default[key] = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value);
            Settings.Default.Save();
            this.LoadUserSettings();
        }

        private void LoadUserSettings()
        {
            this.UserSettings = Settings.Default.Properties.Cast<SettingsProperty>()
                .Where(x => x.Attributes[typeof(UserScopedSettingAttribute)] != null)
                .Select(x => new KeyValuePair<string, string>(x.Name, System.Convert.ToString(Settings.Default[x.Name], System.Globalization.CultureInfo.InvariantCulture)))
                .ToList();
        }

        #endregion
    }
}
