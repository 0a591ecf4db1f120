/*
 * Shows an information dialog with a flavour-dependent icon; its single OK button closes it with a
 * true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class InfoWindow : Window
	{
		public InfoWindow()
		{
            // A failed icon lookup is ignored and the window keeps its default icon, while finally
            // still builds the content.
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

		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}
	}
}
