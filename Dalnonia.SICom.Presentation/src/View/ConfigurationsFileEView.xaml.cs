/*
 * User control whose code-behind only switches the application-wide cursor as the pointer crosses
 * its grid splitter: a resize arrow on entry and the normal arrow on exit.
 */
namespace Dalnonia.SICom.Presentation.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class ConfigurationsFileEView : UserControl
    { 
        public ConfigurationsFileEView()
        {
            InitializeComponent();
        }

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Checks this control's Cursor property rather than the global override; while it is
            // Wait, both handlers leave the cursor alone.
            if (Cursor != Cursors.Wait)
            {
                Mouse.OverrideCursor = Cursors.SizeWE;
            }
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Cursor != Cursors.Wait)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }
    }
}
