/*
 * Runs a modal dialog whose icon depends on the "Flavour" entry in the application properties and
 * whose outcome is reported through DialogResult: one button returns false, the other true, and
 * collapsing a stack panel also returns false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class ChangeModelWindow : Window
	{
		public ChangeModelWindow()
		{
            try
            {
                string sFlavour = Application.Current.Properties["Flavour"].ToString();
                if (sFlavour != null)
                {
                    // A flavour value of "A" resolves to the resource ../Images/SICom_A.ico.
                    Uri iconUri = new Uri("pack://application:,,,../Images/SICom_" + sFlavour + ".ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(iconUri);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Because it sits in finally, the XAML content is built even when the icon step
                // throws and the empty catch discards the error.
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
            if (((StackPanel)sender).Visibility == System.Windows.Visibility.Collapsed)
            {
                // Close with false value.
                this.DialogResult = false;
            }
        }
	}
}
