namespace Dalnonia.SICom.Presentation.Helpers
{
    using System;

    /// <summary>
    /// Passes the selected model from a view model to the chart view that draws it (oscillography
    /// and demands), which the chart controls cannot get through bindings.
    /// </summary>
    public class NotMvwmHelper
    {
        #region Events

        /// <summary>
        /// Raised with the launched model for the view to draw.
        /// </summary>
        public event EventHandler<GenericEventArgs> Mark;

        /// <summary>
        /// Raised by a view that asks the view model to launch its model again.
        /// </summary>
        public event EventHandler InverseMark;

        #endregion

        #region Properties

        /// <summary>
        /// While false, Lauch passes nothing to the view.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// True once a model has been launched.
        /// </summary>
        public bool IsLoaded { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Passes data to the view.
        /// </summary>
        public void Lauch(object data)
        {
            if (!this.IsEnabled)
                return;

            this.IsLoaded = true;
            EventHandler<GenericEventArgs> handler = this.Mark;
            if (handler != null)
                handler(this, new GenericEventArgs(data));
        }

        /// <summary>
        /// Asks the view model to launch its model again.
        /// </summary>
        public void InverseLaunch()
        {
            EventHandler handler = this.InverseMark;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
