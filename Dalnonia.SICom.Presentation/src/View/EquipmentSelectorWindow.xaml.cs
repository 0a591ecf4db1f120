/*
 * Dialog for picking an equipment from a list: the constructor tries to set a flavour-specific
 * icon and then loads the XAML; OK, or a double-click on a selected list item, closes it with
 * DialogResult true, and Cancel closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Lógica de interacción para EquipmentSelectorWindow.xaml
    /// </summary>
    public partial class EquipmentSelectorWindow : Window
    {
        public EquipmentSelectorWindow()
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
                // In finally so the XAML loads even when the icon step threw and the empty catch
                // discarded the error.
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

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click that leaves nothing selected, such as on empty list space, keeps the
            // dialog open.
            if (((ListBox)sender).SelectedItem != null)
                this.DialogResult = true;
        }
    }
}
