using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for EventsAView.xaml
    /// </summary>
    public partial class EventsAView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Has no logic beyond the splitter cursor handlers.
        /// </summary>
        public EventsAView()
        {
            this.InitializeComponent();
        }
        #endregion Constructor
        #region EventHandlers
        #region GridSplitter_MouseEnter
        // se declara el efecto graficos Mouse en GridSplitter
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shows the resize cursor over the splitter unless the control is showing the wait
            // cursor.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }
        #endregion GridSplitter_MouseEnter
        #region GridSplitter_MouseLeave
        // se declara el efecto graficos Mouse en GridSplitter
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            // Goes back to the arrow cursor, again unless a wait cursor is showing.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
        #endregion GridSplitter_MouseLeave
        #endregion EventHandlers
    }
}
