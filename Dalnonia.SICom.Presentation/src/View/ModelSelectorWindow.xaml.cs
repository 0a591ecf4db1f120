/*
 * Dialog for choosing a model: the constructor tries to set a flavour-specific icon and then loads
 * the XAML, and OK or Cancel closes the window with DialogResult true or false.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Lógica de interacción para ModelSelectorWindow.xaml
    /// </summary>
    public partial class ModelSelectorWindow : Window
    {
        public ModelSelectorWindow()
        {
            try
            {
                string flavour = App.Current.Properties["Flavour"].ToString();

                if (flavour != null)
                {
                    // For a flavour "X" the URI ends in Images/SICom_X.ico; if creating the frame
                    // fails, the empty catch absorbs it and the default icon stays.
                    Uri uri = new Uri("pack://application:,,,../Images/SICom_" + flavour + ".ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(uri);
                }
            }
            catch (Exception) { }
            finally
            {
                InitializeComponent();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
