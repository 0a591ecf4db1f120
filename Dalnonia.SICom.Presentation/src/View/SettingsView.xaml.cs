/*
 * Loads its XAML and stops bring-into-view requests from the list box, so no parent scrolls to
 * reveal an item. Over a grid splitter it swaps the application-wide cursor to a resize shape,
 * restoring an arrow on leaving.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Dalnonia.SICom.Presentation.View
{
    public partial class SettingsView : UserControl
    {
        #region Constructor
        public SettingsView()
        {
            InitializeComponent();
        }
        #endregion

        #region Metodos
        // Eliminar scroll horizontal en editor de settings
        private void ListBox_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        //Salida temporal de cursor al estar encima del gridsplitter
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skipped while this control shows the wait cursor, so a busy state keeps its cursor.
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
