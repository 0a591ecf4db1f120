namespace Dalnonia.SICom.Presentation.Core
{
    using System.Windows;

    /// <summary>
    /// Shows and closes the splash window while the application starts.
    /// </summary>
    public static class Splasher
    {
        #region Properties

        /// <summary>
        /// The splash window.
        /// </summary>
        public static Window Splash { get; set; }

        #endregion

        #region Methods

        public static void ShowSplash()
        {
            if (Splash != null)
                Splash.Show();
        }

        public static void CloseSplash()
        {
            if (Splash != null)
            {
                Splash.Close();
                Splash = null;
            }
        }

        #endregion
    }
}
