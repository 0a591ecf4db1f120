/*
 * Sets a modal dialog's icon from the application's "Flavour" property, then builds its XAML
 * content. The cancel and exit buttons close it with false and true, and a stack panel turning
 * Collapsed closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class ChangePasswordsWindow : Window
	{
		public ChangePasswordsWindow()
		{
            try
            {
                // Any exception from reading the property or creating the icon frame is discarded
                // by the empty catch, which leaves the default window icon.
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
			// Setting DialogResult closes the window and hands the value back to the ShowDialog
			// caller.
			this.DialogResult = true;
		}

        private void StackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (((StackPanel)sender).Visibility == System.Windows.Visibility.Collapsed)
            {
                // Close with false value.
                this.DialogResult = false;
            }
        }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{

		}

		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			
		}
	}
}
