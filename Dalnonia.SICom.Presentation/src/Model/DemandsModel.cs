using System;
using System.Collections.Generic;
using System.Linq;
using TechNewLogic.GraphIT.Hv;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Series of one demand channel: each demand record gives one point (date and measure).
    /// </summary>
    public class DemandsModel
    {
        #region Variables
        private List<TimeDoubleDataEntry> _DataScreen; // Data collection of graph
        #endregion

        #region Constructor
        public DemandsModel(int index)
        {
            Index = index;
            _DataScreen = new List<TimeDoubleDataEntry>();
        }
        #endregion

        #region Properties
        // Index of channel
        public int Index { get; private set; }

        // Collection of demand data for using in graph
        public List<TimeDoubleDataEntry> DataScreen
        {
            get { return _DataScreen; }
        }

        // Gets value of Max Screen in Data Screen (0 with no data)
        public double MaxScreen
        {
            get { return _DataScreen.Count > 0 ? _DataScreen.Max(x => x.Y) : 0; }
        }

        // Gets value of Min Screen in Data Screen (0 with no data)
        public double MinScreen
        {
            get { return _DataScreen.Count > 0 ? _DataScreen.Min(x => x.Y) : 0; }
        }

        // Gets the date of the first record (now with no data)
        public DateTime MinDateTime
        {
            get { return _DataScreen.Count > 0 ? _DataScreen.Min(x => x.X).ToLocalTime() : DateTime.Now; }
        }

        // Gets the date of the last record (now with no data)
        public DateTime MaxDateTime
        {
            get { return _DataScreen.Count > 0 ? _DataScreen.Max(x => x.X).ToLocalTime() : DateTime.Now; }
        }
        #endregion

        #region Methods
        // Adding data: the graph works in UTC, as for the oscillography channels
        public void AddData(DateTime dateTime, float data)
        {
            _DataScreen.Add(new TimeDoubleDataEntry(dateTime.ToUniversalTime(), data));
        }
        #endregion
    }
}
