// Stand-in for System.Windows.Controls.DataVisualization.Charting.Chart of the WPF Toolkit's
// DataVisualization assembly (not served here): the chart that HelperSettingsWindow.xaml places.
// It shows its Title above an empty plot area.
namespace System.Windows.Controls.DataVisualization.Charting
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Chart control.
    /// </summary>
    public class Chart : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Chart), new PropertyMetadata(null, (d, e) => ((Chart)d).Content = e.NewValue));

        /// <summary>
        /// Title shown by the chart.
        /// </summary>
        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
