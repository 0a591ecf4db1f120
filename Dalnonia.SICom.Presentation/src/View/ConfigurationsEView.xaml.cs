/*
 * Code-behind whose only behaviour is a resize cursor over a grid splitter.
 */
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for ConfigurationsEView.xaml
    /// </summary>
    public partial class ConfigurationsEView : UserControl
    {
        #region Contructors

        public ConfigurationsEView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Because Mouse.OverrideCursor covers the whole application, it is changed only when this
        /// control's cursor is not Wait, so a busy indicator stays on screen.
        /// </summary>
        void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }

        /// <summary>
        /// Sets the arrow back explicitly instead of removing the override, again skipping the Wait
        /// case.
        /// </summary>
        void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }

        #endregion
    }
}
