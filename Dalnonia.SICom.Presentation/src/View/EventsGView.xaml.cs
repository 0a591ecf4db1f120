/*
 * Loads the control from its XAML and switches the application-wide cursor to a horizontal resize
 * arrow while the pointer is over a grid splitter.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for EventsGView.xaml
    /// </summary>
    public partial class EventsGView : UserControl
    {
        public EventsGView()
        {
            InitializeComponent();
        }
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skips the change while this control shows the wait cursor, so a busy state keeps its
            // cursor visible.
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeWE;
            }
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }
    }
}
