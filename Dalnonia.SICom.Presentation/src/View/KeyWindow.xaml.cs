/*
 * Runs a modal dialog whose icon comes from the application's "Flavour" property and which returns
 * true from its OK button and false from its Cancel button through DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
    public partial class KeyWindow : Window
    {
        public KeyWindow()
        {
            try
            {
                // An exception here is caught and dropped, so the window opens with the default
                // icon.
                string sFlavour = Application.Current.Properties["Flavour"].ToString();
                if (sFlavour != null)
                {
                    Uri iconUri = new Uri("pack://application:,,,../Images/SICom_" + sFlavour + ".ico", UriKind.RelativeOrAbsolute);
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


        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Assigning DialogResult closes the dialog and becomes the return value of ShowDialog.
            this.DialogResult = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void SerialOption_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
