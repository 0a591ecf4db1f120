using System.Windows;
using System.Windows.Controls;
using Dalnonia.SICom.Presentation.ViewModel;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for MainMonitorAView.xaml
    /// </summary>
    public partial class MainMonitorAView : UserControl
    {
        #region Constructor
        /// <summary>
        /// No code-behind logic is needed here. The XAML only binds the monitor's values.
        /// </summary>
        public MainMonitorAView()
        {
            this.InitializeComponent();
        }
        #endregion Constructor
    }
}
