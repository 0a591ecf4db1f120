/*
 * Builds a modal dialog whose icon is picked by the application's "Flavour" property and which
 * reports its outcome through DialogResult: exit gives true, and cancel or a collapsing stack
 * panel gives false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class DateTimeWindow : Window
	{
		public DateTimeWindow()
		{
            try
            {
                // If the property read or icon load throws, the empty catch ignores it and the
                // default icon stays.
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
            // Hidden does not match this test, so only an explicit Collapsed on the panel ends the
            // dialog.
            if (((StackPanel)sender).Visibility == System.Windows.Visibility.Collapsed)
            {
                // Close with false value.
                this.DialogResult = false;
            }
        }
	}
}
