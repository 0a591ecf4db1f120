// Stand-in for TechNewLogic.GraphIT.Hv.TimeDoublePlottingSystem, TimeDoubleCurve and their data
// types (TechNewLogic.GraphIT is not served here): the members the Demands and Oscillos views call.
namespace TechNewLogic.GraphIT.Hv
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using TechNewLogic.GraphIT.Hv.Horizontal;
    using TechNewLogic.GraphIT.Hv.Vertical;

    /// <summary>
    /// Curves of double values over a shared time axis.
    /// </summary>
    public class TimeDoublePlottingSystem
    {
        internal readonly List<TimeDoubleCurve> CurveList = new List<TimeDoubleCurve>();

        internal event EventHandler Changed;

        public TimeDoublePlottingSystem()
        {
            TimeAxis = new TimeAxis();
            TimeAxis.BoundsChanged += (s, e) => OnChanged();
        }

        public TimeAxis TimeAxis { get; private set; }

        public TimeDoubleCurve AddCurve(string uom, double lowerBound, double upperBound, Color color, RedrawTime redrawTime,
            AxisMatchingMode axisMatchingMode, CurveDrawingMode drawingMode, FloatingCommaValueFormater valueFormater,
            ValueFetchStrategy valueFetchStrategy, AxisFormat axisFormat)
        {
            return AddCurve(uom, lowerBound, upperBound, color, redrawTime, axisMatchingMode, drawingMode, valueFormater, valueFetchStrategy, axisFormat, int.MaxValue);
        }

        public TimeDoubleCurve AddCurve(string uom, double lowerBound, double upperBound, Color color, RedrawTime redrawTime,
            AxisMatchingMode axisMatchingMode, CurveDrawingMode drawingMode, FloatingCommaValueFormater valueFormater,
            ValueFetchStrategy valueFetchStrategy, AxisFormat axisFormat, int maxEntries)
        {
            var curve = new TimeDoubleCurve(color, maxEntries);
            curve.DoubleAxis.SetBounds(lowerBound, upperBound);
            curve.Changed += (s, e) => OnChanged();
            CurveList.Add(curve);
            OnChanged();
            return curve;
        }

        public void RemoveCurve(TimeDoubleCurve curve)
        {
            CurveList.Remove(curve);
            OnChanged();
        }

        /// <summary>
        /// The time axis here never follows the current time, so there is nothing to stop.
        /// </summary>
        public void DisableOnlineMode()
        {
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A curve of double values over time, with its own value axis.
    /// </summary>
    public class TimeDoubleCurve
    {
        internal event EventHandler Changed;

        private bool _IsVisible = true;

        internal TimeDoubleCurve(Color color, int maxEntries)
        {
            Color = color;
            DoubleAxis = new DoubleAxis();
            DataSeries = new DataSeries(maxEntries);
            DoubleAxis.BoundsChanged += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
            DataSeries.Appended += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        public Color Color { get; private set; }

        public DoubleAxis DoubleAxis { get; private set; }

        public DataSeries DataSeries { get; private set; }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set { _IsVisible = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>
    /// The entries of a curve, oldest first, at most the curve's maximum count.
    /// </summary>
    public class DataSeries
    {
        private readonly int _MaxEntries;
        private readonly List<TimeDoubleDataEntry> _Entries = new List<TimeDoubleDataEntry>();

        internal event EventHandler Appended;

        internal DataSeries(int maxEntries)
        {
            _MaxEntries = maxEntries;
        }

        public IEnumerable<TimeDoubleDataEntry> Entries
        {
            get { return _Entries; }
        }

        public void Append(IEnumerable<TimeDoubleDataEntry> entries)
        {
            _Entries.AddRange(entries);
            if (_Entries.Count > _MaxEntries) _Entries.RemoveRange(0, _Entries.Count - _MaxEntries);
            Appended?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A value at a time.
    /// </summary>
    public class TimeDoubleDataEntry
    {
        public TimeDoubleDataEntry(DateTime x, double y)
        {
            X = x;
            Y = y;
        }

        public DateTime X { get; private set; }

        public double Y { get; private set; }
    }

    /// <summary>
    /// How often a curve is redrawn.
    /// </summary>
    public enum RedrawTime
    {
        Ms500
    }

    /// <summary>
    /// How a curve joins its entries.
    /// </summary>
    public class CurveDrawingMode
    {
        public static CurveDrawingMode SimpleLine()
        {
            return new CurveDrawingMode();
        }
    }

    /// <summary>
    /// The decimal number format a curve is added with.
    /// </summary>
    public class FloatingCommaValueFormater
    {
    }

    /// <summary>
    /// How the value at a time between two entries is found; the stand-in draws straight lines
    /// between entries whichever is chosen.
    /// </summary>
    public abstract class ValueFetchStrategy
    {
    }

    /// <summary>
    /// Interpolates linearly between the two entries.
    /// </summary>
    public class InterpolationValueFetchStrategy : ValueFetchStrategy
    {
    }

    /// <summary>
    /// Holds the value of the entry before.
    /// </summary>
    public class SimpleValueFetchStrategy : ValueFetchStrategy
    {
    }
}
