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

        #region Events

        /// <summary>
        /// Raised when this workspace asks to be removed from the main window.
        /// </summary>
        public event EventHandler RequestClose;

        #endregion

        #region Properties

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
