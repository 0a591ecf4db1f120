using System.Windows.Controls;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for StatesBusinessCView.xaml
    /// </summary>
    public partial class StatesBusinessCView : UserControl
    {
        #region Constructor

        /// <summary>
        /// The states configuration view holds no logic of its own; all behaviour comes from its
        /// XAML and its view model.
        /// </summary>
        public StatesBusinessCView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
