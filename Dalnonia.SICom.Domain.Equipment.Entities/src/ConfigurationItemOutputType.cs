namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    /// <summary>
    /// ConfigurationItemOutput.OutputType: the kind of output a configuration item edits.
    /// </summary>
    public enum ConfigurationItemOutputType
    {
        Led = 1,
        Output = 2,
        Logic = 3
    }
}
