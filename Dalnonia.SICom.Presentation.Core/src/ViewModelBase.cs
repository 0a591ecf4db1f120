namespace Dalnonia.SICom.Presentation.Core
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Base class of every view model: notifies property changes to the bound views.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Events

        /// <summary>
        /// Raised when a property of this view model changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Raises PropertyChanged for the given property name.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Drops the listeners of this view model.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged = null;
        }

        #endregion
    }
}
