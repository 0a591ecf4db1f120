/*
 * Holds one oscillography record selected from an equipment, turns its feature and data-row
 * responses into per-channel sample series for plotting, and writes them out as COMTRADE header,
 * configuration and data text files. The constructor stores the report and equipment data and
 * creates empty lists. LoadChannels fills the analog and digital channel lists with matching data
 * models, then LoadDataRows feeds every row response to those models and sets the progress text
 * and time-axis bounds. The configuration and data writers read those same lists, so they need
 * both load steps done first; start time, duration and sample period all come from the report's
 * frequency, samples per cycle and cycle counts.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using System.IO;
using System.Globalization;
using Dalnonia.SICom.Presentation.Properties;


namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class OscilloBusinessGViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Written as the minimum and maximum value fields of every analog channel line in the
        /// configuration file.
        /// </summary>
        private const Double MaxRange = 32768;
        private const Double MinRange = -32768;
        /// <summary>
        /// Microseconds per second; turns the sampling rate into the sample period written in the
        /// data file.
        /// </summary>
        private const Int32 MicroSencodDivider = 1000000;

        /// <summary>
        /// Passed to each channel view model, and its Identifier opens the configuration file.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Every derived property reads its DataOscilloReport, and it is never replaced after
        /// construction.
        /// </summary>
        private CommandResponse _SelectedResponseOscillo;
        /// <summary>
        /// Analog channels, in the same order as _ChannelsAnalogsDataRows.
        /// </summary>
        private ObservableCollection<OscilloChannelViewModel> _AnalogChannels;
        /// <summary>
        /// Holds every digital channel; the view only sees those with changes through
        /// DigitalChannelsWithChanges.
        /// </summary>
        private ObservableCollection<OscilloChannelViewModel> _DigitalChannels;
        /// <summary>
        /// The i-th model belongs to the i-th analog channel, and LoadDataRows and the file writers
        /// rely on that index alignment.
        /// </summary>
        private List<ChannelAnalogDataModel> _ChannelsAnalogsDataRows;
        /// <summary>
        /// Index-aligned with _DigitalChannels; LoadDataRows copies ChangedBusinessG across by
        /// position.
        /// </summary>
        private List<ChannelDigitalDataModel> _ChannelsDigitalDataRows;
        private String _TotalChannelsLoaded;
        private String _TotalDataRowsLoaded;

        #endregion
        #region Constructions

        public OscilloBusinessGViewModel(EquipmentData equipmentData, CommandResponse selectedResponseOscillo)
        {
            _EquipmentData = equipmentData;
            _SelectedResponseOscillo = selectedResponseOscillo;

            _AnalogChannels = new ObservableCollection<OscilloChannelViewModel>();
            _DigitalChannels = new ObservableCollection<OscilloChannelViewModel>();
            _ChannelsAnalogsDataRows = new List<ChannelAnalogDataModel>();
            _ChannelsDigitalDataRows = new List<ChannelDigitalDataModel>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Fault number of the selected report.
        /// </summary>
        public Int16 Oscillo => _SelectedResponseOscillo.DataOscilloReport.Fault;

        /// <summary>
        /// Culture-formatted report date, a separator, then the fault number.
        /// </summary>
        public String OscilloName => _SelectedResponseOscillo.DataOscilloReport.OscilloDateTimeCulture + General.SeparatorOscillo + _SelectedResponseOscillo.DataOscilloReport.Fault;

        public String OscilloFileName => _SelectedResponseOscillo.DataOscilloReport.FileNameDateTime;

        public Int32 Position => _SelectedResponseOscillo.Position.Value;

        /// <summary>
        /// Expected counts from the report, not the number of channels loaded.
        /// </summary>
        public Int32 TotalChannels => _SelectedResponseOscillo.DataOscilloReport.AnalogChannels + _SelectedResponseOscillo.DataOscilloReport.DigialChannels;
        
        /// <summary>
        /// Total samples from the report, divided by 4 and rounded up; 10 cycles of 20 samples give
        /// 200 and 50, while 7 cycles of 10 give 70, which is 17 remainder 2, so 18.
        /// </summary>
        public Int32 TotalDataRows
        {
            get
            {
                if ((_SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles) % 4 == 0)
                    return (_SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles) / 4;
                return ((_SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles) / 4) + 1;
            }
        }

        public ObservableCollection<OscilloChannelViewModel> AnalogChannels
        {
            get { return _AnalogChannels; }
            set
            {
                _AnalogChannels = value;
                RaisePropertyChanged("AnalogChannels");
            }
        }

        /// <summary>
        /// The getter builds a new filtered collection on every read, so adding to it does not
        /// reach _DigitalChannels; the setter replaces the whole digital list, including channels
        /// with no changes.
        /// </summary>
        public ObservableCollection<OscilloChannelViewModel> DigitalChannelsWithChanges
        {
            get
            {
                return new ObservableCollection<OscilloChannelViewModel>(_DigitalChannels.Where(x =>  x.IsWithChange));
            }
            set
            {
                _DigitalChannels = value;
                RaisePropertyChanged("DigitalChannelsWithChanges");
            }
        }

        /// <summary>
        /// Returns the live list, so callers see samples as LoadDataRows appends them.
        /// </summary>
        public List<ChannelAnalogDataModel> ChannelsAnalogsDataRows => _ChannelsAnalogsDataRows;

        public List<ChannelDigitalDataModel> ChannelsDigitalDataRows => _ChannelsDigitalDataRows;


        /// <summary>
        /// The report time marks the fault, so the recording starts FaultCycles power-system
        /// periods earlier. The value is rebuilt on every read.
        /// </summary>
        public DateTime StarDateTime
        {
            get
            {
                var startDateTime = new DateTime(
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Year,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Month,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Day,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Hour,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Minute,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Second,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond);

                // Rebuilding from the date parts drops sub-millisecond ticks and leaves Kind as
                // Unspecified. The pre-fault span is computed in ticks, so 50 Hz gives 20 ms per
                // cycle and 5 fault cycles give 100 ms, while at 60 Hz they give 83.33 ms. A
                // Frecuency of zero throws OverflowException.
                startDateTime = startDateTime.Subtract(TimeSpan.FromTicks(Convert.ToInt64(TimeSpan.TicksPerSecond * (double)_SelectedResponseOscillo.DataOscilloReport.FaultCycles / _SelectedResponseOscillo.DataOscilloReport.Frecuency)));
                return startDateTime;
            }
        }

        /// <summary>
        /// Enumerable.Max throws InvalidOperationException when no analog channel has been loaded.
        /// </summary>
        public double MaxScreen => _ChannelsAnalogsDataRows.Max(x => x.MaxScreen);

        /// <summary>
        /// Also throws InvalidOperationException on an empty analog list.
        /// </summary>
        public double MinScreen => _ChannelsAnalogsDataRows.Min(x => x.MinScreen);

        public Nullable<Double> AnalogUpperBoundY { get; set; }

        public Nullable<Double> AnalogLowerBoundY { get; set; }

        public DateTime AnalogUpperBoundX { get; set; }

        public DateTime AnalogLowerBoundX { get; set; }

        public Boolean FirstLoad { get; set; }

        public Boolean IsLoaded { get; set; }

        public Boolean IsError { get; set; }

        public Int32 ErrorCountChannels { get; set; }

        public Int32 ErrorCountDataRows { get; set; }

        /// <summary>
        /// Recording length in seconds, which reduces to TotalCycles / Frecuency; 50 Hz, 20 samples
        /// and 10 cycles give (0.02 / 20) × 200 = 0.2 s. The 1 is a double, so the division is
        /// never integer.
        /// </summary>
        public double TotalTime => ((((Convert.ToDouble((1)) / _SelectedResponseOscillo.DataOscilloReport.Frecuency) / _SelectedResponseOscillo.DataOscilloReport.SamplesCycles) * (_SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles)));

        public String TotalChannelsLoaded
        {
            get { return _TotalChannelsLoaded; }
            set
            {
                _TotalChannelsLoaded = value;
                RaisePropertyChanged("TotalChannelsLoaded");
            }
        }

        public String TotalDataRowsLoaded
        {
            get { return _TotalDataRowsLoaded; }
            set
            {
                _TotalDataRowsLoaded = value;
                RaisePropertyChanged("TotalDataRowsLoaded");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Must run before LoadDataRows. Channels are appended to whatever the lists already hold,
        /// and nothing is cleared first.
        /// </summary>
        public void LoadChannels(CommandResponses responses)
        {
            // Sample period in milliseconds for the plot models; 50 Hz with 20 samples per cycle
            // gives 1000 / 1000 = 1 ms.
            var time = Convert.ToDouble((1000d / (_SelectedResponseOscillo.DataOscilloReport.Frecuency * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles)));

            // Ordering by Position fixes channel order, and that order decides which value each
            // model gets, because LoadDataRows gives the i-th analog model GetAnalogData(i).
            foreach (var response in responses.ResponseFeaturesOscilloG.Where(x => x.Name == General.RequestOscilloFeature).OrderBy(x => x.Position))
            {
                // Name and unit are trimmed, so the configuration file gets them without padding.
                var channel = new OscilloChannelViewModel(response.DataOscilloFeature.Feature, response.DataOscilloFeature.Channel.Trim(), response.DataOscilloFeature.ChannelUnity.Trim(), response.DataOscilloFeature.ChannelType, response.DataOscilloFeature.Scale, _EquipmentData);

                // Any type other than the analog one is treated as digital.
                if (response.DataOscilloFeature.ChannelType == General.AnalogChannelType)
                {
                    _AnalogChannels.Add(channel);
                    // Every model gets the same sample period and start time, so all series share
                    // one time axis.
                    _ChannelsAnalogsDataRows.Add(new ChannelAnalogDataModel(channel.Index, channel.Scale, time, StarDateTime));
                }
                else
                {
                    _DigitalChannels.Add(channel);
                    _ChannelsDigitalDataRows.Add(new ChannelDigitalDataModel(channel.Index, time, StarDateTime));
                }
            }

            // Loaded count against the count the report expects, wrapped in the counter
            // characters.
            TotalChannelsLoaded = General.CharStartCounter + (_AnalogChannels.Count + _DigitalChannels.Count).ToString() + General.CharSeparatorCounter + (_SelectedResponseOscillo.DataOscilloReport.AnalogChannels + _SelectedResponseOscillo.DataOscilloReport.DigialChannels) + General.CharEndCounter;
        }

        /// <summary>
        /// Needs LoadChannels first and at least one analog channel, since
        /// _ChannelsAnalogsDataRows[0] is read below; with none it throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void LoadDataRows(CommandResponses responses)
        {
            // Rows are taken in Position order, so each model receives its data in that order.
            foreach (var response in responses.ResponseDataRowsOscilloG.Where(x => x.Name == General.RequestOscilloDataRow).OrderBy(x => x.Position))
            {

                // The i-th analog part of each row goes to the i-th analog model.
                for (var i = 0; i < _ChannelsAnalogsDataRows.Count; i++)
                    _ChannelsAnalogsDataRows[i].AddData(response.DataOscilloDataRowF.GetAnalogData(i));

                for (var i = 0; i < _ChannelsDigitalDataRows.Count; i++)
                {
                    // remainder holds a group index, found by mapping the channel's share of the
                    // digital list onto the row's groups. With 32 channels and 2 groups, i = 0 to
                    // 15 give 0 and i = 16 to 31 give 1. With 20 channels and 3 groups, i = 7
                    // gives 1.05, truncated to 1.
                    var remainder = Math.Truncate((Convert.ToDouble(i) / Convert.ToDouble(_ChannelsDigitalDataRows.Count)) * response.DataOscilloDataRowF.DigitalGroups);
                    // The model receives its own index, the group index and that group's data.
                    _ChannelsDigitalDataRows[i].AddData(i, Convert.ToInt32(remainder), response.DataOscilloDataRowF.GetDigitalData(Convert.ToInt32(remainder)));
                }
            }

            // Runs after all rows, so the flag reflects the whole recording.
            for (var i = 0; i < _DigitalChannels.Count; i++)
            {
                _DigitalChannels[i].IsWithChange = _ChannelsDigitalDataRows[i].ChangedBusinessG;
            }

            // Picks the expected total for the row counter. With 10 cycles of 20 samples,
            // TotalDataRows is 50, so 50 loaded shows 50 of 50, but 120 loaded exceeds it and
            // shows 120 of 200.
            if (TotalDataRows >= _ChannelsAnalogsDataRows[0].TotalData)
                TotalDataRowsLoaded = General.CharStartCounter + _ChannelsAnalogsDataRows[0].TotalData + General.CharSeparatorCounter + TotalDataRows + General.CharEndCounter;
            else
                TotalDataRowsLoaded = General.CharStartCounter + _ChannelsAnalogsDataRows[0].TotalData + General.CharSeparatorCounter + (_SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles) + General.CharEndCounter;

            // AnalogChannels notifies on its own, but DigitalChannelsWithChanges is a fresh
            // filtered copy, so the view only sees the new IsWithChange results after this
            // notification.
            RaisePropertyChanged("AnalogChannels");
            RaisePropertyChanged("DigitalChannelsWithChanges");

            // StarDateTime has Kind Unspecified, which ToUniversalTime treats as local time, so
            // both bounds move by the local UTC offset. The upper bound is the start plus
            // TotalTime.
            this.AnalogLowerBoundX = this.StarDateTime.ToUniversalTime();
            this.AnalogUpperBoundX = this.StarDateTime.AddSeconds(this.TotalTime).ToUniversalTime();
        }

        /// <summary>
        /// Writes the free-text header file: a title, separator blocks and one "label = value" line
        /// per report field. It reads only the report, so it does not need the load steps. An
        /// existing file is overwritten, and any exception returns false.
        /// </summary>
        public Boolean GenerateComtradeHdrFile(String fileName)
        {
            try
            {
                // With Encoding.ASCII, non-ASCII characters in the resource labels are written as
                // '?'.
                StreamWriter objWriter = new StreamWriter(fileName, false, Encoding.ASCII);

                StringBuilder Row = new StringBuilder();
                Row.Append(General.ComtradeHDR);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(string.Empty);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(General.ComtradeHDRBlockSeparator);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(string.Empty);
                objWriter.WriteLine(Row.ToString());
                
                // Labels come from localized resources, so their text follows the UI language.
                Row = new StringBuilder();
                Row.Append(Resources.FileHdrCyclesPreFault);
                Row.Append(" = ");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.FaultCycles);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(Resources.FileHdrTotalCycles);
                Row.Append(" = ");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.TotalCycles);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(Resources.FileHdrAnalogChannels);
                Row.Append(" = ");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.AnalogChannels);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(Resources.FileHdrDigitalChannes);
                Row.Append(" = ");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.DigialChannels);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(Resources.FileHdrOscillo);
                Row.Append(" = ");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.Fault);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(Resources.FileHdrDateTime);
                Row.Append(" = ");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTimeCulture);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(string.Empty);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(General.ComtradeHDRBlockSeparator);
                objWriter.WriteLine(Row.ToString());

                objWriter.Flush();
                objWriter.Close();
                objWriter.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the configuration lines in order: identifier, channel counts, one line per analog
        /// and per digital channel, frequency, rate count, rate and last sample, first-sample time,
        /// trigger time and file type. Counts come from the loaded lists, not the report. Any
        /// exception returns false.
        /// </summary>
        public Boolean GenerateComtradeCfgFile(String fileName)
        {
            // Forces '.' as the decimal separator for the coefficients whatever the UI culture.
            var provider = CultureInfo.CreateSpecificCulture("en-US").NumberFormat;

            try
            {
                var objWriter = new StreamWriter(fileName, false, Encoding.ASCII);

                var Row = new StringBuilder();
                Row.Append(_EquipmentData.Identifier);
                Row.Append(General.SeparatorComtradeItem);
                Row.Append(General.IdentifierComtradeEquipmentNumber);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                // Total channels first, then each count with its analog or digital suffix.
                Row.Append(_AnalogChannels.Count() + _DigitalChannels.Count());
                Row.Append(General.SeparatorComtradeItem);
                Row.Append(_AnalogChannels.Count() + General.IdentifierChannelAnalog);
                Row.Append(General.SeparatorComtradeItem);
                Row.Append(_DigitalChannels.Count() + General.IdentifierChannelDigital);
                objWriter.WriteLine(Row.ToString());

                // The two separators with nothing between them leave the phase and circuit fields
                // empty.
                foreach (var analogChannel in _AnalogChannels)
                {
                    Row = new StringBuilder();
                    Row.Append(analogChannel.Index);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(analogChannel.Name);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(analogChannel.Unity);
                    Row.Append(General.SeparatorComtradeItem);
                    // Found by Index; LoadChannels creates a model for each analog channel with
                    // the same Index, so FirstOrDefault finds one.
                    Row.Append(_ChannelsAnalogsDataRows.Where(x => x.Index == analogChannel.Index).FirstOrDefault().CoefficientACfg.ToString("G", provider));
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(_ChannelsAnalogsDataRows.Where(x => x.Index == analogChannel.Index).FirstOrDefault().CoefficientBCfg.ToString("G", provider));
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(General.Skew);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(MinRange);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(MaxRange);
                    objWriter.WriteLine(Row.ToString());
                }

                // Digital lines are numbered 1 to n by list position, unlike analog lines, which
                // use channel.Index. All digital channels are written, not only those with
                // changes.
                for (var i = 0; i < _DigitalChannels.Count; i++)
                {
                    Row = new StringBuilder();
                    Row.Append(i + 1);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(_DigitalChannels[i].Name);
                    Row.Append(General.SeparatorComtradeItem);
                    Row.Append(General.DigitalChannelNormalState);
                    objWriter.WriteLine(Row.ToString());
                }

                Row = new StringBuilder();
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.Frecuency);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                Row.Append(General.IdentifierComtradeSamplesTypeNumber);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                // Sampling rate in Hz, frequency × samples per cycle (50 × 20 = 1000), then the
                // last sample number, taken from the first analog model's loaded count.
                Row.Append((_SelectedResponseOscillo.DataOscilloReport.Frecuency * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles));
                Row.Append(General.SeparatorComtradeItem);
                Row.Append(_ChannelsAnalogsDataRows[0].TotalData);
                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                // The StarDateTime property is used so that the configuration file and the plot
                // agree on when the recording starts.
                var startDateTime = StarDateTime;

                // Writes mm/dd/yy,hh:mm:ss.ffffff; Substring(2, 2) keeps the last two digits of a
                // four-digit year.
                Row.Append(startDateTime.Month.ToString().PadLeft(2, '0'));
                Row.Append(@"/");
                Row.Append(startDateTime.Day.ToString().PadLeft(2, '0'));
                Row.Append(@"/");
                Row.Append(startDateTime.Year.ToString().Substring(2, 2));
                Row.Append(@",");
                Row.Append(startDateTime.Hour.ToString().PadLeft(2, '0'));
                Row.Append(@":");
                Row.Append(startDateTime.Minute.ToString().PadLeft(2, '0'));
                Row.Append(@":");
                Row.Append(startDateTime.Second.ToString().PadLeft(2, '0'));
                Row.Append(@".");
                // Milliseconds are padded out to six fractional digits: 123 gives "123000", 45
                // gives "045000" and 7 gives "007000".
                if (startDateTime.Millisecond > 99)
                    Row.Append(startDateTime.Millisecond.ToString().PadRight(6, '0'));
                else
                    Row.Append(startDateTime.Millisecond.ToString().PadLeft(3, '0').PadRight(6, '0'));

                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                // The trigger time is the report time itself, so it is later than the first line
                // by the pre-fault span.
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Month.ToString().PadLeft(2, '0'));
                Row.Append(@"/");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Day.ToString().PadLeft(2, '0'));
                Row.Append(@"/");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Year.ToString().Substring(2, 2));
                Row.Append(@",");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Hour.ToString().PadLeft(2, '0'));
                Row.Append(@":");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Minute.ToString().PadLeft(2, '0'));
                Row.Append(@":");
                Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Second.ToString().PadLeft(2, '0'));
                Row.Append(@".");
                if (_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond > 99)
                    Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond.ToString().PadRight(6, '0'));
                else
                    Row.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0').PadRight(6, '0'));

                objWriter.WriteLine(Row.ToString());

                Row = new StringBuilder();
                // File type of the data file written by GenerateComtradeDatFile.
                Row.Append("ASCII");
                objWriter.WriteLine(Row.ToString());


                objWriter.Flush();
                objWriter.Close();
                objWriter.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one line per sample of the first analog model: a 1-based sample number, the time
        /// offset in microseconds, the analog values, then the digital values. Each value is
        /// followed by a separator, so every line ends with one. Any exception returns false.
        /// </summary>
        public Boolean GenerateComtradeDatFile(String fileName)
        {
            try
            {
                // Sample period in microseconds, divided as doubles so that it matches the
                // sampling rate in the configuration file. At 50 Hz with 20 samples per cycle this
                // gives 1000 µs, and 60 Hz with 32 samples gives 520.83.
                double time = (double)MicroSencodDivider / (_SelectedResponseOscillo.DataOscilloReport.Frecuency * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles);
                StreamWriter objWriter = new StreamWriter(fileName, false, Encoding.ASCII);

                // Every model must hold at least TotalData samples, because GetData(i) is read for
                // each of them.
                for (int i = 0; i < _ChannelsAnalogsDataRows[0].TotalData; i++)
                {
                    StringBuilder Row = new StringBuilder();

                    Row.Append(i + 1);
                    Row.Append(General.SeparatorComtradeItem);
                    // At 1000 µs, the fourth line (i = 3) gets 3000; at 520.83 µs it gets 1562.5.
                    Row.Append(time * i);
                    Row.Append(General.SeparatorComtradeItem);

                    for (int j = 0; j < _ChannelsAnalogsDataRows.Count; j++)
                    {
                        Row.Append(_ChannelsAnalogsDataRows[j].GetData(i));
                        Row.Append(General.SeparatorComtradeItem);
                    }

                    for (int d = 0; d < _ChannelsDigitalDataRows.Count; d++)
                    {
                        try
                        {
                            Row.Append(_ChannelsDigitalDataRows[d].GetData(i));
                            Row.Append(General.SeparatorComtradeItem);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                    objWriter.WriteLine(Row.ToString());
                    // Flushing each line keeps the lines written so far in the file if a later
                    // line throws.
                    objWriter.Flush();
                }

                objWriter.Close();
                objWriter.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion


    }
}
