/*
 * Shows a warning dialog whose icon follows the application's "Flavour" property; its only handler
 * closes it with a true result from the OK button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class WarningWindow : Window
	{
		public WarningWindow()
		{
            try
            {
                // If the lookup or icon creation throws, the error is discarded and finally still
                // builds the window content.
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

		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}
	}
}
