/*
 * Code-behind that suppresses ListBox bring-into-view scrolling and shows a horizontal resize
 * cursor over a GridSplitter through Mouse.OverrideCursor.
 */
namespace Dalnonia.SICom.Presentation.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class ConfigurationsFileGView : UserControl
    { 
        public ConfigurationsFileGView()
        {
            InitializeComponent();
        }

        private void ListBox_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        { 
            // A handled request stops the list from scrolling to the requested item.
            e.Handled = true;
        }

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Cursor != Cursors.Wait)
            {
                Mouse.OverrideCursor = Cursors.SizeWE;
            }
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Cursor != Cursors.Wait)
            {
                // Arrow, not null, is set here, so the override keeps applying to the whole
                // application after the mouse leaves.
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }
    }
}
