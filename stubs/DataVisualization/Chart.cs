// Stand-in for System.Windows.Controls.DataVisualization.Charting.Chart of the WPF Toolkit's
// DataVisualization assembly (not served here): the chart that HelperSettingsWindow.xaml places.
// It shows an empty plot area.
namespace System.Windows.Controls.DataVisualization.Charting
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Chart control.
    /// </summary>
    public class Chart : ContentControl
    {
    }
}
