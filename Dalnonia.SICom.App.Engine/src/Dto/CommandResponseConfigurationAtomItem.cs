/*
 * Turns the raw value list from one configuration read into typed configuration objects plus an
 * error state. The constructor creates the observable collections when the requested kind is one
 * of the ten list-based kinds, then passes everything to LoadConfigurationItemData, which records
 * the id and routes to one private loader by kind. Every loader has the same shape: reject a null
 * list, set IsChange, then either store the error text and type, or parse the list into its target
 * and reset the error fields. Single-record kinds fill one property, several kinds share the Data
 * property, and list kinds parse fixed-size groups of elements into their collection.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Dalnonia.SICom.Infrastructure.Hardware;
    using Dalnonia.SICom.Infrastructure.Resources;

    /// <summary>
    /// Holds the decoded result of one configuration response. Consumers read the public properties
    /// or collections after construction. ErrorType is No after a successful parse; after an error
    /// or a failed parse, the matching result object is null and only the error fields carry
    /// meaning.
    /// </summary>
    public class CommandResponseConfigurationAtomItem
    {
        /// <summary>
        /// Public collections for the list-based kinds. They stay null until InitData runs, and the
        /// constructor calls it only for those ten kinds. Each list loader calls Clear on its
        /// collection first, so loading a list kind on an instance built for a non-list kind throws
        /// NullReferenceException.
        /// </summary>
        public ObservableCollection<ConfigurationDataDNP3> _DataDNP3;
        public ObservableCollection<ConfigurationDataDNP3Analog> _DataDNP3Analog;
        public ObservableCollection<ConfigurationDataDNP3AnalogExtend> _DataDNP3AnalogExtend;
        public ObservableCollection<ConfigurationDataDNP3AnalogMultiplier> _DataDNP3AnalogMultiplier;
        public ObservableCollection<ConfigurationData103> _Data103;
        public ObservableCollection<ConfigurationData104Binary> _Data104Binary;
        public ObservableCollection<ConfigurationData104Measurements> _Data104Measurements;
        public ObservableCollection<ConfigurationData104Counters> _Data104Counters;
        public ObservableCollection<ConfigurationData104Maneuvers> _Data104Maneuvers;
        public ObservableCollection<ConfigurationDataMeasures> _DataMeasures;
        /// <summary>
        /// The order matters: the collections must exist before LoadConfigurationItemData runs,
        /// because the list loaders clear and fill them. For any other kind, such as Output or
        /// General, no collections are created and they remain null. All arguments are passed
        /// through unchanged.
        /// </summary>
        public CommandResponseConfigurationAtomItem(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType, int id)
        {
            // The ten list kinds share one branch that allocates the collections; any other value
            // skips allocation and goes straight to loading.
            switch (configurationType)
            {
                case ConfigurationAtomItems.DNP3:
                case ConfigurationAtomItems.DNP3Analog:
                case ConfigurationAtomItems.DNP3AnalogExtend:
                case ConfigurationAtomItems.DNP3AnalogMultiplier:
                case ConfigurationAtomItems.Configuration103:
                case ConfigurationAtomItems.Configuration104Binary:
                case ConfigurationAtomItems.Configuration104Measurements:
                case ConfigurationAtomItems.Configuration104Counters:
                case ConfigurationAtomItems.Configuration104Maneuvers:
                case ConfigurationAtomItems.ConfigurationMeasures:
                    {
                        InitData();
                    }
                    break;
            }
            // Runs for every kind, whether or not collections were allocated. Exceptions from the
            // loader, such as ArgumentNullException for a null list, propagate out of the
            // constructor.
            LoadConfigurationItemData(dataResponse, error, errorDescription, errorType, configurationType, id);
        }


        /// <summary>
        /// Has a public setter and is not assigned anywhere in this class, so it holds whatever a
        /// caller sets after construction.
        /// </summary>
        public int IdConfiguration { get; set; }

        /// <summary>
        /// Set from the id argument at the start of each LoadConfigurationItemData call, before
        /// dispatch, so it changes even for kinds that have no loader.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Result of the ChannelsOscillo kind. It is null after an error or when any of its three
        /// values fails to parse.
        /// </summary>
        public ConfigurationDataChannel DataChannel { get; private set; }

        /// <summary>
        /// Result of the MaskEvents kind, holding the event and alarm masks. It is null after an
        /// error or a parse failure.
        /// </summary>
        public ConfigurationDataMaskEvents DataMaskEvents { get; private set; }

        public ConfigurationDataOscillo DataOscillo { get; private set; }

        public ConfigurationDataDemand DataDemand { get; private set; }

        /// <summary>
        /// Result of the Output kind, built from sixteen list elements. It is null after an error
        /// or when any of the fifteen numeric fields fails to parse.
        /// </summary>
        public ConfigurationDataOutput DataOutput { get; private set; }

        /// <summary>
        /// Filled for both the SNTP and Input kinds from the text of element 0, so the two kinds
        /// share this one property.
        /// </summary>
        public ConfigurationDataNameValue DataNameValue { get; private set; }

        /// <summary>
        /// Filled from the text of element 0 when a RelayModel response loads without error.
        /// </summary>
        public ConfigurationDataRelayModel DataRelayModel { get; private set; }

        /// <summary>
        /// This and the following private properties are scratch slots for the list loaders. Each
        /// loop pass stores the record it just built, or null when parsing failed, before the
        /// record goes into the matching collection. After a load, each slot holds only the outcome
        /// of the last group.
        /// </summary>
        private ConfigurationDataDNP3 DataDNP3 { get; set; }

        private ConfigurationDataDNP3Analog DataDNP3Analog { get; set; }

        private ConfigurationDataDNP3AnalogMultiplier DataDNP3AnalogMultiplier { get; set; }

        private ConfigurationDataDNP3AnalogExtend DataDNP3AnalogExtend { get; set; }

        private ConfigurationData103 Data103 { get; set; }

        private ConfigurationData104Binary Data104Binary { get; set; }

        private ConfigurationData104Measurements Data104Measurements { get; set; }

        private ConfigurationData104Counters Data104Counters { get; set; }

        private ConfigurationData104Maneuvers Data104Maneuvers { get; set; }

        private ConfigurationDataMeasures DataMeasures { get; set; } 

        /// <summary>
        /// Shared target for the Oscillo, Demand, General, Communication, CommunicationWifi,
        /// CommunicationHMI, CommunicationHMINew and ConfigurationHMIKeys kinds. The whole response
        /// list is wrapped in one ConfigurationData, so whichever of these kinds loaded last on
        /// this instance decides its content.
        /// </summary>
        public ConfigurationData Data { get; private set; }

        public DateTime ConfigurationDateTime { get; private set; }

        /// <summary>
        /// Builds display text from ConfigurationDateTime in this order: the short date in the
        /// current culture, General.SeparatorDateTime, then the 24-hour hour, minute and second,
        /// each padded to two digits and joined by General.SeparatorItemTime, then a dot and
        /// milliseconds padded to three digits. For 14:05:09.042 the time part is 14, 05 and 09
        /// with the separators between, followed by .042.
        /// </summary>
        public string ConfigurationDateTimeLocated
        {
            get
            {
                return ConfigurationDateTime.ToShortDateString()
                    + General.SeparatorDateTime + ConfigurationDateTime.Hour.ToString().PadLeft(2, '0')
                    + General.SeparatorItemTime +
                    ConfigurationDateTime.Minute.ToString().PadLeft(2, '0')
                    + General.SeparatorItemTime +
                    ConfigurationDateTime.Second.ToString().PadLeft(2, '0') +
                    "." + ConfigurationDateTime.Millisecond.ToString().PadLeft(3, '0');
            }
        }

        /// <summary>
        /// Set to true at the start of every loader, before the error flag is examined. It
        /// therefore marks that a load was attempted, not that it succeeded. It stays false only
        /// when the kind has no case in LoadConfigurationItemData.
        /// </summary>
        public bool IsChange { get; private set; }

        /// <summary>
        /// Null after a successful parse. After an error it holds the caller's text, the text from
        /// element 1, or a resource message. On an error with no description and fewer than two
        /// elements, it keeps its previous value.
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// No on success. ErrorRead when a value failed to parse. ErrorText when the description
        /// came from the response list. The caller's own type when a description was passed in.
        /// </summary>
        public AgentModbusErrorType ErrorType { get; set; }

        public string TimeLocated { get; set; }

        /// <summary>
        /// Replaces all ten collections with new empty ones. Any collection reference a consumer
        /// took earlier is detached and no longer sees later loads. Because the method is public, a
        /// caller can also use it to reset the lists before reloading.
        /// </summary>
        public void InitData()
        {
            _DataDNP3 = new ObservableCollection<ConfigurationDataDNP3>();
            _DataDNP3Analog = new ObservableCollection<ConfigurationDataDNP3Analog>();
            _DataDNP3AnalogMultiplier = new ObservableCollection<ConfigurationDataDNP3AnalogMultiplier>();
            _DataDNP3AnalogExtend = new ObservableCollection<ConfigurationDataDNP3AnalogExtend>();
            _Data103 = new ObservableCollection<ConfigurationData103>();
            _Data104Binary = new ObservableCollection<ConfigurationData104Binary>();
            _Data104Measurements = new ObservableCollection<ConfigurationData104Measurements>();
            _Data104Counters = new ObservableCollection<ConfigurationData104Counters>();
            _Data104Maneuvers = new ObservableCollection<ConfigurationData104Maneuvers>();
            _DataMeasures = new ObservableCollection<ConfigurationDataMeasures>();
        }

        /// <summary>
        /// Records the id, then routes to exactly one loader by kind. Every loader throws
        /// ArgumentNullException on a null list, even when error is true. This method is public, so
        /// it can reload an existing instance; a list kind then needs the collections to have been
        /// created.
        /// </summary>
        public void LoadConfigurationItemData(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType, int id)
        {
            Id = id;
            // Any kind without a case here changes nothing but Id: IsChange, the error fields and
            // all results keep their current values.
            switch (configurationType)
            {
                case ConfigurationAtomItems.MaskEvents:
                    LoadConfigurationItemDataMaskEvents(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.Output:
                    LoadConfigurationItemDataOutput(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.Oscillo:
                    LoadConfigurationItemDataOscillo(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.ChannelsOscillo:
                    LoadConfigurationItemDataChannelsOscillo(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.Demand:
                    LoadConfigurationItemDataDemand(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.General:
                    LoadConfigurationItemDataGeneral(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.Communication:
                    LoadConfigurationItemDataCommunication(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.CommunicationWifi:
                    LoadConfigurationItemDataCommunicationWifi(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.CommunicationHMI:
                    LoadConfigurationItemDataCommunicationHMI(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.CommunicationHMINew:
                    LoadConfigurationItemDataCommunicationHMINew(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                // Both kinds are read as a single text value taken from element 0.
                case ConfigurationAtomItems.SNTP:
                case ConfigurationAtomItems.Input:
                    LoadConfigurationItemDataNameValue(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.RelayModel:
                    LoadConfigurationItemDataRelayModel(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

                case ConfigurationAtomItems.DNP3:
                    LoadConfigurationItemDataDNP3(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.DNP3Analog:
                    LoadConfigurationItemDataDNP3Analog(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.DNP3AnalogMultiplier:
                    LoadConfigurationItemDataDNP3AnalogMultiplier(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.DNP3AnalogExtend:
                    LoadConfigurationItemDataDNP3AnalogExtend(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.Configuration103:
                    LoadConfigurationItemData103(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.Configuration104Binary:
                    LoadConfigurationItemData104Binary(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.Configuration104Measurements:
                    LoadConfigurationItemData104Measurements(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.Configuration104Counters:
                    LoadConfigurationItemData104Counters(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.Configuration104Maneuvers:
                    LoadConfigurationItemData104Maneuvers(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                case ConfigurationAtomItems.ConfigurationMeasures:
                    LoadConfigurationItemDataMeasures(dataResponse, error, errorDescription, errorType, configurationType);
                    break;
                // HMI keys reuse the CommunicationHMI loader, so their result is wrapped into Data
                // like the communication kinds.
                case ConfigurationAtomItems.ConfigurationHMIKeys:
                    LoadConfigurationItemDataCommunicationHMI(dataResponse, error, errorDescription, errorType, configurationType);
                    break;

            }


        }

        /// <summary>
        /// Reads one output record from a fixed layout. Element 0 is cast to string and used as the
        /// name, and elements 1 to 15 are parsed in order as uint or ushort. On the success path
        /// the list needs at least 16 elements, otherwise the indexer throws
        /// ArgumentOutOfRangeException. A non-string element 0 makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void LoadConfigurationItemDataOutput(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            // A null list is rejected before anything else, so IsChange and the error fields are
            // untouched in that case.
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataOutput = null;
                // Error precedence: an explicit description from the caller wins, together with
                // the caller's error type. Otherwise element 1 becomes the text, with type
                // ErrorText. With neither, the previous error fields stay as they are. The cast
                // requires element 1 to be a string or null, otherwise InvalidCastException is
                // thrown.
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                uint DelayOn;
                uint Time;
                uint DelayOffMin;
                uint DelayOffMax;
                ushort Latch;
                ushort OpenOutput;
                uint DelayOneShot;
                ushort Slot;
                ushort Bit;
                uint DOperation;
                ushort SlotOperation;
                ushort BitOperation;
                uint DRecierre;
                ushort SlotRecierre;
                ushort BitRecierre;
                // The && chain stops at the first value that fails and discards the whole record.
                // A negative number, or text such as "1.5", fails for a uint field. A ushort field
                // also fails above 65535.
                if (uint.TryParse(dataResponse[1].ToString(), out DelayOn)
                     && uint.TryParse(dataResponse[2].ToString(), out Time)
                     && uint.TryParse(dataResponse[3].ToString(), out DelayOffMin)
                     && uint.TryParse(dataResponse[4].ToString(), out DelayOffMax)
                     && ushort.TryParse(dataResponse[5].ToString(), out Latch)
                     && ushort.TryParse(dataResponse[6].ToString(), out OpenOutput)
                     && uint.TryParse(dataResponse[7].ToString(), out DelayOneShot)
                     && ushort.TryParse(dataResponse[8].ToString(), out Slot)
                     && ushort.TryParse(dataResponse[9].ToString(), out Bit)
                     && uint.TryParse(dataResponse[10].ToString(), out DOperation)
                     && ushort.TryParse(dataResponse[11].ToString(), out SlotOperation)
                     && ushort.TryParse(dataResponse[12].ToString(), out BitOperation)
                     && uint.TryParse(dataResponse[13].ToString(), out DRecierre)
                     && ushort.TryParse(dataResponse[14].ToString(), out SlotRecierre)
                     && ushort.TryParse(dataResponse[15].ToString(), out BitRecierre)
                    )
                {
                    // Element 0 is cast only after all numeric fields have parsed, so a bad number
                    // is reported as ErrorRead even when element 0 is not a string.
                    DataOutput = new ConfigurationDataOutput((string)dataResponse[0], DelayOn, Time, DelayOffMin, DelayOffMax, Latch, OpenOutput, DelayOneShot, Slot, Bit, DOperation, SlotOperation, BitOperation, DRecierre, SlotRecierre, BitRecierre);
                    ErrorDescription = null;
                    ErrorType = AgentModbusErrorType.No;
                }
                else
                {
                    DataOutput = null;
                    // A parse failure is reported with the resource message and ErrorRead, which
                    // keeps it apart from ErrorText, used for text taken from the response list.
                    ErrorDescription = Properties.Resources.ErrorConfiguration;
                    ErrorType = AgentModbusErrorType.ErrorRead;
                }
            }
        }

        /// <summary>
        /// Reads two unsigned values: element 0 holds the events mask and element 1 the alarms
        /// mask. With "255" and "3", DataMaskEvents holds 255 and 3. A negative or non-numeric
        /// value leaves it null and reports ErrorSettingEnum, not the ErrorConfiguration message
        /// that the other parsing loaders use.
        /// </summary>
        private void LoadConfigurationItemDataMaskEvents(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataMaskEvents = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                uint ValueEvents;
                uint ValueAlarms;
                // Each element is converted with ToString before parsing, so a boxed number and
                // its text form are treated the same, while a null element throws
                // NullReferenceException.
                if (uint.TryParse(dataResponse[0].ToString(), out ValueEvents)
                    && uint.TryParse(dataResponse[1].ToString(), out ValueAlarms)
                )
                {
                    DataMaskEvents = new ConfigurationDataMaskEvents(ValueEvents, ValueAlarms);
                    ErrorDescription = null;
                    ErrorType = AgentModbusErrorType.No;
                }
                else
                {
                    DataMaskEvents = null;
                    ErrorDescription = Properties.Resources.ErrorSettingEnum;
                    ErrorType = AgentModbusErrorType.ErrorRead;
                }
            }
        }

        /// <summary>
        /// Reads a uint from element 0 and two ushorts from elements 1 and 2 into one
        /// ConfigurationDataChannel. The first constructor argument is a fixed literal, not a value
        /// from the list.
        /// </summary>
        private void LoadConfigurationItemDataChannelsOscillo(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataChannel = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                uint ActiveChannels;
                ushort firstValue;
                ushort secondValue;
                // For example "7", "10", "20" parse as 7, 10 and 20. A value of 70000 in element 1
                // fails the ushort parse and nulls DataChannel.
                if (uint.TryParse(dataResponse[0].ToString(), out ActiveChannels)
                    && ushort.TryParse(dataResponse[1].ToString(), out firstValue)
                    && ushort.TryParse(dataResponse[2].ToString(), out secondValue)
                    )
                {
                    DataChannel = new ConfigurationDataChannel("kk", ActiveChannels, firstValue, secondValue);
                    ErrorDescription = null;
                    ErrorType = AgentModbusErrorType.No;
                }
                else
                {
                    DataChannel = null;
                    ErrorDescription = Properties.Resources.ErrorConfiguration;
                    ErrorType = AgentModbusErrorType.ErrorRead;
                }
            }
        }

        /// <summary>
        /// Does no parsing of its own: on success the entire list is handed to ConfigurationData,
        /// so element count and types are handled there. The result goes to the shared Data
        /// property; DataOscillo is not written here.
        /// </summary>
        private void LoadConfigurationItemDataOscillo(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                // Resetting the error fields on success keeps an earlier error on this instance
                // from lingering next to valid data.
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Same flow as the Oscillo loader: the whole list is wrapped into Data, and DataDemand is
        /// not written here.
        /// </summary>
        private void LoadConfigurationItemDataDemand(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Wraps the whole list into ConfigurationData. Because Data is shared by several kinds, a
        /// later load of another of those kinds on the same instance replaces it.
        /// </summary>
        private void LoadConfigurationItemDataGeneral(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Same flow as the General loader. The only difference is that the element 1 cast sits
        /// inside a try block.
        /// </summary>
        private void LoadConfigurationItemDataCommunication(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    // The catch rethrows with a bare throw, which keeps the original stack trace,
                    // so an InvalidCastException reaches the caller exactly as it would without
                    // the block.
                    try
                    {
                        ErrorDescription = (string)dataResponse[1];
                        ErrorType = AgentModbusErrorType.ErrorText;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            else
            {
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Same wrapping into the shared Data property as the other communication loaders. The Wifi
        /// kind has no property of its own.
        /// </summary>
        private void LoadConfigurationItemDataCommunicationWifi(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Serves both CommunicationHMI and ConfigurationHMIKeys, so both kinds end up in Data and
        /// cannot be told apart from the result alone.
        /// </summary>
        private void LoadConfigurationItemDataCommunicationHMI(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Same wrapping into Data as the CommunicationHMI loader, for the CommunicationHMINew
        /// kind.
        /// </summary>
        private void LoadConfigurationItemDataCommunicationHMINew(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                Data = new ConfigurationData(dataResponse);
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }


        /// <summary>
        /// Serves SNTP and Input. On success only element 0 is used, converted with ToString, so a
        /// list of "12" and "7" yields a value built from "12" and ignores the rest. An empty list
        /// on the success path throws ArgumentOutOfRangeException.
        /// </summary>
        private void LoadConfigurationItemDataNameValue(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                DataNameValue = new ConfigurationDataNameValue(dataResponse[0].ToString());
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Builds the relay model from the text of element 0 only; any further elements are
        /// ignored. An empty list on the success path throws ArgumentOutOfRangeException.
        /// </summary>
        private void LoadConfigurationItemDataRelayModel(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                DataRelayModel = new ConfigurationDataRelayModel(dataResponse[0].ToString());
                ErrorDescription = null;
                ErrorType = AgentModbusErrorType.No;
            }
        }

        /// <summary>
        /// Parses the list as consecutive triples of a uint and two ushorts, building one
        /// ConfigurationDataDNP3 per triple after clearing the collection. A six-element list runs
        /// with i at 0 and 3 and so gives two entries. The count must be a multiple of three: with
        /// seven elements, the third pass reads index 7 and throws ArgumentOutOfRangeException.
        /// </summary>
        private void LoadConfigurationItemDataDNP3(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataDNP3 = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                // Clearing first means a reload replaces the entries instead of appending.
                // Observers of the ObservableCollection get one Reset notification, then one Add
                // per triple.
                _DataDNP3.Clear();
                uint DirectionAPP;
                ushort DirectionObject;
                ushort Var;
                for (int i = 0;  i < dataResponse.Count(); i += 3)
                {
                    if (uint.TryParse(dataResponse[i].ToString(), out DirectionAPP)
                        && ushort.TryParse(dataResponse[i + 1].ToString(), out DirectionObject)
                        && ushort.TryParse(dataResponse[i + 2].ToString(), out Var)
                    )
                    {
                        DataDNP3 = new ConfigurationDataDNP3("kk", DirectionAPP, DirectionObject, Var);
                        ErrorDescription = null;
                        ErrorType = AgentModbusErrorType.No;
                    }
                    else
                    {
                        DataDNP3 = null;
                        ErrorDescription = Properties.Resources.ErrorConfiguration;
                        ErrorType = AgentModbusErrorType.ErrorRead;
                    }
                    // A failed triple still adds an entry, as null, so each position in the
                    // collection matches one triple and consumers must expect null items. The
                    // error fields are overwritten on every pass, so after the loop they describe
                    // only the last triple.
                    _DataDNP3.Add(DataDNP3);
                }
                
                
            }
        }

        /// <summary>
        /// Parses single ushort elements, one entry per element. The loop bound is Count() - 2, so
        /// the last two elements are never read. Five elements give entries for indexes 0, 1 and 2.
        /// A list of two or fewer elements leaves the collection empty and the error fields
        /// unchanged.
        /// </summary>
        private void LoadConfigurationItemDataDNP3Analog(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataDNP3Analog = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _DataDNP3Analog.Clear();
                ushort TypeDNP3Analog;
                for (int i = 0; i < dataResponse.Count() - 2; i++)
                {
                    if (ushort.TryParse(dataResponse[i].ToString(), out TypeDNP3Analog))
                    {
                        DataDNP3Analog = new ConfigurationDataDNP3Analog("kk", TypeDNP3Analog);
                        ErrorDescription = null;
                        ErrorType = AgentModbusErrorType.No;
                    }
                    else
                    {
                        DataDNP3Analog = null;
                        ErrorDescription = Properties.Resources.ErrorConfiguration;
                        ErrorType = AgentModbusErrorType.ErrorRead;
                    }
                    // As in the DNP3 loader, a failed element adds a null entry, so positions stay
                    // aligned with the elements that were read.
                    _DataDNP3Analog.Add(DataDNP3Analog);
                }
            }
        }

        /// <summary>
        /// Reads pairs of a uint address and a float multiplier. float.TryParse uses the current
        /// culture here, so whether "0.5" or "0,5" is read as one half depends on the decimal
        /// separator of the running system. Six elements give three entries. An odd count makes the
        /// last pass read past the end and throw.
        /// </summary>
        private void LoadConfigurationItemDataDNP3AnalogMultiplier(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataDNP3Analog = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _DataDNP3AnalogMultiplier.Clear();
                uint addr;
                float multiplier;
                // Stride of two: element i is the address and element i + 1 is the multiplier.
                for (int i = 0; i < dataResponse.Count() ; i += 2)
                {
                    if (uint.TryParse(dataResponse[i].ToString(), out addr)
                        && float.TryParse(dataResponse[i + 1].ToString(), out multiplier)
                    )
                    {
                        DataDNP3AnalogMultiplier = new ConfigurationDataDNP3AnalogMultiplier(addr, multiplier);
                        ErrorDescription = null;
                        ErrorType = AgentModbusErrorType.No;
                    }
                    else
                    {
                        DataDNP3AnalogMultiplier = null;
                        ErrorDescription = Properties.Resources.ErrorConfiguration;
                        ErrorType = AgentModbusErrorType.ErrorRead;
                    }
                    // Failed pairs are added as null, the same as in the other DNP3 loaders.
                    _DataDNP3AnalogMultiplier.Add(DataDNP3AnalogMultiplier);
                }
            }
        }

        /// <summary>
        /// Reads triples of a ushort address, a float dead band and a float gain. The floats depend
        /// on the current culture, as in the multiplier loader. Nine elements give three entries,
        /// with a null wherever a triple fails to parse. An address above 65535 fails because it is
        /// read as a ushort.
        /// </summary>
        private void LoadConfigurationItemDataDNP3AnalogExtend(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataDNP3AnalogExtend = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _DataDNP3AnalogExtend.Clear();
                ushort addr;
                float deadBand;
                float gain;
                // Stride of three, matching the address, dead band and gain fields in each record.
                for (int i = 0; i < dataResponse.Count(); i +=3)
                {
                    if (ushort.TryParse(dataResponse[i].ToString(), out addr)
                        && float.TryParse(dataResponse[i + 1].ToString(), out deadBand)
                        && float.TryParse(dataResponse[i + 2].ToString(), out gain)
                    )
                    {
                        DataDNP3AnalogExtend = new ConfigurationDataDNP3AnalogExtend("kk", addr, deadBand, gain);
                        ErrorDescription = null;
                        ErrorType = AgentModbusErrorType.No;
                    }
                    else
                    {
                        DataDNP3AnalogExtend = null;
                        ErrorDescription = Properties.Resources.ErrorConfiguration;
                        ErrorType = AgentModbusErrorType.ErrorRead;
                    }
                    _DataDNP3AnalogExtend.Add(DataDNP3AnalogExtend);
                }
            }
        }

        /// <summary>
        /// Reads records of ten elements: a uint type followed by nine ushorts. All ten must parse
        /// for the record to be built. Twenty elements give two records. A count that is not a
        /// multiple of ten makes the last pass index past the end and throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void LoadConfigurationItemData103(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataDNP3 = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                
                _Data103.Clear();
                uint Type;
                ushort IOA;
                ushort analogPort;
                ushort analogPortOn;
                ushort analogPortOff;
                ushort analogOn;
                ushort analogOff;
                ushort binaryPort;
                ushort analogNormalize;
                ushort measureOrder;

                // Stride of ten. The && chain stops at the first field that fails, so later fields
                // of that record are not read.
                for (int i = 0; i < dataResponse.Count(); i+= 10)
                {
                    if ( uint.TryParse(dataResponse[i].ToString(), out Type) 
                        && ushort.TryParse(dataResponse[i+1].ToString(), out IOA)
                        &&ushort.TryParse(dataResponse[i+2].ToString(), out analogPort)
                        && ushort.TryParse(dataResponse[i+3].ToString(), out analogPortOn)
                        && ushort.TryParse(dataResponse[i+4].ToString(), out analogPortOff)
                        && ushort.TryParse(dataResponse[i+5].ToString(), out analogOn)
                        && ushort.TryParse(dataResponse[i+6].ToString(), out analogOff)
                        && ushort.TryParse(dataResponse[i+7].ToString(), out binaryPort)
                        && ushort.TryParse(dataResponse[i+8].ToString(), out analogNormalize)
                        && ushort.TryParse(dataResponse[i+9].ToString(), out measureOrder)
                        )
                    {
                        Data103 = new ConfigurationData103("kk", Type, IOA, analogPort, analogPortOn, analogPortOff, analogOn, analogOff, binaryPort, analogNormalize);
                        ErrorDescription = null;
                        ErrorType = AgentModbusErrorType.No;
                    }
                    else
                    {
                        Data103 = null;
                        ErrorDescription = Properties.Resources.ErrorConfiguration;
                        ErrorType = AgentModbusErrorType.ErrorRead;
                    }
                    // Failed records are added as null, as in the DNP3 loaders, so positions in
                    // the collection match record positions in the list.
                    _Data103.Add(Data103);
                }
            }
        }

        /// <summary>
        /// Walks the list in strides of seven but parses only the six elements i to i + 5: a uint
        /// IOA, then five ushorts. Element i + 6 of each record is not read. Fourteen elements
        /// yield two records. Unlike the DNP3 and 103 loaders, only records that parse are added,
        /// so a failure shortens the collection instead of inserting null.
        /// </summary>
        private void LoadConfigurationItemData104Binary(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data104Binary = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _Data104Binary.Clear();
                uint IOA;
                ushort Port;
                ushort PortValor;
                ushort Negado;
                ushort Envio;
                ushort Prioridad;
                // Within a record, IOA is at i, followed by Port, PortValor, Negado, Envio and
                // Prioridad at i + 1 through i + 5.
                for (int i = 0; i < dataResponse.Count(); i += 7)
                {
                    // The catch rethrows unchanged, so an out-of-range index or a null element
                    // reaches the caller with its original stack trace.
                    try
                    {
                        if (uint.TryParse(dataResponse[i].ToString(), out IOA)
                            && ushort.TryParse(dataResponse[i + 1].ToString(), out Port)
                            && ushort.TryParse(dataResponse[i + 2].ToString(), out PortValor)
                            && ushort.TryParse(dataResponse[i + 3].ToString(), out Negado)
                            && ushort.TryParse(dataResponse[i + 4].ToString(), out Envio)
                            && ushort.TryParse(dataResponse[i + 5].ToString(), out Prioridad)
                            )
                        {
                        
                            Data104Binary = new ConfigurationData104Binary("kk", IOA, Port, PortValor, Negado, Envio, Prioridad);
                            ErrorDescription = null;
                            ErrorType = AgentModbusErrorType.No;
                            // Added only on success, so after any failure a position in the
                            // collection no longer matches the record's position in the list.
                            _Data104Binary.Add(Data104Binary);
                        }
                        else
                        {
                            Data104Binary = null;
                            ErrorDescription = Properties.Resources.ErrorConfiguration;
                            ErrorType = AgentModbusErrorType.ErrorRead;
                        }
                    }
                    catch(Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Reads records of four elements: a uint IOA, then three ushorts. Only successful records
        /// are added. For eight elements whose first record fails and second succeeds, the result
        /// is one entry and ErrorType No, because the status reflects only the last record
        /// processed.
        /// </summary>
        private void LoadConfigurationItemData104Measurements(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data104Measurements = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _Data104Measurements.Clear();
                uint IOA;
                ushort Port;
                ushort Normalize;
                ushort Prioridad;
                // Stride of four: IOA at i, Port at i + 1, Normalize at i + 2 and Prioridad at i +
                // 3.
                for (int i = 0; i < dataResponse.Count(); i += 4)
                {
                    try
                    {
                        if (uint.TryParse(dataResponse[i].ToString(), out IOA)
                            && ushort.TryParse(dataResponse[i + 1].ToString(), out Port)
                            && ushort.TryParse(dataResponse[i + 2].ToString(), out Normalize)
                            && ushort.TryParse(dataResponse[i + 3].ToString(), out Prioridad)
                            )
                        {

                            Data104Measurements = new ConfigurationData104Measurements(IOA, Port, Normalize, Prioridad);
                            ErrorDescription = null;
                            ErrorType = AgentModbusErrorType.No;
                            _Data104Measurements.Add(Data104Measurements);
                        }
                        else
                        {
                            Data104Measurements = null;
                            ErrorDescription = Properties.Resources.ErrorConfiguration;
                            ErrorType = AgentModbusErrorType.ErrorRead;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Same four-element layout and the same rules as the measurement loader, filling the
        /// counter collection instead.
        /// </summary>
        private void LoadConfigurationItemData104Counters(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data104Counters = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _Data104Counters.Clear();
                uint IOA;
                ushort Port;
                ushort Normalize;
                ushort Prioridad;
                // As with measurements, a record that fails to parse is skipped rather than stored
                // as null.
                for (int i = 0; i < dataResponse.Count(); i += 4)
                {
                    try
                    {
                        if (uint.TryParse(dataResponse[i].ToString(), out IOA)
                            && ushort.TryParse(dataResponse[i + 1].ToString(), out Port)
                            && ushort.TryParse(dataResponse[i + 2].ToString(), out Normalize)
                            && ushort.TryParse(dataResponse[i + 3].ToString(), out Prioridad)
                            )
                        {

                            Data104Counters = new ConfigurationData104Counters(IOA, Port, Normalize, Prioridad);
                            ErrorDescription = null;
                            ErrorType = AgentModbusErrorType.No;
                            _Data104Counters.Add(Data104Counters);
                        }
                        else
                        {
                            Data104Counters = null;
                            ErrorDescription = Properties.Resources.ErrorConfiguration;
                            ErrorType = AgentModbusErrorType.ErrorRead;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Reads records of three ushorts. Here the IOA is a ushort, so an address above 65535
        /// fails to parse, unlike the uint IOA read by the binary, measurement and counter loaders.
        /// </summary>
        private void LoadConfigurationItemData104Maneuvers(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                Data104Maneuvers = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _Data104Maneuvers.Clear();
                ushort IOA;
                ushort Port;
                ushort Normalize;
                // Stride of three: IOA at i, Port at i + 1 and Normalize at i + 2. Only records
                // that parse are added.
                for (int i = 0; i < dataResponse.Count(); i += 3)
                {
                    try
                    {
                        if (ushort.TryParse(dataResponse[i].ToString(), out IOA)
                            && ushort.TryParse(dataResponse[i + 1].ToString(), out Port)
                            && ushort.TryParse(dataResponse[i + 2].ToString(), out Normalize)
                            )
                        {

                            Data104Maneuvers = new ConfigurationData104Maneuvers(IOA, Port, Normalize);
                            ErrorDescription = null;
                            ErrorType = AgentModbusErrorType.No;
                            _Data104Maneuvers.Add(Data104Maneuvers);
                        }
                        else
                        {
                            Data104Maneuvers = null;
                            ErrorDescription = Properties.Resources.ErrorConfiguration;
                            ErrorType = AgentModbusErrorType.ErrorRead;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Reads one float per element, with no grouping. The parsing follows the current culture's
        /// decimal separator. A non-numeric element is skipped rather than stored as null, so the
        /// collection can be shorter than the list. An empty list leaves the collection empty and
        /// the error fields unchanged.
        /// </summary>
        private void LoadConfigurationItemDataMeasures(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType, ConfigurationAtomItems configurationType)
        {
            if (dataResponse == null)
            {
                throw new ArgumentNullException("dataResponse");
            }
            IsChange = true;
            if (error)
            {
                DataMeasures = null;
                if (errorDescription != null)
                {
                    ErrorDescription = errorDescription;
                    ErrorType = errorType;
                }
                else if (dataResponse.Count > 1)
                {
                    ErrorDescription = (string)dataResponse[1];
                    ErrorType = AgentModbusErrorType.ErrorText;
                }
            }
            else
            {
                _DataMeasures.Clear();
                float multiplier;

                for (int i = 0; i < dataResponse.Count();  i++)
                {
                    try
                    {
                        if (float.TryParse(dataResponse[i].ToString(), out multiplier)
                        )
                        {
                            DataMeasures = new ConfigurationDataMeasures(multiplier);
                            ErrorDescription = null;
                            ErrorType = AgentModbusErrorType.No;
                            // Each successful value becomes its own entry, in list order, so for
                            // "1.5", "x", "2" the collection holds two entries and ErrorType ends
                            // as No.
                            _DataMeasures.Add(DataMeasures);
                        }
                        else
                        {
                            DataMeasures = null;
                            ErrorDescription = Properties.Resources.ErrorConfiguration;
                            ErrorType = AgentModbusErrorType.ErrorRead;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
    }
}
