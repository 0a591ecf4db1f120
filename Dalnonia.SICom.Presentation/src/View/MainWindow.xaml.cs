/*
 * Main ribbon window: chooses its icon from an application-wide Flavour value before loading its
 * XAML, and opens clicked hyperlinks outside the application.
 */
using Dalnonia.SICom.Presentation.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Diagnostics;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Fluent.RibbonWindow
    {
        #region Constructors

        public MainWindow()
        {
            try
            {
                // Any exception here, such as a missing Flavour entry in
                // Application.Current.Properties or no icon resource for that value, is swallowed
                // and the icon is just not set.
                String Flavour = Application.Current.Properties["Flavour"].ToString();
                if (Flavour != null)
                {
                    Uri uri = new Uri("pack://application:,,,../Images/SICom_" + Flavour + ".ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(uri);
                }
            }
            catch (Exception e)
            {
            }
            finally
            {
                // In finally so the XAML is loaded whether or not the icon step threw.
                InitializeComponent();
            }
        }

        #endregion

        #region Methods

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the link's absolute URI to Process.Start; setting Handled stops the Hyperlink
            // from also navigating on its own.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        #endregion
    }
}
