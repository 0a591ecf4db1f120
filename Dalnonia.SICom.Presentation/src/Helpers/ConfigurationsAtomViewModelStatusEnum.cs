namespace Dalnonia.SICom.Presentation.Helpers
{
    /// <summary>
    /// Which configuration ribbon options a configuration workspace enables.
    /// </summary>
    public enum ConfigurationsAtomViewModelStatusEnum
    {
        EnabledConfigurationsOptions,
        DisabledConfigurationsOptions,
        EnabledPartialConfigurationsOptions,
        DisabledPartialConfigurationsOptions
    }
}
