/*
 * Constructs a settings window that takes its icon from the application's "Flavour" property and
 * then builds its XAML content; it defines no handlers of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Controls.DataVisualization.Charting;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class HelperSettingsWindow : Window
	{
		public HelperSettingsWindow()
		{
            // Errors while reading the property or loading the icon are swallowed, and finally
            // still calls InitializeComponent.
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
	}
}
