/*
 * Yes/no confirmation dialog: the constructor tries to set a flavour-specific window icon before
 * loading the XAML, and the two buttons close the window through DialogResult, so ShowDialog
 * returns true for OK and false for Cancel.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Lógica de interacción para ConfirmWindow.xaml
    /// </summary>
    public partial class ConfirmWindow : Window
    {
        public ConfirmWindow()
        {
            try
            {
                string flavour = App.Current.Properties["Flavour"].ToString();

                if (flavour != null)
                {
                    Uri uri = new Uri("pack://application:,,,../Images/SICom_" + flavour + ".ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(uri);
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs in finally so the window still loads, with its default icon, even when
                // reading Flavour or creating the icon threw.
                InitializeComponent();
            }
        }
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
