/*
 * Code-behind of a modal dialog: the constructor picks the icon from the Flavour application
 * property, then loads the XAML; the two buttons end the dialog with true or false.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for ChangeHMISetupBusinessFWindow.xaml
    /// </summary>
    public partial class ChangeHMISetupBusinessFWindow : Window
    {
        /// <summary>
        /// Same icon loading as the other dialogs. Errors are ignored.
        /// </summary>
        public ChangeHMISetupBusinessFWindow()
        {
            try
            {
                string sFlavour = Application.Current.Properties["Flavour"].ToString();
                if (sFlavour != null)
                {
                    Uri iconUri = new Uri("pack://application:,,,../Images/SICom_" + sFlavour + ".ico", UriKind.RelativeOrAbsolute);
                    // BitmapFrame.Create throws if no icon resource matches the flavour name; the
                    // empty catch then leaves the window's default icon in place.
                    this.Icon = BitmapFrame.Create(iconUri);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                InitializeComponent();
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog then returns false, the same result the caller gets when the window is
            // closed from its title bar.
            this.DialogResult = false;
        }
    }
}
