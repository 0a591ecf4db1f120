/*
 * Code-behind for a user control whose only logic sets the application-wide override cursor to a
 * horizontal resize cursor while the mouse is over a grid splitter, and back to the arrow when it
 * leaves.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for EventsBView.xaml
    /// </summary>
    public partial class EventsBView : UserControl
    {
        public EventsBView()
        {
            InitializeComponent();
        }

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Both handlers do nothing while this control's own Cursor is Wait, so hovering the
            // splitter does not replace that busy cursor.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
    }
}
