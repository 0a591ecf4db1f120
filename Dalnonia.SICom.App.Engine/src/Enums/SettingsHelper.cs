namespace Dalnonia.SICom.Infrastructure.Resources
{
    /// <summary>
    /// Helper curve of a setting (Setting.Helper): None marks a setting without a helper.
    /// </summary>
    public enum SettingsHelper
    {
        None = 0
    }
}
