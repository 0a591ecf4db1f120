/*
 * Turns one fault recording's command responses into per-channel sample series for display, then
 * writes them out as the header, configuration and data files of a COMTRADE record. LoadChannels
 * splits the feature responses into analog and digital channels. For each channel it creates a
 * view model and a matching data model in the same order. LoadDataRows then feeds every data row
 * into those data models by list position and marks which digital channels changed. The three
 * Generate methods read these same lists and the selected report, so they expect both loads to
 * have run; each does its writing inside a try block that returns false on an exception. The start
 * time, sample period and total duration are all derived from the report's frequency, samples per
 * cycle and cycle counts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dalnonia.SICom.App.Engine.Dto;
using Resources = Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one fault recording of the groups OscilloB to OscilloE, each of which gives
    /// its own responses through FeaturesOf and DataRowsOf. LoadChannels must run before
    /// LoadDataRows, because the per-channel sample lists are created there and row values are
    /// placed by channel position.
    /// </summary>
    public abstract class OscilloBusinessBaseViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Equipment data handed to every channel view model; its Identifier starts the first line
        /// of the configuration file.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Source of every report-derived value here: counts, cycles, frequency, trigger time and
        /// fault number.
        /// </summary>
        private CommandResponse _SelectedResponseOscillo;

        private ObservableCollection<OscilloChannelViewModel> _AnalogChannels;
        private ObservableCollection<OscilloChannelViewModel> _DigitalChannels;
        /// <summary>
        /// One data model per analog channel, added in the same order as _AnalogChannels; row
        /// values and file columns are placed by this order.
        /// </summary>
        private  List<ChannelAnalogDataModel> _ChannelsAnalogsDataRows;
        /// <summary>
        /// One data model per digital channel, kept index-aligned with _DigitalChannels so
        /// LoadDataRows can copy each Changed flag to the channel at the same index.
        /// </summary>
        private List<ChannelDigitalDataModel> _ChannelsDigitalDataRows;

        private string _TotalChannelsLoaded;
        private string _TotalDataRowsLoaded;

        /// <summary>
        /// Upper range limit written as the last field of every analog channel line in the
        /// configuration file.
        /// </summary>
        private const double MaxRange = 32768;
        /// <summary>
        /// Lower range limit written just before MaxRange on each analog channel line.
        /// </summary>
        private const double MinRange = -32768;

        /// <summary>
        /// Microseconds per second, used to turn the sampling rate into a sample period.
        /// </summary>
        private const int MicroSencodDivider = 1000000;
        #endregion

        #region Constructores
        /// <summary>
        /// Only stores the inputs and creates empty collections; nothing is read from the report
        /// until the load methods or the properties run.
        /// </summary>
        protected OscilloBusinessBaseViewModel(EquipmentData equipmentData,CommandResponse selectedResponseOscillo)
        {
            _EquipmentData = equipmentData;
            _SelectedResponseOscillo = selectedResponseOscillo;

            _AnalogChannels = new ObservableCollection<OscilloChannelViewModel>();
            _DigitalChannels = new ObservableCollection<OscilloChannelViewModel>();

            _ChannelsAnalogsDataRows = new List<ChannelAnalogDataModel>();
            _ChannelsDigitalDataRows = new List<ChannelDigitalDataModel>();
        }
        #endregion

        #region Propiedades
        public short Oscillo
        {
            // The report's fault number, which is also written into the header file and appended
            // to OscilloName.
            get { return _SelectedResponseOscillo.DataOscilloReport.Fault; }
        }

        public string OscilloName
        {
            // Culture-formatted trigger time joined to the fault number by the resource separator.
            get { return  _SelectedResponseOscillo.DataOscilloReport.OscilloDateTimeCulture + Resources.General.SeparatorOscillo + _SelectedResponseOscillo.DataOscilloReport.Fault; }
        }

        public string OscilloFileName
        {
            get { return _SelectedResponseOscillo.DataOscilloReport.FileNameDateTime; }
        }

        public int Position
        {
            get { return (int)_SelectedResponseOscillo.Position; }
        }

        public int TotalChannels
        {
            get
            {
                // Channel counts declared by the report, not the number actually built by
                // LoadChannels.
                return _SelectedResponseOscillo.DataOscilloReport.AnalogChannels + _SelectedResponseOscillo.DataOscilloReport.DigialChannels;
            }
        }

        public int TotalDataRows
        {
            get
            {
                // Expected sample count per channel, for example 10 cycles at 20 samples per cycle
                // gives 200.
                return _SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles;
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

        public ObservableCollection<OscilloChannelViewModel> DigitalChannelsWithChanges
        {
            // Builds a new filtered collection on every read, so it only reflects IsWithChange
            // after LoadDataRows has set those flags and raised this property.
            get { return new ObservableCollection<OscilloChannelViewModel>(_DigitalChannels.Where(x => x.IsWithChange)); }
            set
            {
                // Replaces the full digital channel list; the getter still returns only the
                // entries of that list that have changes.
                _DigitalChannels = value;
                RaisePropertyChanged("DigitalChannelsWithChanges");
            }
        }

        public List<ChannelAnalogDataModel> ChannelsAnalogsDataRows
        {
            get { return _ChannelsAnalogsDataRows; }
        }

        public List<ChannelDigitalDataModel> ChannelsDigitalDataRows
        {
            get { return _ChannelsDigitalDataRows; }
        }

        /// <summary>
        /// Start of the recording: the trigger time moved back by the pre-fault cycles, computed in
        /// ticks, so at 60 Hz 5 pre-fault cycles give 83.33 ms. Rebuilding the DateTime keeps only
        /// components down to the millisecond and drops finer ticks.
        /// </summary>
        public DateTime StarDateTime
        {
            get
            {
                var startDateTime = new DateTime(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Year, _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Month, _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Day, _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Hour, _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Minute, _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Second, _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond);
                // The offset goes through a double before rounding to whole ticks, so 5 cycles at
                // 60 Hz give 10,000,000 × 5 / 60 = 833,333.33 ticks, which rounds to 833,333. The
                // value is recomputed on every read.
                startDateTime = startDateTime.Subtract(TimeSpan.FromTicks(Convert.ToInt64(TimeSpan.TicksPerSecond * (double)_SelectedResponseOscillo.DataOscilloReport.FaultCycles / _SelectedResponseOscillo.DataOscilloReport.FrecuencyCalculate)));
                return startDateTime;
            }
        }

        /// <summary>
        /// Highest screen value across all analog channels; Enumerable.Max throws on an empty list,
        /// so this needs at least one analog channel loaded.
        /// </summary>
        public double MaxScreen { get { return _ChannelsAnalogsDataRows.Max(x => x.MaxScreen); } }
        
        /// <summary>
        /// Lowest screen value across analog channels, with the same non-empty requirement as
        /// MaxScreen.
        /// </summary>
        public double MinScreen { get { return _ChannelsAnalogsDataRows.Min(x => x.MinScreen); } }

        public double? AnalogUpperBoundY { get; set; }
        
        public double? AnalogLowerBoundY { get; set; }

        public DateTime AnalogUpperBoundX { get; set; }

        public DateTime AnalogLowerBoundX { get; set; }

        public bool FirstLoad { get; set; }

        public bool IsLoaded { get; set; }

        public bool IsError { get; set; }

        public int ErrorCountChannels { get; set; }

        public int ErrorCountDataRows { get; set; }

        public double TotalTime
        {
            get 
            {
                // Reduces to TotalCycles / frequency in seconds, so 10 cycles at 50 Hz give (1 /
                // 50 / 20) × 200 = 0.2 s; LoadDataRows uses it for the chart's right time bound.
                return (Convert.ToDouble(1) / _SelectedResponseOscillo.DataOscilloReport.FrecuencyCalculate / _SelectedResponseOscillo.DataOscilloReport.SamplesCycles) * ((_SelectedResponseOscillo.DataOscilloReport.TotalCycles * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles));
            }
        }

        public string TotalChannelsLoaded
        {
            get { return _TotalChannelsLoaded; }
            set
            {
                _TotalChannelsLoaded = value;
                RaisePropertyChanged("TotalChannelsLoaded");
            } 
        }

        public string TotalDataRowsLoaded
        {
            get { return _TotalDataRowsLoaded; }
            set
            {
                _TotalDataRowsLoaded = value;
                RaisePropertyChanged("TotalDataRowsLoaded");
            }
        }
                
        #endregion

        #region Metodos Protegidos
        /// <summary>
        /// The recording group's channel feature responses.
        /// </summary>
        protected abstract ObservableCollection<CommandResponse> FeaturesOf(CommandResponses responses);

        /// <summary>
        /// The recording group's data row responses.
        /// </summary>
        protected abstract ObservableCollection<CommandResponse> DataRowsOf(CommandResponses responses);
        #endregion

        #region Metodos Publicos
        public void LoadChannels(CommandResponses responses)
        {
            // Sample period in milliseconds. At 50 Hz with 20 samples per cycle, 1000000 / 1000
            // gives 1000, which is 1 ms. At 60 Hz with 16 samples, 1000000 / 960 gives 1041.67,
            // which is 1.04167 ms.
            var oscilloPeriod = Convert.ToDouble(Convert.ToDouble(Convert.ToDouble(MicroSencodDivider) / (_SelectedResponseOscillo.DataOscilloReport.FrecuencyCalculate * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles)) / Convert.ToDouble(1000));
            OscilloChannelViewModel channel;
            // Only responses with the feature request name are used, taken in Position order; this
            // order sets each channel's position in the lists and so which row value it receives.
            foreach (var response in FeaturesOf(responses).Where(x => x.Name == Resources.General.RequestOscilloFeature).OrderBy(x => x.Position))
            {
                // Channel and unit names are trimmed before the channel view model is built.
                channel = new OscilloChannelViewModel(response.DataOscilloFeature.Feature, response.DataOscilloFeature.Channel.Trim(), response.DataOscilloFeature.ChannelUnity.Trim(), response.DataOscilloFeature.ChannelType, response.DataOscilloFeature.Scale, _EquipmentData);
                // Only the analog type value goes to the analog lists; any other channel type is
                // treated as digital.
                if (response.DataOscilloFeature.ChannelType == Resources.General.AnalogChannelType)
                {
                    _AnalogChannels.Add(channel);
                    // Each analog data model gets the channel's Index and scale, plus the shared
                    // sample period in milliseconds and start time, so its samples can be timed
                    // from the recording start.
                    _ChannelsAnalogsDataRows.Add(new ChannelAnalogDataModel(channel.Index, channel.Scale, oscilloPeriod,StarDateTime));
                }
                else
                {
                    _DigitalChannels.Add(channel);
                    // Added in the same step as the view model above, which keeps both digital
                    // lists index-aligned.
                    _ChannelsDigitalDataRows.Add(new ChannelDigitalDataModel(channel.Index, oscilloPeriod, StarDateTime));
                }
            }

            // Progress text comparing channels built with channels the report declares, wrapped in
            // the resource start, separator and end characters.
            this.TotalChannelsLoaded = Resources.General.CharStartCounter + (_AnalogChannels.Count + _DigitalChannels.Count).ToString() + Resources.General.CharSeparatorCounter
                + (_SelectedResponseOscillo.DataOscilloReport.AnalogChannels + _SelectedResponseOscillo.DataOscilloReport.DigialChannels) + Resources.General.CharEndCounter; 
        }

        public void LoadDataRows(CommandResponses responses)
        {
            // Each data row response appends one sample to every channel, in Position order, so a
            // channel's sample count equals the number of matching rows.
            foreach (var response in DataRowsOf(responses).Where(x => x.Name == Resources.General.RequestOscilloDataRow).OrderBy(x => x.Position))
            {
                for (int i = 0; i < _ChannelsAnalogsDataRows.Count; i++)
                {
                    // The i-th analog value of a row goes to the i-th analog data model, relying
                    // on the order LoadChannels used.
                    _ChannelsAnalogsDataRows[i].AddData(response.DataOscilloDataRow.GetAnalogData(i));
                }

                for (int i = 0; i < _ChannelsDigitalDataRows.Count; i++)
                {
                    // Spreads the digital channels evenly over the row's digital groups: with 16
                    // channels and 2 groups, channels 0 to 7 get group 0, and channel 8 gives 8 /
                    // 16 × 2 = 1.0, so channels 8 to 15 get group 1.
                    var digitalGroup = System.Math.Truncate((Convert.ToDouble(i) / Convert.ToDouble(_ChannelsDigitalDataRows.Count)) * response.DataOscilloDataRow.DigitalGroups);
                    // The data model receives its own index and the group number with that group's
                    // raw data, so it can pick out its own bit.
                    _ChannelsDigitalDataRows[i].AddData(i, Convert.ToInt32(digitalGroup), response.DataOscilloDataRow.GetDigitalData(Convert.ToInt32(digitalGroup)));
                }
            }

            for (int i = 0; i < _DigitalChannels.Count; i++)
            {
                // Copies each data model's Changed result to the channel at the same index, which
                // DigitalChannelsWithChanges then filters on.
                _DigitalChannels[i].IsWithChange = _ChannelsDigitalDataRows[i].Changed;
            }

            // Samples loaded are read from the first analog data model, so this line needs at
            // least one analog channel or the indexer throws.
            TotalDataRowsLoaded = Resources.General.CharStartCounter + _ChannelsAnalogsDataRows[0].TotalData + Resources.General.CharSeparatorCounter
                + TotalDataRows + Resources.General.CharEndCounter;
                        
            // Notifies both lists so bindings re-read them; the digital one then returns a fresh
            // filtered collection built from the flags set above.
            RaisePropertyChanged("AnalogChannels");
            RaisePropertyChanged("DigitalChannelsWithChanges");

            // StarDateTime is built without a DateTimeKind, so ToUniversalTime treats it as local
            // time.
            AnalogLowerBoundX = StarDateTime.ToUniversalTime();
            // The right bound is the start time plus the whole recording length from TotalTime.
            AnalogUpperBoundX = StarDateTime.AddSeconds(TotalTime).ToUniversalTime();
        }

        public  bool GenerateComtradeHdrFile(string fileName)
        {
            try
            {
                // Opening with append false overwrites any existing file; ASCII encoding writes
                // any non-ASCII character as '?'.
                var fileWriter = new StreamWriter(fileName, false, Encoding.ASCII);
                
                var lineToWrite = new StringBuilder();
                lineToWrite.Append(Resources.General.ComtradeHDR);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(string.Empty);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(Resources.General.ComtradeHDRBlockSeparator);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(string.Empty);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                // Each of the following six lines writes a resource label, " = ", and one report
                // value.
                lineToWrite.Append(Presentation.Properties.Resources.FileHdrCyclesPreFault);
                lineToWrite.Append(" = ");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.FaultCycles);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(Presentation.Properties.Resources.FileHdrTotalCycles);
                lineToWrite.Append(" = ");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.TotalCycles);
                fileWriter.WriteLine(lineToWrite.ToString());
                
                lineToWrite = new StringBuilder();
                lineToWrite.Append(Presentation.Properties.Resources.FileHdrAnalogChannels);
                lineToWrite.Append(" = ");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.AnalogChannels);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(Presentation.Properties.Resources.FileHdrDigitalChannes);
                lineToWrite.Append(" = ");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.DigialChannels);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(Presentation.Properties.Resources.FileHdrOscillo);
                lineToWrite.Append(" = ");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.Fault);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(Presentation.Properties.Resources.FileHdrDateTime);
                lineToWrite.Append(" = ");
                // The trigger time is written in its culture-formatted text, not the fixed
                // COMTRADE date layout used in the configuration file.
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTimeCulture);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(string.Empty);
                fileWriter.WriteLine(lineToWrite.ToString());

                lineToWrite = new StringBuilder();
                lineToWrite.Append(Resources.General.ComtradeHDRBlockSeparator);
                fileWriter.WriteLine(lineToWrite.ToString());

                fileWriter.Flush();
                fileWriter.Close();
                fileWriter.Dispose();

                return true;
            }
            catch
            {
                // Any failure to create or write the file is reported only through the false
                // result.
                return false;
            }
        }

        public bool GenerateComtradeCfgFile(string fileName)
        {
            // Only the two scaling coefficients below use this invariant-style format; the other
            // numbers appended in this method use the current culture's formatting.
            var numberFormat = CultureInfo.CreateSpecificCulture("en-US").NumberFormat;
            try
            {
                var fileWriter = new StreamWriter(fileName, false, Encoding.ASCII);

                var lineToWrite = new StringBuilder();
                // The first line holds the equipment identifier followed by the resource revision
                // identifier.
                lineToWrite.Append(_EquipmentData.Identifier);
                lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                lineToWrite.Append(Resources.General.IdentifierComtradeEquipmentNumber);
                fileWriter.WriteLine(lineToWrite.ToString());

                //Línea 2: tt,mA,nD

                lineToWrite = new StringBuilder();
                // Counts come from the loaded channel lists: total first, then analog and digital
                // counts, each with its resource suffix.
                lineToWrite.Append(_AnalogChannels.Count() + _DigitalChannels.Count());
                lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                lineToWrite.Append((_AnalogChannels.Count()) + Resources.General.IdentifierChannelAnalog);
                lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                lineToWrite.Append((_DigitalChannels.Count()) + Resources.General.IdentifierChannelDigital);
                fileWriter.WriteLine(lineToWrite.ToString());

                //Linea 3 De los Canales Analógicos
                foreach (var analogChannel in _AnalogChannels)
                {
                    lineToWrite = new StringBuilder();
                    // Analog channels are numbered by their own Index from the feature response.
                    lineToWrite.Append(analogChannel.Index);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(analogChannel.Name);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    // The three separators in a row leave two empty fields between the channel
                    // name and its unit.
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(analogChannel.Unity);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    // Finds the data model with the same Index; LoadChannels creates one per
                    // analog channel, and a missing one would throw and make the method return
                    // false.
                    lineToWrite.Append(_ChannelsAnalogsDataRows.Where(x => x.Index == analogChannel.Index).FirstOrDefault().CoefficientACfg.ToString("G", numberFormat));                    
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(_ChannelsAnalogsDataRows.Where(x => x.Index == analogChannel.Index).FirstOrDefault().CoefficientBCfg.ToString("G", numberFormat));
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    // Skew comes from a resource, then the fixed MinRange and MaxRange close the
                    // line.
                    lineToWrite.Append(Resources.General.Skew);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(MinRange);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(MaxRange);
                    fileWriter.WriteLine(lineToWrite.ToString());
                }

                //Linea 3 De los Canales Digitales
                for (int i = 0; i < _DigitalChannels.Count; i++)
                {
                    lineToWrite = new StringBuilder();
                    // Digital channels are numbered 1 upward by list position, not by their Index.
                    lineToWrite.Append(i + 1);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(_DigitalChannels[i].Name);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(Resources.General.DigitalChannelNormalState);
                    fileWriter.WriteLine(lineToWrite.ToString());
                }

                //Linea 4
                lineToWrite = new StringBuilder();
                // The line frequency from the report.
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.FrecuencyCalculate);
                fileWriter.WriteLine(lineToWrite.ToString());

                //Linea 5
                lineToWrite = new StringBuilder();
                // The number of sampling-rate entries, taken from a resource.
                lineToWrite.Append(Resources.General.IdentifierComtradeSamplesTypeNumber);
                fileWriter.WriteLine(lineToWrite.ToString());

                //Linea 6
                lineToWrite = new StringBuilder();
                // Sampling rate and last sample number: 50 Hz × 20 samples per cycle gives 1000,
                // followed by the first analog channel's sample count.
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.FrecuencyCalculate * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles);
                lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                lineToWrite.Append(ChannelsAnalogsDataRows[0].TotalData);
                fileWriter.WriteLine(lineToWrite.ToString());

                //Linea 7 Falla Inicio
                lineToWrite = new StringBuilder();
                // First-sample time, the same StarDateTime the chart starts from.
                var faultDateTime = StarDateTime;

                lineToWrite.Append(faultDateTime.Month.ToString().PadLeft(2, '0'));
                lineToWrite.Append("/");
                lineToWrite.Append(faultDateTime.Day.ToString().PadLeft(2, '0'));
                lineToWrite.Append("/");
                // A four-digit year keeps only its last two digits.
                lineToWrite.Append(faultDateTime.Year.ToString().Substring(2, 2));
                lineToWrite.Append(",");
                lineToWrite.Append(faultDateTime.Hour.ToString().PadLeft(2, '0'));
                lineToWrite.Append(":");
                lineToWrite.Append(faultDateTime.Minute.ToString().PadLeft(2, '0'));
                lineToWrite.Append(":");
                lineToWrite.Append(faultDateTime.Second.ToString().PadLeft(2, '0'));
                lineToWrite.Append(".");
                // The fractional seconds field has six digits, in microseconds. A three-digit
                // value such as 123 ms becomes 123000. A shorter value is first left-padded to
                // three digits, so 45 ms becomes 045000 and 5 ms becomes 005000.
                if (faultDateTime.Millisecond > 99)
                {
                    lineToWrite.Append(faultDateTime.Millisecond.ToString().PadRight(6, '0'));
                }
                else
                {
                    lineToWrite.Append(faultDateTime.Millisecond.ToString().PadLeft(3, '0').PadRight(6, '0'));
                }
                fileWriter.WriteLine(lineToWrite.ToString());

                //Linea 8 Falla Disparo
                lineToWrite = new StringBuilder();
                
                // The trigger line uses the report time directly, so it keeps the original time
                // while the line above starts earlier by the pre-fault cycles.
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Month.ToString().PadLeft(2, '0'));
                lineToWrite.Append("/");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Day.ToString().PadLeft(2, '0'));
                lineToWrite.Append("/");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Year.ToString().Substring(2, 2));
                lineToWrite.Append(",");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Hour.ToString().PadLeft(2, '0'));
                lineToWrite.Append(":");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Minute.ToString().PadLeft(2, '0'));
                lineToWrite.Append(":");
                lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Second.ToString().PadLeft(2, '0'));
                lineToWrite.Append(".");
                // Same six-digit fractional second rule as the start time above.
                if (_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond > 99)
                {
                    lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond.ToString().PadRight(6, '0'));
                }
                else
                {
                    lineToWrite.Append(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0').PadRight(6, '0'));
                }
                fileWriter.WriteLine(lineToWrite.ToString());

                //Linea 9
                lineToWrite = new StringBuilder();
                // Declares the data file as text, matching the ASCII writer used by
                // GenerateComtradeDatFile.
                lineToWrite.Append("ASCII");

                fileWriter.WriteLine(lineToWrite.ToString());

                fileWriter.Flush();
                fileWriter.Close();
                fileWriter.Dispose();

                return true;
            }
            catch (Exception)
            {

                // Any exception, including a missing data model for a channel, ends with false,
                // and the file may be left partly written.
                return false;
            }

        }

        public  bool GenerateComtradeDatFile(string fileName)
        {
            try
            {
                // Sample period in microseconds, divided as doubles so that it matches the
                // sampling rate in the configuration file, for example 1041.67 at 60 Hz with 16
                // samples per cycle.
                double microSencodPeriod = (double)MicroSencodDivider / (_SelectedResponseOscillo.DataOscilloReport.FrecuencyCalculate * _SelectedResponseOscillo.DataOscilloReport.SamplesCycles);
                var fileWriter = new StreamWriter(fileName, false, Encoding.ASCII);

                // The row count comes from the first analog data model, so every channel is
                // assumed to hold at least that many samples.
                for (int i = 0; i < _ChannelsAnalogsDataRows[0].TotalData; i++)
                {
                    var lineToWrite = new StringBuilder();
                    // Sample numbers start at 1 while the time offset starts at 0, so sample 1 is
                    // at 0 µs and sample 2 at one period, for example 1000 at 1 kHz.
                    lineToWrite.Append((i + 1));
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    lineToWrite.Append(microSencodPeriod * i);
                    lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    // Analog values come first in data model order, matching the channel order in
                    // the configuration file.
                    for (int j = 0; j < _ChannelsAnalogsDataRows.Count; j++)
                    {
                        lineToWrite.Append(_ChannelsAnalogsDataRows[j].GetData(i));
                        lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    }

                    // Digital values follow the analog ones; every value, including the last, is
                    // followed by a separator.
                    for (int j = 0; j < _ChannelsDigitalDataRows.Count; j++)
                    {
                        lineToWrite.Append(_ChannelsDigitalDataRows[j].GetData(i));
                        lineToWrite.Append(Resources.General.SeparatorComtradeItem);
                    }
                    fileWriter.WriteLine(lineToWrite.ToString());
                    // The writer is flushed after every row, so each completed row is on disk even
                    // if a later row fails.
                    fileWriter.Flush();
                    
                }
                fileWriter.Close();
                fileWriter.Dispose();
                return true;
            }
            catch (Exception)
            {
                // A failure in any row returns false and leaves the rows already flushed in the
                // file.
                return false;
            }
        }
        #endregion
    }
}
