/*
 * Builds a modal dialog with a flavour-dependent icon and closes it through DialogResult: true
 * from the exit button, and false from the cancel button or when a stack panel becomes Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class CountersWindow : Window
	{
		public CountersWindow()
		{
            try
            {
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
			// DialogResult can only be set on a window opened with ShowDialog, and assigning it
			// closes the window.
			this.DialogResult = false;
		}

		private void ButtonExit_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

        private void StackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the panel's own Visibility is tested, so Hidden, or being hidden through a
            // parent, leaves the dialog open; only Collapsed closes it.
            if (((StackPanel)sender).Visibility == System.Windows.Visibility.Collapsed)
            {
                // Close with false value.
                this.DialogResult = false;
            }
        }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
}
