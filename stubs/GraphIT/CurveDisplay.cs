// Stand-in for TechNewLogic.GraphIT.CurveDisplay (TechNewLogic.GraphIT is not served here): the
// control that the Demands and Oscillos views place. It draws each visible curve as a line over
// the time window of its plotting system and the value range of the curve's own axis.
namespace TechNewLogic.GraphIT
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using TechNewLogic.GraphIT.Hv;

    /// <summary>
    /// Control that shows the curves of a time/double plotting system.
    /// </summary>
    public class CurveDisplay : FrameworkElement, IDisposable
    {
        public CurveDisplay()
        {
            TimeDoublePlottingSystem = new TimeDoublePlottingSystem();
            TimeDoublePlottingSystem.Changed += (s, e) => InvalidateVisual();
        }

        /// <summary>
        /// The plotting system that holds the curves and the time axis.
        /// </summary>
        public TimeDoublePlottingSystem TimeDoublePlottingSystem { get; private set; }

        /// <summary>
        /// The curves, in the order they were added.
        /// </summary>
        public IEnumerable<TimeDoubleCurve> Curves
        {
            get { return TimeDoublePlottingSystem.CurveList; }
        }

        public void Dispose()
        {
            TimeDoublePlottingSystem.CurveList.Clear();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.White, null, new Rect(RenderSize));
            var axis = TimeDoublePlottingSystem.TimeAxis;
            double span = (axis.ActualUpperBound - axis.ActualLowerBound).Ticks;
            if (span <= 0) return;
            foreach (var curve in Curves.Where(c => c.IsVisible))
            {
                double range = curve.DoubleAxis.ActualUpperBound - curve.DoubleAxis.ActualLowerBound;
                if (range <= 0) continue;
                var pen = new Pen(new SolidColorBrush(curve.Color), 1);
                Point? last = null;
                foreach (var entry in curve.DataSeries.Entries)
                {
                    var point = new Point(
                        (entry.X - axis.ActualLowerBound).Ticks / span * RenderSize.Width,
                        (curve.DoubleAxis.ActualUpperBound - entry.Y) / range * RenderSize.Height);
                    if (last.HasValue) drawingContext.DrawLine(pen, last.Value, point);
                    last = point;
                }
            }
        }
    }
}
