/*
 * Hosts measurement content defined in XAML and switches the application-wide cursor to a
 * horizontal resize arrow while the pointer is over a grid splitter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    public partial class MeasuresCView : UserControl
    {
        #region Constructors

        public MeasuresCView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse.OverrideCursor affects the whole application, so it is left untouched while
            // this control shows the wait cursor.
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
        #endregion
    }
}
