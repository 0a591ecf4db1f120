using System.ComponentModel;

namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Event's args of the change of operaiton's progress bar 
    /// </summary>
    public class DogTagsProgressChangedEventArgs : ProgressChangedEventArgs
    {
        /// <summary>
        /// The percentage and user token go to ProgressChangedEventArgs; only the message and error
        /// flag are set here.
        /// </summary>
        public DogTagsProgressChangedEventArgs(string message, bool error, int progressPercentage, object userToken) : base(progressPercentage, userToken) {
            // ProfileFind always starts false and is the only settable property, so a handler has
            // to set it after construction.
            this.ProfileFind = false;
            this.Message = message;
            this.Error = error;
        }

        /// <summary>
        /// Message of the operation
        /// </summary>
        public string Message { get; private set; }
        
        /// <summary>
        /// Flag that tells the errors 
        /// </summary>
        public bool Error { get; private set; }

        /// <summary>
        /// verify if profile is find with equipment 
        /// </summary>
        public bool ProfileFind { get; set; }
    }
}
