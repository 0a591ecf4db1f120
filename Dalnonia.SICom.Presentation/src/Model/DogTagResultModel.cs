using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// One step reported while the equipment is identified: its message, and the error image when
    /// the step failed.
    /// </summary>
    public class DogTagResultModel : ViewModelBase
    {
        public DogTagResultModel(bool error, string message)
        {
            this.Error = error;
            this.Message = message;
        }

        public bool Error { get; private set; }

        public string Message { get; private set; }

        public string ImageResult
        {
            get { return Error ? "/SICom;component/Images/16x16/Error.png" : "/SICom;component/Images/16x16/Run.png"; }
        }
    }
}
