namespace Dalnonia.SICom.Presentation.Core
{
    using System;

    /// <summary>
    /// A view model shown as a workspace of the main window, which the user can close.
    /// </summary>
    public abstract class WorkspaceViewModel : ViewModelBase
    {
        #region Fields

        private RelayCommand _CloseCommand;

        #endregion

        #region Constructors

        protected WorkspaceViewModel()
        {
        }

        /// <summary>
        /// displayName, image and toolTip describe the workspace's tab; closeCommand, when given,
        /// replaces the default CloseCommand.
        /// </summary>
        protected WorkspaceViewModel(string displayName, string image, string toolTip, RelayCommand closeCommand)
        {
            this.DisplayName = displayName;
            this.Image = image;
            this.ToolTip = toolTip;
            this._CloseCommand = closeCommand;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when this workspace asks to be removed from the main window.
        /// </summary>
        public event EventHandler RequestClose;

        #endregion

        #region Properties

        public string DisplayName { get; private set; }

        public string Image { get; private set; }

        public string ToolTip { get; private set; }

        /// <summary>
        /// Asks the main window to close this workspace.
        /// </summary>
        public RelayCommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                    this._CloseCommand = new RelayCommand(x => this.OnRequestClose());
                return this._CloseCommand;
            }
        }

        #endregion

        #region Methods

        private void OnRequestClose()
        {
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
