namespace Dalnonia.SICom.Presentation.Core
{
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// Holds the message that the splash window shows while the application starts.
    /// </summary>
    public class MessageListener : ViewModelBase
    {
        #region Fields

        private static MessageListener _Instance;
        private string _Message;

        #endregion

        #region Properties

        public static MessageListener Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new MessageListener();
                return _Instance;
            }
        }

        /// <summary>
        /// The last message received.
        /// </summary>
        public string Message
        {
            get { return this._Message; }
            set
            {
                this._Message = value;
                this.RaisePropertyChanged("Message");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows message and lets the dispatcher render it before the caller goes on.
        /// </summary>
        public void ReceiveMessage(string message)
        {
            this.Message = message;
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }

        #endregion
    }
}
