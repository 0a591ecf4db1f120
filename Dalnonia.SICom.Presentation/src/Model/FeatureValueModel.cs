using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// One feature of the connected model as shown by the main monitors: the feature name, the
    /// code taken from the model string and the description of the matching value.
    /// </summary>
    public class FeatureValueModel : ViewModelBase
    {
        #region Constructor

        public FeatureValueModel(string name, string value, string description)
        {
            this.Name = name;
            this.Value = value;
            this.Description = description;
        }

        #endregion

        #region Properties

        public string Name { get; private set; }

        public string Value { get; private set; }

        public string Description { get; private set; }

        #endregion
    }
}
