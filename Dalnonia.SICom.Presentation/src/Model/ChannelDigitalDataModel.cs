using System;
using System.Collections.Generic;
using System.Linq;
using TechNewLogic.GraphIT.Hv;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ChannelDigitalDataModel
    {
        #region Properties Const Range
        /// <summary>
        /// Each digital group of a data row is one 16-bit word, one bit per channel.
        /// </summary>
        private const int BitsGroup = 16; // Bits of a digital group
        #endregion

        #region Variables
        private List<bool> _Data; // Waveform data
        private List<TimeDoubleDataEntry> _DataScreen; // Data collection of graph
        private double _TimeStamp; // Time stamp of sampling rate
        private DateTime _StartDateTime; // Start time of date time
        #endregion

        #region Constructor
        public ChannelDigitalDataModel(int index, double timeStampStart, DateTime startDateTime)
        {
            Index = index;
            _TimeStamp = timeStampStart;
            _StartDateTime = startDateTime;
            _Data = new List<bool>();
        }
        #endregion

        #region Properties
        // Index of channel
        public int Index { get; private set; }

        // True when the channel changes its state at least once in the recording
        public bool Changed
        {
            get
            {
                return _Data.Any(x => x != _Data[0]);
            }
        }

        // Same rule for the recordings of business F
        public bool ChangedBusinessF
        {
            get { return Changed; }
        }

        // Same rule for the recordings of business G
        public bool ChangedBusinessG
        {
            get { return Changed; }
        }

        // Collection of waveform data for using in graph
        public List<TimeDoubleDataEntry> DataScreen
        {
            get
            {
                // Built once and cached, as for the analog channels.
                if (_DataScreen == null)
                {
                    _DataScreen = new List<TimeDoubleDataEntry>();
                    for (int j = 0; j < _Data.Count; j++)
                    {
                        // _TimeStamp is in milliseconds per sample, as for the analog channels.
                        _DataScreen.Add(new TimeDoubleDataEntry(_StartDateTime.AddTicks(Convert.ToInt64(_TimeStamp * 10000) * j).ToUniversalTime(), _Data[j] ? 1 : 0));
                    }
                }
                return _DataScreen;
            }
        }

        // Gets value of total data's count
        public int TotalData
        {
            get
            {
                return _Data.Count();
            }
        }
        #endregion

        #region Methods
        // Adding data collection: the channel's bit is taken out of the group word it lies in
        public void AddData(int channel, int group, uint data)
        {
            _Data.Add(((data >> (channel % BitsGroup)) & 1) == 1);
        }

        // Gets data as written in the COMTRADE data file (0 or 1)
        public String GetData(int index)
        {
            return _Data[index] ? "1" : "0";
        }
        #endregion
    }
}
