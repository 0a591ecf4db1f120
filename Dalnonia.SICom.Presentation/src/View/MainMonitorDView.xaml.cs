/*
 * Code-behind with no logic of its own beyond loading the control's content from its XAML markup.
 */
using System.Windows.Controls;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for MainMonitorDView.xaml
    /// </summary>
    public partial class MainMonitorDView : UserControl
    {

        #region Constructor

        public MainMonitorDView()
        {
            InitializeComponent();
        }

        #endregion

    }
}
