
/*
 * Carries one SNTP string, set by the constructor and replaceable later through its public setter.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    public class ConfigurationDataSNTP
    {
        public ConfigurationDataSNTP( string sntp )
        {
            SNTP = sntp;
        }

        public string SNTP
        {
            get;
            set;
        }
    }
}
