/*
 * View code-behind that only reacts to the grid splitter. Entering it forces a left-right resize
 * cursor app-wide, and leaving it forces the arrow. Neither handler acts while the view shows the
 * wait cursor.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for CurveHelpView.xaml, shared by the curve help workspaces A, B and C.
    /// </summary>
    public partial class CurveHelpView : UserControl
    {
        #region Constructor

        public CurveHelpView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse.OverrideCursor applies to the whole application, not just this view, so the
            // wait check keeps busy feedback from being replaced.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }

        #endregion
    }
}
