/*
 * Loads its XAML and marks every bring-into-view request from the list box as handled, so no
 * parent scrolls to reveal a focused or selected item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Dalnonia.SICom.Presentation.ViewModel;

namespace Dalnonia.SICom.Presentation.View
{
    public partial class SettingsFileView : UserControl
    {
        public SettingsFileView()
        {
            InitializeComponent();
        }

        // Eliminar scroll horizontal en editor de settings
        private void ListBox_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }
    }
}
