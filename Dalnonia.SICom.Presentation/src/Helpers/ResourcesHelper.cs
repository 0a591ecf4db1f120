namespace Dalnonia.SICom.Presentation.Helpers
{
    using Dalnonia.SICom.Presentation.Properties;

    /// <summary>
    /// The messages shown by the splash window while the application starts.
    /// </summary>
    public static class ResourcesHelper
    {
        public static string InfoLoadUserSettings
        {
            get { return Resources.MessageInitUserSettings; }
        }

        public static string InfoLoadConfiguration
        {
            get { return Resources.MessageInitLoadConfig; }
        }
    }
}
