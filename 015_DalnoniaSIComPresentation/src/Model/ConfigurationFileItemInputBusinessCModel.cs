namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Holds only the buffer and the start position of an input section. It exposes no fields.
    /// </summary>
    public partial class ConfigurationFileItemInputBusinessCModel
    {
    }
}
