/*
 * Runs a modal dialog with an icon chosen by the application's "Flavour" property. Its result
 * comes through DialogResult: the exit button gives true, and the cancel button or a stack panel
 * becoming Collapsed gives false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class ManeuverWindow : Window
	{
		public ManeuverWindow()
		{
            try
            {
                // Failures reading the flavour or loading the icon are swallowed by the empty
                // catch, leaving the default icon.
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
			this.DialogResult = false;
		}

		private void ButtonExit_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

        private void StackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The check is on the panel's own Visibility, so a Hidden panel keeps the dialog open.
            if (((StackPanel)sender).Visibility == System.Windows.Visibility.Collapsed)
            {
                // Close with false value.
                this.DialogResult = false;
            }
        }
	}
}
