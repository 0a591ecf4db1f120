using System;
using System.Collections.Generic;
using System.Linq;
using TechNewLogic.GraphIT.Hv;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ChannelAnalogDataModel
    {
        #region Properties Const Range
        /// <summary>
        /// Data coefficients map the sample range [Min, Max] onto [-32768, 32768].
        /// </summary>
        private const double MaxRange = 32768; // Max value of Range
        private const double MinRange = -32768; // Min value of Range
        #endregion

        #region Variables
        private float _Scale; // Scale of waveform 
        private List<Int16> _Data; // Waveform data
        private List<TimeDoubleDataEntry> _DataScreen; // Data collection of graph
        private Int16? _Max; // Max Absolute of waveform data
        private Int16? _Min; // Min Absolute negative of waveform data
        private double? _CoefficientACfg; // Coefficient A of waveform config
        private double? _CoefficientBCfg; // Coefficient B of waveform config
        private double? _CoefficientADat; // Coefficient A of waveform data
        private double? _CoefficientBDat; // Coefficient B of waveform data
        private double _TimeStamp; // Time stamp of sampling rate
        private DateTime _StartDateTime; // Start time of date time
        #endregion

        #region Constructor
        public ChannelAnalogDataModel(int index, float scale, double timeStampStart, DateTime startDateTime)
        {
            Index = index;
            _TimeStamp = timeStampStart;
            _StartDateTime = startDateTime;
            _Scale = scale;
            _Data = new List<Int16>();
        }
        #endregion

        #region Properties
        
        // Gets Max data value
        private Int16 Max
        {
            // Cached on first read; samples added afterwards do not change it, and reading it
            // before any AddData throws on the empty list.
            get
            {
                if (!_Max.HasValue)
                {
                    _Max = _Data.Max();
                }
                return _Max.Value;
            }
        }
        // Gets Min data value
        private Int16 Min
        {
            get
            {
                if (!_Min.HasValue)
                {
                    _Min = _Data.Min();
                }
                return _Min.Value;
            }
        }
        // Gets Max data with scale
        private double MaxScale
        {
            get
            {
                return Max * _Scale;
            }
        }
        // Gets Min data with scale
        private double MinSacle
        {
            get
            {
                return Min * _Scale;
            }
        }

        // Index of channel
        public int Index { get; private set; }
        // Coefficient A of waveform config
        public double CoefficientACfg
        {
            get
            {
                if (!_CoefficientACfg.HasValue)
                {
                    // Slope from the full range back to the scaled range, e.g. Min=-100, Max=100,
                    // scale 0.5 gives (-50-50)/(-65536) ≈ 0.001526.
                    _CoefficientACfg = (MinSacle - MaxScale) / (MinRange - MaxRange);
                }
                return _CoefficientACfg.Value;
            }
        }
        // Coefficient B of waveform config
        public double CoefficientBCfg
        {
            get
            {
                if (!_CoefficientBCfg.HasValue)
                {
                    // Intercept chosen so MaxRange maps back onto MaxScale.
                    _CoefficientBCfg = MaxScale - (CoefficientACfg * MaxRange);
                }
                return _CoefficientBCfg.Value;
            }
        }
        // Coefficient A of waveform data
        public double CoefficientADat
        {
            get
            {
                if (!_CoefficientADat.HasValue)
                {
                    // Guards division by zero when every sample is equal; the slope becomes 0 so
                    // all samples map to CoefficientBDat.
                    if ((Min - Max) != 0)
                    {
                        // Min - Max is int, so the double numerator keeps this a floating
                        // division, e.g. Min=-100, Max=100 gives 327.68.
                        _CoefficientADat = (MinRange - MaxRange) / (Min - Max);
                    }
                    else
                    {
                        _CoefficientADat = 0;
                    }
                }
                return _CoefficientADat.Value;
            }
        }
        // Coefficient B of waveform data
        public double CoefficientBDat
        {
            get
            {
                if (!_CoefficientBDat.HasValue)
                {
                    // Intercept chosen so Max maps exactly onto MaxRange.
                    _CoefficientBDat = MaxRange - (Max * CoefficientADat);
                }
                return _CoefficientBDat.Value;
            }
        }
        // Collection of waveform data for using in graph
        public List<TimeDoubleDataEntry> DataScreen
        {
            get
            {
                // Built once and cached; samples added later never appear in DataScreen.
                if (_DataScreen == null)
                {
                    _DataScreen = new List<TimeDoubleDataEntry>();
                    TimeDoubleDataEntry instance;
                    for (int j = 0; j < _Data.Count; j++)
                    {
                        // _TimeStamp is scaled by 10000 ticks, i.e. treated as milliseconds per
                        // sample; 0.5 gives 5000 ticks between points.
                        instance = new TimeDoubleDataEntry(_StartDateTime.AddTicks(Convert.ToInt64(_TimeStamp * 10000) * j).ToUniversalTime(),
                            (CoefficientACfg) * Convert.ToInt32((_Data[j] * CoefficientADat) + CoefficientBDat) + CoefficientBCfg);
                        _DataScreen.Add(instance);
                    }
                }
                return _DataScreen;
            }
        }

        // Gets value of Max Screen in Data Screen
        public double MaxScreen
        {
            get
            {
                // Empty data returns 0 rather than letting Max throw on an empty sequence.
                if (DataScreen.Count > 0)
                {
                    return DataScreen.Max(x => x.Y);
                }
                return 0;
            }
        }
        // Gets value of Min Screen in Data Screen
        public double MinScreen
        {
            get
            {
                if (DataScreen.Count > 0)
                {
                    return DataScreen.Min(x => x.Y);
                }
                return 0;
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
        // Adding data collection
        public void AddData(Int16 data)
        {
            _Data.Add(data);
        }

        // Gets data with convert to the current value
        public String GetData(int index)
        {
            // Returns the range-stretched integer, not the scaled value plotted in DataScreen;
            // index must be within the added samples.
            return Convert.ToInt32((_Data[index] * CoefficientADat) + CoefficientBDat).ToString();
        }
        #endregion
    }
}
