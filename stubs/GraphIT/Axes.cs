// Stand-in for the time and value axes of TechNewLogic.GraphIT (TechNewLogic.GraphIT.Hv.Horizontal
// and .Vertical; not served here): bounds that the views set and read back.
namespace TechNewLogic.GraphIT.Hv.Horizontal
{
    using System;

    /// <summary>
    /// The shared time axis of a plotting system.
    /// </summary>
    public class TimeAxis
    {
        public DateTime ActualLowerBound { get; private set; }

        public DateTime ActualUpperBound { get; private set; }

        public event EventHandler BoundsChanged;

        public void SetBounds(DateTime lowerBound, DateTime upperBound)
        {
            ActualLowerBound = lowerBound;
            ActualUpperBound = upperBound;
            BoundsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace TechNewLogic.GraphIT.Hv.Vertical
{
    using System;

    /// <summary>
    /// The value axis of a curve.
    /// </summary>
    public class DoubleAxis
    {
        public double ActualLowerBound { get; private set; }

        public double ActualUpperBound { get; private set; }

        public event EventHandler BoundsChanged;

        public void SetBounds(double lowerBound, double upperBound)
        {
            ActualLowerBound = lowerBound;
            ActualUpperBound = upperBound;
            BoundsChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// How a curve's value axis follows the others.
    /// </summary>
    public enum AxisMatchingMode
    {
        Default,
        ToMasterAxis,
        AutoMatch,
        AutoAdjustOnSpill,
        AutoASAP,
        Affected,
        ClosestPoint,
        WhenCurveVisible,
        LowerBoundAndSpanDominant
    }

    /// <summary>
    /// How the value axis labels its values.
    /// </summary>
    public enum AxisFormat
    {
        Double
    }
}
