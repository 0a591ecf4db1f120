using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// One selectable access level of a password; the name shown is the level number.
    /// </summary>
    public class AccessLevelModel : ViewModelBase
    {
        public AccessLevelModel(byte level)
        {
            this.Level = level;
        }

        public byte Level { get; private set; }

        public string Name
        {
            get { return Level.ToString(); }
        }
    }
}
