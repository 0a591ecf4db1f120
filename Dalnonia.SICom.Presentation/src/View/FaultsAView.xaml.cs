/*
 * Code-behind for a view that loads its XAML and swaps the application-wide mouse cursor to a
 * resize shape while the pointer is over a grid splitter, then back to an arrow when it leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    public partial class FaultsAView : UserControl
    {
        public FaultsAView()
        {
            InitializeComponent();
        }

        //Salida temporal de cursor al estar encima del gridsplitter
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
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
