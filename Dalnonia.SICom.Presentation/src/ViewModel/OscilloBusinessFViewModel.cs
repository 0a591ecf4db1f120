/*
 * Turns an oscillography report and its device responses into chart-ready channel data, and
 * exports that data as COMTRADE-style header, configuration and data files. The constructor keeps
 * the equipment data and the selected report response, which every derived property reads.
 * LoadChannels must run first: it builds channel view models and index-aligned per-channel data
 * models in position order. LoadDataRows then feeds each sample row into those models, marks
 * digital channels that changed, fills the progress counters and sets the chart's time bounds. The
 * three Generate methods read the loaded models, so they are meaningful only after both loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Dalnonia.SICom.Presentation.ViewModel 
{
    public class OscilloBusinessFViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// MinRange and MaxRange are written unchanged as the last two fields of every analog
        /// channel line in the configuration file.
        /// </summary>
        const double MaxRange = 32768;
        const double MinRange = -32768;
        /// <summary>
        /// Microseconds per second; GenerateComtradeDatFile uses it to turn sample spacing into
        /// microsecond timestamps.
        /// </summary>
        const int MicroSencodDivider = 1000000;
        private EquipmentData _EquipmentData;
        private CommandResponse _SelectedResponseOscillo;
        /// <summary>
        /// Filled by LoadChannels in position order, in lockstep with _ChannelsAnalogsDataRows, so
        /// entry i in both lists describes the same analog channel.
        /// </summary>
        private ObservableCollection<OscilloChannelViewModel>
            _AnalogChannels;
        /// <summary>
        /// Appended in lockstep with _ChannelsDigitalDataRows; LoadDataRows copies change flags
        /// across the two lists by shared index.
        /// </summary>
        private ObservableCollection<OscilloChannelViewModel>
            _DigitalChannels;
        private List<ChannelAnalogDataModel>
            _ChannelsAnalogsDataRows;
        private List<ChannelDigitalDataModel>
            _ChannelsDigitalDataRows;
        /// <summary>
        /// Counter text comparing what was loaded with what the report declares, rebuilt by
        /// LoadChannels and LoadDataRows.
        /// </summary>
        private string _TotalChannelsLoaded;
        private string _TotalDataRowsLoaded;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Only stores the inputs and creates empty collections; nothing is loaded until
        /// LoadChannels and LoadDataRows are called.
        /// </summary>
        public OscilloBusinessFViewModel(EquipmentData equipmentData,
            CommandResponse selectedResponseOscillo)
        {
            _EquipmentData = equipmentData;
            _SelectedResponseOscillo = selectedResponseOscillo;
            _AnalogChannels = new ObservableCollection<
                OscilloChannelViewModel>();
            _DigitalChannels = new ObservableCollection<
                OscilloChannelViewModel>();
            _ChannelsAnalogsDataRows = new List<ChannelAnalogDataModel>();
            _ChannelsDigitalDataRows = new List<ChannelDigitalDataModel>();
        }

        #endregion Constructors

        #region Public Members

        public Int16 Oscillo
        {
            get
            {
                return _SelectedResponseOscillo.
                    DataOscilloReport.Fault;
            }
        }

        public string OscilloName
        {
            get
            {
                // Combines the culture-formatted report time and the Fault number with the
                // separator string between them.
                return _SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTimeCulture + 
                    General.SeparatorOscillo +
                    _SelectedResponseOscillo.DataOscilloReport.Fault;
            }
        }

        public string OscilloFileName
        {
            get
            {
                return _SelectedResponseOscillo.
                    DataOscilloReport.FileNameDateTime;
            }
        }

        public Int32 Position
        {
            get
            {
                // Position is read through .Value, so a response without a position throws
                // InvalidOperationException here.
                return _SelectedResponseOscillo.Position.Value;
            }
        }

        public Int32 TotalChannels
        {
            get
            {
                // Channel counts as declared by the report, not as loaded; TotalChannelsLoaded
                // shows both side by side.
                return _SelectedResponseOscillo.DataOscilloReport.AnalogChannels +
                    _SelectedResponseOscillo.DataOscilloReport.DigialChannels;
            }
        }
        
        public Int32 TotalDataRows
        {
            get
            {
                // Expected sample rows, e.g. 30 cycles × 16 samples per cycle = 480; LoadDataRows
                // shows this next to the rows actually loaded.
                return _SelectedResponseOscillo.DataOscilloReport.TotalCycles *
                    _SelectedResponseOscillo.DataOscilloReport.SamplesCycles;
            }
        }

        public ObservableCollection<OscilloChannelViewModel>
            AnalogChannels
        {
            get
            {
                return this._AnalogChannels;
            }
            set
            {
                _AnalogChannels = value;
                RaisePropertyChanged("AnalogChannels");
            }
        }

        public ObservableCollection<OscilloChannelViewModel>
            DigitalChannelsWithChanges
        {
            get
            {
                // Each read returns a new filtered copy, so items added to the returned collection
                // are not stored, and IsWithChange must be set before reading for the filter to
                // include a channel.
                return new ObservableCollection<OscilloChannelViewModel>(
                    _DigitalChannels.Where(x=>x.IsWithChange == true));
            }
            set
            {
                // Stores the given collection unfiltered; the getter filters it again on the next
                // read.
                _DigitalChannels = value;
                RaisePropertyChanged("DigitalChannelsWithChanges");
            }
        }

        public List<ChannelAnalogDataModel>
            ChannelsAnalogsDataRows
        {
            get
            {
                return this._ChannelsAnalogsDataRows;
            }
        }

        public List<ChannelDigitalDataModel>
            ChannelsDigitalDataRows
        {
            get
            {
                return this._ChannelsDigitalDataRows;                
            }
        }

        public DateTime StarDateTime
        {
            get
            {
                // Rebuilding from the components keeps only whole milliseconds and gives a
                // DateTime of Unspecified kind.
                DateTime oscilloDate =
                    new DateTime(_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Year,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Month,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Day,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Hour,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Minute,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Second,
                    _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.Millisecond
                    );
                // Moves the timestamp back by the pre-fault cycles to get the time of the first
                // sample. The shift is computed in ticks: at 60 Hz, 5 pre-fault cycles subtract
                // 83.33 ms.
                oscilloDate = oscilloDate.
                    Subtract(TimeSpan.FromTicks(Convert.ToInt64(TimeSpan.TicksPerSecond *
                    (double)_SelectedResponseOscillo.DataOscilloReport.FaultCycles /
                    _SelectedResponseOscillo.DataOscilloReport.Frecuency)));
                return oscilloDate;
            }
        }

        public double MaxScreen {
            get
            {
                // Max and Min over an empty list throw InvalidOperationException, so MaxScreen and
                // MinScreen need at least one analog channel loaded.
                return _ChannelsAnalogsDataRows.Max(x =>
                                x.MaxScreen);
            }
        }

        public double MinScreen {
            get
            {
                return _ChannelsAnalogsDataRows.Min(x =>
                                x.MinScreen);
            }
        }

        /// <summary>
        /// Plain auto-properties: setting any of these raises no PropertyChanged notification.
        /// </summary>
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
                // Reduces to TotalCycles / Frecuency seconds: with 60 Hz, 16 samples per cycle and
                // 30 cycles, (1/60/16) × 480 = 0.5 s.
                return Convert.ToDouble((double)1 /
                    _SelectedResponseOscillo.DataOscilloReport.Frecuency / 
                    (double)_SelectedResponseOscillo.DataOscilloReport.SamplesCycles) *
                    (_SelectedResponseOscillo.DataOscilloReport.TotalCycles *
                    _SelectedResponseOscillo.DataOscilloReport.SamplesCycles);
            }
        }

        public string TotalChannelsLoaded {
            get {
                return _TotalChannelsLoaded;
            }
            set {
                _TotalChannelsLoaded = value;
                RaisePropertyChanged("TotalChannelsLoaded");
            }
        }

        public string TotalDataRowsLoaded {
            get {
                return _TotalDataRowsLoaded;
            }
            set {
                _TotalDataRowsLoaded = value;
                RaisePropertyChanged("TotalDataRowsLoaded");
            }
        }
        

        /// <summary>
        /// Keeps only feature responses with the feature request name, sorted by Position, and
        /// builds one channel view model per response. The sample spacing computed first is 1000 /
        /// (Frecuency × SamplesCycles), which is milliseconds despite its name: 60 Hz × 16 samples
        /// gives 1.0417. Every data model gets that spacing and StarDateTime as its time origin.
        /// Lists are not cleared, so calling this twice appends every channel again.
        /// </summary>
        public void LoadChannels(CommandResponses responses)
        {
            //calculo para determinar la separacion entre muestras
            double deltaSeconds = Convert.ToDouble((1000d / (
                    _SelectedResponseOscillo.DataOscilloReport.Frecuency *
                    _SelectedResponseOscillo.DataOscilloReport.SamplesCycles)));

            // ORDENA LOS CANALES POR SU POSICION
            foreach (CommandResponse channel in responses.ResponseFeaturesOscilloF.
                Where(x=>(x.Name == General.RequestOscilloFeature)).
                OrderBy(x => x.Position))
            {
                // CREAR UN NUEVO CANAL
                OscilloChannelViewModel channelViewModel =
                    new OscilloChannelViewModel(
                    channel.DataOscilloFeature.Feature,
                    channel.DataOscilloFeature.Channel.Trim(),
                    channel.DataOscilloFeature.ChannelUnity.Trim(),
                    channel.DataOscilloFeature.ChannelType,
                    channel.DataOscilloFeature.Scale,
                    _EquipmentData);
                // Only AnalogChannelType goes to the analog lists; every other channel type is
                // treated as digital.
                if(channel.DataOscilloFeature.ChannelType ==
                    General.AnalogChannelType) { 
                    // ANADIR EL CANAL A LA COLECCION
                    _AnalogChannels.Add(channelViewModel);
                    // AGREGAR EL MODELO DE DATOS UNIFORMES PARA EL CANAL
                    _ChannelsAnalogsDataRows.Add(new ChannelAnalogDataModel(
                        channelViewModel.Index,
                        channelViewModel.Scale,
                        deltaSeconds,
                        StarDateTime
                        )); 
                }
                else {
                    // ANADIR EL CANAL A LA COLECCION
                    _DigitalChannels.Add(channelViewModel);
                    // AGREGAR EL MODELO DE DATOS UNIFORMES PARA EL CANAL
                    _ChannelsDigitalDataRows.Add(new ChannelDigitalDataModel(
                        channelViewModel.Index,
                        deltaSeconds,
                        StarDateTime
                        )); 
                }
            }
            // Shows loaded channels against the report's declared total, wrapped in the counter
            // delimiter strings.
            TotalChannelsLoaded =
                General.CharStartCounter +
                (_AnalogChannels.Count + _DigitalChannels.Count).ToString() +
                General.CharSeparatorCounter +
                (_SelectedResponseOscillo.DataOscilloReport.AnalogChannels +
                    _SelectedResponseOscillo.DataOscilloReport.DigialChannels) +
                General.CharEndCounter;
        }

        /// <summary>
        /// Requires LoadChannels first, since it writes into the data models created there. Data
        /// row responses are filtered by name and sorted by Position, so samples are appended in
        /// acquisition order and every channel model gains one value per row.
        /// </summary>
        public void LoadDataRows(CommandResponses responses)
        {
            // ORDENA LAS FILAS DE DATOS POR SU POSICION
            foreach (CommandResponse dataRow in responses.ResponseDataRowsOscilloF.
                Where(x => (x.Name == General.RequestOscilloDataRow)).
                OrderBy(x => x.Position))
            {
                // Analog data model i takes analog value i of the row, so the position order from
                // LoadChannels must match the column order inside each row.
                for (Int32 i = 0; i < _ChannelsAnalogsDataRows.Count; i++) {
                    _ChannelsAnalogsDataRows[i].AddData(
                        dataRow.DataOscilloDataRowF.
                        GetAnalogData(i));
                }
                for (Int32 i = 0; i < _ChannelsDigitalDataRows.Count; i++)
                {
                    // Spreads digital channels evenly over the row's digital groups: with 16
                    // channels and 2 groups, channel 8 gives 8 / 16 × 2 = 1.0, so channels 0–7
                    // read group 0 and channels 8–15 read group 1.
                    Double groupPositionDouble = Math.Truncate(
                        Convert.ToDouble(i) /
                        Convert.ToDouble(_ChannelsDigitalDataRows.Count) *
                        dataRow.DataOscilloDataRowF.DigitalGroups);
                    Int32 groupPosition = Convert.ToInt32(groupPositionDouble);
                    _ChannelsDigitalDataRows[i].AddData(i, groupPosition, dataRow.
                        DataOscilloDataRowF.GetDigitalData(groupPosition));
                }
            }

            // Copies each channel's change flag by shared index, which holds only while both
            // digital lists were filled together in LoadChannels.
            for (Int32 i = 0; i < _DigitalChannels.Count; i++)
            {
                _DigitalChannels[i].IsWithChange =
                    _ChannelsDigitalDataRows[i].ChangedBusinessF;
            }


            // Uses the first analog model's TotalData as the loaded row count, so with no analog
            // channels this indexing throws ArgumentOutOfRangeException.
            TotalDataRowsLoaded = General.CharStartCounter +
                _ChannelsAnalogsDataRows[0].TotalData.ToString() +
                General.CharSeparatorCounter +
                TotalDataRows.ToString() +
                General.CharEndCounter;

            // GENERAR EVENTO PARA QUE SE REESCRIBA LOS DATOS EN LA TABLA
            RaisePropertyChanged("AnalogChannels");
            // Notifications fire once after every row is added, so bound views refresh with the
            // complete data.
            RaisePropertyChanged("DigitalChannelsWithChanges");

            // The X range spans from the first sample to TotalTime seconds later. Because
            // StarDateTime has Unspecified kind, ToUniversalTime treats it as local time.
            AnalogLowerBoundX = StarDateTime.ToUniversalTime();
            AnalogUpperBoundX = StarDateTime.AddSeconds(this.TotalTime).ToUniversalTime();
        }


        #endregion Public Members

        #region File Generation Members

        /// <summary>
        /// Writes the header file over any existing file in ASCII: title, blank line, separator,
        /// blank line, six "label = value" lines from the report, then blank line and separator.
        /// Any exception makes it return false.
        /// </summary>
        public Boolean GenerateComtradeHdrFile(String fileName)
        {
            try { 
                StreamWriter streamWritter = new StreamWriter(fileName,
                    false, Encoding.ASCII);

                // ESCRIBIR LINEA DE ENCABEZADO
                StringBuilder stringContent = new StringBuilder();
                stringContent.Append(General.ComtradeHDR);
                streamWritter.WriteLine(stringContent.ToString());
                stringContent = new StringBuilder();
                stringContent.Append(String.Empty);
                streamWritter.WriteLine(stringContent.ToString());

                // ESCRIBIR LINEA INFERIOR DE ENCABEZADO
                stringContent = new StringBuilder();
                stringContent.Append(General.ComtradeHDRBlockSeparator);
                streamWritter.WriteLine(stringContent.ToString());
                stringContent = new StringBuilder();
                stringContent.Append(String.Empty);
                streamWritter.WriteLine(stringContent.ToString());

                // ESCRIBIR LAS LINEAS DE PROPIEDADES
                // NO. DE CICLOS PRE-FALLA
                stringContent = new StringBuilder();
                // Each property line is a resource label, " = ", and the raw report value
                // formatted with the current culture.
                stringContent.Append(Resources.FileHdrCyclesPreFault);
                stringContent.Append(" = ");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.FaultCycles);
                streamWritter.WriteLine(stringContent.ToString());

                // TOTAL CICLOS
                stringContent = new StringBuilder();
                stringContent.Append(Resources.FileHdrTotalCycles);
                stringContent.Append(" = ");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.TotalCycles);
                streamWritter.WriteLine(stringContent.ToString());

                // CANALES ANALOGOS
                stringContent = new StringBuilder();
                stringContent.Append(Resources.FileHdrAnalogChannels);
                stringContent.Append(" = ");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.AnalogChannels);
                streamWritter.WriteLine(stringContent.ToString());

                // CANALES DIGITALES
                stringContent = new StringBuilder();
                stringContent.Append(Resources.FileHdrDigitalChannes);
                stringContent.Append(" = ");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.DigialChannels);
                streamWritter.WriteLine(stringContent.ToString());

                stringContent = new StringBuilder();
                stringContent.Append(Resources.FileHdrOscillo);
                stringContent.Append(" = ");
                stringContent.Append(_SelectedResponseOscillo.DataOscilloReport.Fault);
                streamWritter.WriteLine(stringContent.ToString());

                stringContent = new StringBuilder();
                stringContent.Append(Resources.FileHdrDateTime);
                stringContent.Append(" = ");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTimeCulture);
                streamWritter.WriteLine(stringContent.ToString());

                // ESCRIBIR LINEA INFERIOR DE ENCABEZADO
                stringContent = new StringBuilder();
                stringContent.Append(String.Empty);
                streamWritter.WriteLine(stringContent.ToString());
                stringContent = new StringBuilder();
                stringContent.Append(General.ComtradeHDRBlockSeparator);
                streamWritter.WriteLine(stringContent.ToString());

                // Flush, Close and Dispose run only on the success path.
                streamWritter.Flush();
                streamWritter.Close();
                streamWritter.Dispose();
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the configuration file line by line: equipment identity, channel counts, one line
        /// per analog and per digital channel, line frequency, sampling rates, first-sample time,
        /// trigger time and file type. It reads the loaded models, so it needs LoadDataRows first
        /// and at least one analog channel. Any exception returns false.
        /// </summary>
        public Boolean GenerateComtradeCfgFile(String fileName)
        {
            // Only the two coefficients are formatted with this; every other number here uses the
            // current culture.
            NumberFormatInfo nfi =
                    CultureInfo.CreateSpecificCulture("en-US").NumberFormat;
            try
            {
                StreamWriter streamWritter = new StreamWriter(fileName,
                    false, Encoding.ASCII);
                // ESCRIBIR LINEA DE ENCABEZADO
                StringBuilder stringContent = new StringBuilder();
                stringContent.Append(_EquipmentData.Identifier);
                stringContent.Append(General.SeparatorComtradeItem);
                stringContent.Append(General.IdentifierComtradeEquipmentNumber);
                streamWritter.WriteLine(stringContent.ToString());
                
                // ESCRIBIR LINEA DE EL NUMERO DE TOTAL DE CANALES
                stringContent = new StringBuilder();
                // Counts come from the loaded collections, not the report's declared counts, so
                // they match the channel lines written below.
                stringContent.Append(_AnalogChannels.Count() +
                    _DigitalChannels.Count());
                stringContent.Append(General.SeparatorComtradeItem);
                stringContent.Append(_AnalogChannels.Count());
                stringContent.Append(General.IdentifierChannelAnalog);
                stringContent.Append(General.SeparatorComtradeItem);
                stringContent.Append(_DigitalChannels.Count());
                stringContent.Append(General.IdentifierChannelDigital);
                streamWritter.WriteLine(stringContent.ToString());
                
                // ESCRIBIR LINEA POR CADA UNO DE LOS CANALES ANALOGOS
                foreach (OscilloChannelViewModel analogChannel in _AnalogChannels)
                {
                    stringContent = new StringBuilder();
                    // Three separators in a row leave two empty fields between the channel name
                    // and its unit.
                    stringContent.Append(analogChannel.Index);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(analogChannel.Name);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(analogChannel.Unity);

                    //Formato en-US para evitar problemas de globalizacion en el caracter decimal coma y punto
                    
                    stringContent.Append(General.SeparatorComtradeItem);
                    // Coefficients are matched by channel Index rather than by list position.
                    stringContent.Append(_ChannelsAnalogsDataRows.
                        Where(x => x.Index == analogChannel.Index).
                        FirstOrDefault().CoefficientACfg.ToString("G", nfi));
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(_ChannelsAnalogsDataRows.
                        Where(x => x.Index == analogChannel.Index).
                        FirstOrDefault().CoefficientBCfg.ToString("G", nfi));
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(General.Skew);
                    stringContent.Append(General.SeparatorComtradeItem); 
                    stringContent.Append(MinRange);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(MaxRange);
                    streamWritter.WriteLine(stringContent.ToString());
                }

                // ESCRIBIR LINEA POR CADA UNO DE LOS CANALES DIGITALES
                for (Int32 i = 0; i < _DigitalChannels.Count; i++)
                {
                    stringContent = new StringBuilder();
                    // Digital channels are numbered from 1 by their list position, independently
                    // of the analog channel indexes.
                    stringContent.Append(i +1);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(_DigitalChannels[i].Name);
                    stringContent.Append(General.SeparatorComtradeItem);
                    stringContent.Append(General.DigitalChannelNormalState);
                    streamWritter.WriteLine(stringContent.ToString());
                }

                // ESCRIBIR LINEA DE FRECUENCIA DE LA LINEA
                stringContent = new StringBuilder();
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.Frecuency);
                streamWritter.WriteLine(stringContent.ToString());
                
                // ESCRIBIR LINEA INDICADOR TIPO DE DATA
                //UN SOLO TIPO DE MUESTREO DE DATOS
                stringContent = new StringBuilder();
                stringContent.Append(General.IdentifierComtradeSamplesTypeNumber);
                streamWritter.WriteLine(stringContent.ToString());
 
                // ESCRIBIR LINEA UN NUMERO DE MUESTRAS Y UN NUMERO DE DATOS
                // AQUI SE USA TOTAL DATA Y NO TOTAL DATA ROW
                stringContent = new StringBuilder();
                // Samples per second, e.g. 60 Hz × 16 = 960, followed by the last sample number,
                // taken from the first analog channel's loaded row count.
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.Frecuency * _SelectedResponseOscillo.
                    DataOscilloReport.SamplesCycles);
                stringContent.Append(General.SeparatorComtradeItem);
                stringContent.Append(this.ChannelsAnalogsDataRows[0].TotalData);
                streamWritter.WriteLine(stringContent.ToString());
                
                // CONVERTIR LA HORA DE OSCILOGRAFIA AL FORMATO QUE DA EL ALGORITMO
                stringContent = new StringBuilder();
                // First-sample time, the same StarDateTime the chart starts from.
                DateTime oscilloDate = StarDateTime;
                // Date as two-digit month/day/year, where the year keeps only the last two of its
                // four digits, then hours, minutes and seconds padded to two digits.
                stringContent.Append(oscilloDate.Month.
                    ToString().PadLeft(2,'0'));
                stringContent.Append("/");
                stringContent.Append(oscilloDate.Day.
                    ToString().PadLeft(2,'0'));
                stringContent.Append("/");
                stringContent.Append(oscilloDate.Year.ToString().
                    Substring(2, 2));
                stringContent.Append(",");
                stringContent.Append(oscilloDate.Hour.
                    ToString().PadLeft(2, '0'));
                stringContent.Append(":");
                stringContent.Append(oscilloDate.Minute.
                    ToString().PadLeft(2, '0'));
                stringContent.Append(":");
                stringContent.Append(oscilloDate.Second.
                    ToString().PadLeft(2, '0'));
                stringContent.Append(".");
                // The milliseconds become a six-digit microsecond field: 345 becomes "345000", and
                // 45 is padded left to "045" and then right to "045000".
                if (oscilloDate.Millisecond > 99)
                {
                    stringContent.Append(
                        oscilloDate.Millisecond.ToString().PadRight(6, '0'));
                }
                else
                {
                    stringContent.Append(oscilloDate.Millisecond.ToString().
                        PadLeft(3, '0').PadRight(6, '0'));
                }       
                // ESCRIBIR LA LINEA DE LO QUE ES LA HORA DE OSCILOGRAFIA LISTA
                streamWritter.WriteLine(stringContent.ToString());

                // ESCRIBIR LA LINEA DE TIEMPO RELATIVO
                stringContent = new StringBuilder();
                // The second timestamp is the raw report time without the pre-fault shift, so it
                // differs from the line above by FaultCycles / Frecuency seconds.
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTime.Month.
                    ToString().PadLeft(2,'0'));
                stringContent.Append("/");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTime.Day.
                    ToString().PadLeft(2,'0'));
                stringContent.Append("/");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTime.Year.ToString().
                    Substring(2,2));
                stringContent.Append(",");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTime.Hour.
                    ToString().PadLeft(2, '0'));
                stringContent.Append(":");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTime.Minute.
                    ToString().PadLeft(2, '0'));
                stringContent.Append(":");
                stringContent.Append(_SelectedResponseOscillo.
                    DataOscilloReport.OscilloDateTime.Second.
                    ToString().PadLeft(2, '0'));
                stringContent.Append(".");
                if (_SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.
                    Millisecond > 99)
                {
                    stringContent.Append(
                        _SelectedResponseOscillo.DataOscilloReport.OscilloDateTime.
                        Millisecond.
                        ToString().PadRight(6, '0'));
                }
                else
                {
                    stringContent.Append(_SelectedResponseOscillo.DataOscilloReport.
                        OscilloDateTime.Millisecond.ToString().
                        PadLeft(3, '0').PadRight(6, '0'));
                }       
                // ESCRIBIR LA LINEA DE LO QUE ES LA HORA DE OSCILOGRAFIA LISTA
                streamWritter.WriteLine(stringContent.ToString());
                
                // ESCRIBIR LA LINEA DE TIPO DE ARCHIVO
                stringContent = new StringBuilder();
                // Declares the data file format that GenerateComtradeDatFile writes.
                stringContent.Append("ASCII");
                streamWritter.WriteLine(stringContent.ToString());

                streamWritter.Flush();
                streamWritter.Close();
                streamWritter.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one line per sample: sample number from 1, elapsed time in microseconds, every
        /// analog value, then every digital value. The row count is the first analog channel's
        /// TotalData, which assumes all channel models hold the same number of samples. Any
        /// exception returns false.
        /// </summary>
        public Boolean GenerateComtradeDatFile(String fileName)
        {
            try
            {
                // DETERMINAR LOS MICROSEGUNDOS DE SEPARACION ENTRE MUESTRAS
                Double deltaSeconds = (Double)MicroSencodDivider /
                    (_SelectedResponseOscillo.DataOscilloReport.Frecuency *
                    this._SelectedResponseOscillo.DataOscilloReport.SamplesCycles);

                // Sample spacing is in microseconds here: 1,000,000 / (60 × 16) = 1041.67, so row
                // 3 is stamped 3125.
                StreamWriter streamWritter = new StreamWriter(fileName,
                    false, Encoding.ASCII);
                // ESCRIBIR LA DATA DE ACUERDO A LO QUE HAY UNIFORMEMENTE
                // ALMACENADO EN LOS _ChannelsDataRows ESTO HACE QUE SE 
                // CARGUEN POSIBLEMENTE MENOS ROWS DE LOS QUE HAY DESDE LA
                // PERSPECTIVA DEL ARCHIVO, YA QUE DIFERENTES ADQUISIDORES
                // PUEDEN TOMAR MAS O MENOS DATA SIN EMBARGO EN ESTE PUNTO
                // DEBE ESTAR EN PARIDAD ESTOY USANDO COMO OREFERENCIA EL
                // PRIMER CANAL ANALOGO CUALQUIERA SIRVE
                for (Int32 row = 0; row < this._ChannelsAnalogsDataRows[0].TotalData; row++)
                {
                    StringBuilder stringContent = new StringBuilder();
                    //SE ESCRIBE EL NUMRO DE MUESTRA
                    stringContent.Append(row + 1);
                    // The elapsed time is a double formatted with the current culture and may
                    // carry a fractional part.
                    stringContent.Append(General.SeparatorComtradeItem);
                    //SE ESCRIBE EL TIEMPO DE DIFERENCIA ENTRE MUESTRAS
                    stringContent.Append(deltaSeconds * row);
                    stringContent.Append(General.SeparatorComtradeItem);
                    //SE ESCRIBE LO CANALES ANALOGOS.
                    for (Int32 analogChannelIndex = 0; analogChannelIndex <
                        this._ChannelsAnalogsDataRows.Count; analogChannelIndex++) {
                        // Each value is followed by a separator, so every line ends with a
                        // trailing separator.
                        stringContent.Append(this._ChannelsAnalogsDataRows[
                            analogChannelIndex].GetData(row));
                        stringContent.Append(General.SeparatorComtradeItem);
                    }
                    //SE ESCRIBE LO CANALES DIGITALES.
                    for (Int32 digitalChannelIndex = 0; digitalChannelIndex <
                        this._ChannelsDigitalDataRows.Count; digitalChannelIndex++)
                    {
                        stringContent.Append(this._ChannelsDigitalDataRows[
                            digitalChannelIndex].GetData(row));
                        stringContent.Append(General.SeparatorComtradeItem);
                    }
                    streamWritter.WriteLine(stringContent.ToString());
                    // Flushing after every row keeps rows written so far on disk even if a later
                    // row throws.
                    streamWritter.Flush();
                }
                streamWritter.Close();
                streamWritter.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion File Generation Members
    }
}
