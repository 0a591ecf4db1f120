using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for StatesView.xaml
    /// </summary>
    public partial class StatesView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Only splitter cursor handling is done here.
        /// </summary>
        public StatesView()
        {
            this.InitializeComponent();
        }
        #endregion Constructor
        #region GridSplitter_MouseEnter
        // se declara el efecto graficos Mouse en GridSplitter
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Uses a global override because the splitter has no cursor of its own, and skips it
            // while waiting.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }
        #endregion  GridSplitter_MouseEnter
        #region GridSplitter_MouseLeave
        // se declara el efecto graficos Mouse en GridSplitter
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            // Clears the splitter override on leave, and leaves a wait cursor untouched.
            if (this.Cursor != Cursors.Wait && Mouse.OverrideCursor == Cursors.SizeWE)
                Mouse.OverrideCursor = null;
        }
        #endregion GridSplitter_MouseLeave
    }
}
