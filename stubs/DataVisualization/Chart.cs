// Stand-in for System.Windows.Controls.DataVisualization.Charting.Chart of the WPF Toolkit's
// DataVisualization assembly (not served here): the chart that HelperSettingsWindow.xaml places,
// and the line series it holds.
namespace System.Windows.Controls.DataVisualization.Charting
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Chart control.
    /// </summary>
    public class Chart : ContentControl
    {
    }

    /// <summary>
    /// Stand-in for the toolkit's Charting.LineSeries, placed in the chart: draws its items as one
    /// line, each item's independent value (x) against its dependent value (y), both read through
    /// their property names and scaled to the series' size.
    /// </summary>
    public class LineSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(LineSeries), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string IndependentValuePath { get; set; }

        public string DependentValuePath { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (ItemsSource == null)
            {
                return;
            }

            List<Point> points = ItemsSource.Cast<object>().Select(x => new Point(ValueOf(x, IndependentValuePath), ValueOf(x, DependentValuePath))).ToList();
            if (points.Count < 2)
            {
                return;
            }

            double minX = points.Min(x => x.X), minY = points.Min(x => x.Y);
            double scaleX = ActualWidth / Math.Max(points.Max(x => x.X) - minX, double.Epsilon);
            double scaleY = ActualHeight / Math.Max(points.Max(x => x.Y) - minY, double.Epsilon);
            StreamGeometry line = new StreamGeometry();
            using (StreamGeometryContext context = line.Open())
            {
                IList<Point> scaled = points.Select(x => new Point((x.X - minX) * scaleX, ActualHeight - (x.Y - minY) * scaleY)).ToList();
                context.BeginFigure(scaled[0], false, false);
                context.PolyLineTo(scaled.Skip(1).ToList(), true, false);
            }

            drawingContext.DrawGeometry(null, new Pen(Brushes.Black, 1), line);
        }

        private static double ValueOf(object item, string path)
        {
            return Convert.ToDouble(item.GetType().GetProperty(path).GetValue(item, null));
        }
    }
}
