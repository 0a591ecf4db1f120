using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    /// <summary>
    /// There are no comments for Dalnonia.SICom.Domain.Equipment.Entities.ProductionEquipmentVersion in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.ProductionEquipment))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.Language))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.FeatureSetVersion))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.Structure))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.MeasureGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.StateGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.CounterGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.StateConfigurationGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.SettingGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.HMIButtonGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.MeasureConfigurationGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dalnonia.SICom.Domain.Equipment.Entities.SettingEnum))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class ProductionEquipmentVersion : global::Dalnonia.SICom.Domain.Core.Entities.IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (ChangeTracker.State != global::Dalnonia.SICom.Domain.Core.Entities.ObjectState.Added)
                        {
                            throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                        }
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int LargerVersion
        {
            get
            {
                return _largerVersion;
            }
            set
            {
                if (_largerVersion != value)
                {
                    _largerVersion = value;
                    OnPropertyChanged("LargerVersion");
                }
            }
        }
        private int _largerVersion;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SmallVersion
        {
            get
            {
                return _smallVersion;
            }
            set
            {
                if (_smallVersion != value)
                {
                    _smallVersion = value;
                    OnPropertyChanged("SmallVersion");
                }
            }
        }
        private int _smallVersion;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FixVersion
        {
            get
            {
                return _fixVersion;
            }
            set
            {
                if (_fixVersion != value)
                {
                    _fixVersion = value;
                    OnPropertyChanged("FixVersion");
                }
            }
        }
        private int _fixVersion;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                if (_creationDate != value)
                {
                    _creationDate = value;
                    OnPropertyChanged("CreationDate");
                }
            }
        }
        private global::System.DateTime _creationDate;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MeasuresType
        {
            get
            {
                return _measuresType;
            }
            set
            {
                if (_measuresType != value)
                {
                    _measuresType = value;
                    OnPropertyChanged("MeasuresType");
                }
            }
        }
        private int _measuresType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatesType
        {
            get
            {
                return _statesType;
            }
            set
            {
                if (_statesType != value)
                {
                    _statesType = value;
                    OnPropertyChanged("StatesType");
                }
            }
        }
        private int _statesType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int EventsType
        {
            get
            {
                return _eventsType;
            }
            set
            {
                if (_eventsType != value)
                {
                    _eventsType = value;
                    OnPropertyChanged("EventsType");
                }
            }
        }
        private int _eventsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SettingsType
        {
            get
            {
                return _settingsType;
            }
            set
            {
                if (_settingsType != value)
                {
                    _settingsType = value;
                    OnPropertyChanged("SettingsType");
                }
            }
        }
        private int _settingsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ConfigurationType
        {
            get
            {
                return _configurationType;
            }
            set
            {
                if (_configurationType != value)
                {
                    _configurationType = value;
                    OnPropertyChanged("ConfigurationType");
                }
            }
        }
        private int _configurationType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TimeRequest
        {
            get
            {
                return _timeRequest;
            }
            set
            {
                if (_timeRequest != value)
                {
                    _timeRequest = value;
                    OnPropertyChanged("TimeRequest");
                }
            }
        }
        private int _timeRequest;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultReports
        {
            get
            {
                return _faultReports;
            }
            set
            {
                if (_faultReports != value)
                {
                    _faultReports = value;
                    OnPropertyChanged("FaultReports");
                }
            }
        }
        private int _faultReports;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultReportType
        {
            get
            {
                return _faultReportType;
            }
            set
            {
                if (_faultReportType != value)
                {
                    _faultReportType = value;
                    OnPropertyChanged("FaultReportType");
                }
            }
        }
        private int _faultReportType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AnalogChannels
        {
            get
            {
                return _analogChannels;
            }
            set
            {
                if (_analogChannels != value)
                {
                    _analogChannels = value;
                    OnPropertyChanged("AnalogChannels");
                }
            }
        }
        private int _analogChannels;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DigitalChannels
        {
            get
            {
                return _digitalChannels;
            }
            set
            {
                if (_digitalChannels != value)
                {
                    _digitalChannels = value;
                    OnPropertyChanged("DigitalChannels");
                }
            }
        }
        private int _digitalChannels;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultCycles
        {
            get
            {
                return _faultCycles;
            }
            set
            {
                if (_faultCycles != value)
                {
                    _faultCycles = value;
                    OnPropertyChanged("FaultCycles");
                }
            }
        }
        private int _faultCycles;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SamplesCycles
        {
            get
            {
                return _samplesCycles;
            }
            set
            {
                if (_samplesCycles != value)
                {
                    _samplesCycles = value;
                    OnPropertyChanged("SamplesCycles");
                }
            }
        }
        private int _samplesCycles;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FaultEvents
        {
            get
            {
                return _faultEvents;
            }
            set
            {
                if (_faultEvents != value)
                {
                    _faultEvents = value;
                    OnPropertyChanged("FaultEvents");
                }
            }
        }
        private int _faultEvents;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ManeuverType
        {
            get
            {
                return _maneuverType;
            }
            set
            {
                if (_maneuverType != value)
                {
                    _maneuverType = value;
                    OnPropertyChanged("ManeuverType");
                }
            }
        }
        private int _maneuverType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ChangeNameType
        {
            get
            {
                return _changeNameType;
            }
            set
            {
                if (_changeNameType != value)
                {
                    _changeNameType = value;
                    OnPropertyChanged("ChangeNameType");
                }
            }
        }
        private int _changeNameType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ChangeAccessType
        {
            get
            {
                return _changeAccessType;
            }
            set
            {
                if (_changeAccessType != value)
                {
                    _changeAccessType = value;
                    OnPropertyChanged("ChangeAccessType");
                }
            }
        }
        private int _changeAccessType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DemandType
        {
            get
            {
                return _demandType;
            }
            set
            {
                if (_demandType != value)
                {
                    _demandType = value;
                    OnPropertyChanged("DemandType");
                }
            }
        }
        private int _demandType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Demands
        {
            get
            {
                return _demands;
            }
            set
            {
                if (_demands != value)
                {
                    _demands = value;
                    OnPropertyChanged("Demands");
                }
            }
        }
        private int _demands;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> SettingGuid
        {
            get
            {
                return _settingGuid;
            }
            set
            {
                if (_settingGuid != value)
                {
                    _settingGuid = value;
                    OnPropertyChanged("SettingGuid");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _settingGuid;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Oscillos
        {
            get
            {
                return _oscillos;
            }
            set
            {
                if (_oscillos != value)
                {
                    _oscillos = value;
                    OnPropertyChanged("Oscillos");
                }
            }
        }
        private int _oscillos;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OscilloType
        {
            get
            {
                return _oscilloType;
            }
            set
            {
                if (_oscilloType != value)
                {
                    _oscilloType = value;
                    OnPropertyChanged("OscilloType");
                }
            }
        }
        private int _oscilloType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CounterType
        {
            get
            {
                return _counterType;
            }
            set
            {
                if (_counterType != value)
                {
                    _counterType = value;
                    OnPropertyChanged("CounterType");
                }
            }
        }
        private int _counterType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Events
        {
            get
            {
                return _events;
            }
            set
            {
                if (_events != value)
                {
                    _events = value;
                    OnPropertyChanged("Events");
                }
            }
        }
        private int _events;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ResetType
        {
            get
            {
                return _resetType;
            }
            set
            {
                if (_resetType != value)
                {
                    _resetType = value;
                    OnPropertyChanged("ResetType");
                }
            }
        }
        private int _resetType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CurveHelpType
        {
            get
            {
                return _curveHelpType;
            }
            set
            {
                if (_curveHelpType != value)
                {
                    _curveHelpType = value;
                    OnPropertyChanged("CurveHelpType");
                }
            }
        }
        private int _curveHelpType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> MaxLevelAccessImplemented
        {
            get
            {
                return _maxLevelAccessImplemented;
            }
            set
            {
                if (_maxLevelAccessImplemented != value)
                {
                    _maxLevelAccessImplemented = value;
                    OnPropertyChanged("MaxLevelAccessImplemented");
                }
            }
        }
        private global::System.Nullable<int> _maxLevelAccessImplemented;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> PasswordIndex
        {
            get
            {
                return _passwordIndex;
            }
            set
            {
                if (_passwordIndex != value)
                {
                    _passwordIndex = value;
                    OnPropertyChanged("PasswordIndex");
                }
            }
        }
        private global::System.Nullable<int> _passwordIndex;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DNP3Iterations
        {
            get
            {
                return _dNP3Iterations;
            }
            set
            {
                if (_dNP3Iterations != value)
                {
                    _dNP3Iterations = value;
                    OnPropertyChanged("DNP3Iterations");
                }
            }
        }
        private global::System.Nullable<int> _dNP3Iterations;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> EventsInGroup
        {
            get
            {
                return _eventsInGroup;
            }
            set
            {
                if (_eventsInGroup != value)
                {
                    _eventsInGroup = value;
                    OnPropertyChanged("EventsInGroup");
                }
            }
        }
        private global::System.Nullable<int> _eventsInGroup;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DemandsInGroup
        {
            get
            {
                return _demandsInGroup;
            }
            set
            {
                if (_demandsInGroup != value)
                {
                    _demandsInGroup = value;
                    OnPropertyChanged("DemandsInGroup");
                }
            }
        }
        private global::System.Nullable<int> _demandsInGroup;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> HMISetupType
        {
            get
            {
                return _hMISetupType;
            }
            set
            {
                if (_hMISetupType != value)
                {
                    _hMISetupType = value;
                    OnPropertyChanged("HMISetupType");
                }
            }
        }
        private global::System.Nullable<int> _hMISetupType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DNP3AnalogIterations
        {
            get
            {
                return _dNP3AnalogIterations;
            }
            set
            {
                if (_dNP3AnalogIterations != value)
                {
                    _dNP3AnalogIterations = value;
                    OnPropertyChanged("DNP3AnalogIterations");
                }
            }
        }
        private global::System.Nullable<int> _dNP3AnalogIterations;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DNP3Binarys
        {
            get
            {
                return _dNP3Binarys;
            }
            set
            {
                if (_dNP3Binarys != value)
                {
                    _dNP3Binarys = value;
                    OnPropertyChanged("DNP3Binarys");
                }
            }
        }
        private global::System.Nullable<int> _dNP3Binarys;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DNP3Analogs
        {
            get
            {
                return _dNP3Analogs;
            }
            set
            {
                if (_dNP3Analogs != value)
                {
                    _dNP3Analogs = value;
                    OnPropertyChanged("DNP3Analogs");
                }
            }
        }
        private global::System.Nullable<int> _dNP3Analogs;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> IEC103Iterarions
        {
            get
            {
                return _iEC103Iterarions;
            }
            set
            {
                if (_iEC103Iterarions != value)
                {
                    _iEC103Iterarions = value;
                    OnPropertyChanged("IEC103Iterarions");
                }
            }
        }
        private global::System.Nullable<int> _iEC103Iterarions;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> IEC103Binarys
        {
            get
            {
                return _iEC103Binarys;
            }
            set
            {
                if (_iEC103Binarys != value)
                {
                    _iEC103Binarys = value;
                    OnPropertyChanged("IEC103Binarys");
                }
            }
        }
        private global::System.Nullable<int> _iEC103Binarys;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupEventsType
        {
            get
            {
                return _setupEventsType;
            }
            set
            {
                if (_setupEventsType != value)
                {
                    _setupEventsType = value;
                    OnPropertyChanged("SetupEventsType");
                }
            }
        }
        private global::System.Nullable<int> _setupEventsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupInputsType
        {
            get
            {
                return _setupInputsType;
            }
            set
            {
                if (_setupInputsType != value)
                {
                    _setupInputsType = value;
                    OnPropertyChanged("SetupInputsType");
                }
            }
        }
        private global::System.Nullable<int> _setupInputsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupChannelsDFRType
        {
            get
            {
                return _setupChannelsDFRType;
            }
            set
            {
                if (_setupChannelsDFRType != value)
                {
                    _setupChannelsDFRType = value;
                    OnPropertyChanged("SetupChannelsDFRType");
                }
            }
        }
        private global::System.Nullable<int> _setupChannelsDFRType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupButtonsType
        {
            get
            {
                return _setupButtonsType;
            }
            set
            {
                if (_setupButtonsType != value)
                {
                    _setupButtonsType = value;
                    OnPropertyChanged("SetupButtonsType");
                }
            }
        }
        private global::System.Nullable<int> _setupButtonsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupLogicsType
        {
            get
            {
                return _setupLogicsType;
            }
            set
            {
                if (_setupLogicsType != value)
                {
                    _setupLogicsType = value;
                    OnPropertyChanged("SetupLogicsType");
                }
            }
        }
        private global::System.Nullable<int> _setupLogicsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupManeuversTimeType
        {
            get
            {
                return _setupManeuversTimeType;
            }
            set
            {
                if (_setupManeuversTimeType != value)
                {
                    _setupManeuversTimeType = value;
                    OnPropertyChanged("SetupManeuversTimeType");
                }
            }
        }
        private global::System.Nullable<int> _setupManeuversTimeType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupProtocolDeadbandsType
        {
            get
            {
                return _setupProtocolDeadbandsType;
            }
            set
            {
                if (_setupProtocolDeadbandsType != value)
                {
                    _setupProtocolDeadbandsType = value;
                    OnPropertyChanged("SetupProtocolDeadbandsType");
                }
            }
        }
        private global::System.Nullable<int> _setupProtocolDeadbandsType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupProtocolDNP3Type
        {
            get
            {
                return _setupProtocolDNP3Type;
            }
            set
            {
                if (_setupProtocolDNP3Type != value)
                {
                    _setupProtocolDNP3Type = value;
                    OnPropertyChanged("SetupProtocolDNP3Type");
                }
            }
        }
        private global::System.Nullable<int> _setupProtocolDNP3Type;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupProtocol103Type
        {
            get
            {
                return _setupProtocol103Type;
            }
            set
            {
                if (_setupProtocol103Type != value)
                {
                    _setupProtocol103Type = value;
                    OnPropertyChanged("SetupProtocol103Type");
                }
            }
        }
        private global::System.Nullable<int> _setupProtocol103Type;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupProtocol104Type
        {
            get
            {
                return _setupProtocol104Type;
            }
            set
            {
                if (_setupProtocol104Type != value)
                {
                    _setupProtocol104Type = value;
                    OnPropertyChanged("SetupProtocol104Type");
                }
            }
        }
        private global::System.Nullable<int> _setupProtocol104Type;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SetupOperationTestType
        {
            get
            {
                return _setupOperationTestType;
            }
            set
            {
                if (_setupOperationTestType != value)
                {
                    _setupOperationTestType = value;
                    OnPropertyChanged("SetupOperationTestType");
                }
            }
        }
        private global::System.Nullable<int> _setupOperationTestType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SimulationMeasureType
        {
            get
            {
                return _simulationMeasureType;
            }
            set
            {
                if (_simulationMeasureType != value)
                {
                    _simulationMeasureType = value;
                    OnPropertyChanged("SimulationMeasureType");
                }
            }
        }
        private global::System.Nullable<int> _simulationMeasureType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SimulationStateType
        {
            get
            {
                return _simulationStateType;
            }
            set
            {
                if (_simulationStateType != value)
                {
                    _simulationStateType = value;
                    OnPropertyChanged("SimulationStateType");
                }
            }
        }
        private global::System.Nullable<int> _simulationStateType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SimulationOutputType
        {
            get
            {
                return _simulationOutputType;
            }
            set
            {
                if (_simulationOutputType != value)
                {
                    _simulationOutputType = value;
                    OnPropertyChanged("SimulationOutputType");
                }
            }
        }
        private global::System.Nullable<int> _simulationOutputType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SimulationLedType
        {
            get
            {
                return _simulationLedType;
            }
            set
            {
                if (_simulationLedType != value)
                {
                    _simulationLedType = value;
                    OnPropertyChanged("SimulationLedType");
                }
            }
        }
        private global::System.Nullable<int> _simulationLedType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Equipment
        {
            get
            {
                return _equipment;
            }
            set
            {
                if (_equipment != value)
                {
                    _equipment = value;
                    OnPropertyChanged("Equipment");
                }
            }
        }
        private string _equipment;

        public string FullVersion
        {
            get
            {
                return LargerVersion.ToString() + "." + SmallVersion.ToString() + "." + FixVersion.ToString();
            }
        }

    #endregion
    #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ProductionEquipment ProductionEquipment
        {
            get
            {
                return _productionEquipment;
            }
            set
            {
                if (!ReferenceEquals(_productionEquipment, value))
                {
                    var previousValue = _productionEquipment;
                    _productionEquipment = value;
                    FixupProductionEquipment(previousValue);
                    OnNavigationPropertyChanged("ProductionEquipment");
                }
            }
        }
        private ProductionEquipment _productionEquipment;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<Language> Languages
        {
            get
            {
                if (_languages == null)
                {
                    _languages = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<Language>();
                    _languages.CollectionChanged += FixupLanguages;
                }
                return _languages;
            }
            set
            {
                if (!ReferenceEquals(_languages, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_languages != null)
                    {
                        _languages.CollectionChanged -= FixupLanguages;
                    }
                    _languages = value;
                    if (_languages != null)
                    {
                        _languages.CollectionChanged += FixupLanguages;
                    }
                    OnNavigationPropertyChanged("Languages");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<Language> _languages;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public FeatureSetVersion FeatureSetVersion
        {
            get
            {
                return _featureSetVersion;
            }
            set
            {
                if (!ReferenceEquals(_featureSetVersion, value))
                {
                    var previousValue = _featureSetVersion;
                    _featureSetVersion = value;
                    FixupFeatureSetVersion(previousValue);
                    OnNavigationPropertyChanged("FeatureSetVersion");
                }
            }
        }
        private FeatureSetVersion _featureSetVersion;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<Structure> Structures
        {
            get
            {
                if (_structures == null)
                {
                    _structures = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<Structure>();
                    _structures.CollectionChanged += FixupStructures;
                }
                return _structures;
            }
            set
            {
                if (!ReferenceEquals(_structures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_structures != null)
                    {
                        _structures.CollectionChanged -= FixupStructures;
                    }
                    _structures = value;
                    if (_structures != null)
                    {
                        _structures.CollectionChanged += FixupStructures;
                    }
                    OnNavigationPropertyChanged("Structures");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<Structure> _structures;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<MeasureGroup> MeasureGroups
        {
            get
            {
                if (_measureGroups == null)
                {
                    _measureGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<MeasureGroup>();
                    _measureGroups.CollectionChanged += FixupMeasureGroups;
                }
                return _measureGroups;
            }
            set
            {
                if (!ReferenceEquals(_measureGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_measureGroups != null)
                    {
                        _measureGroups.CollectionChanged -= FixupMeasureGroups;
                    }
                    _measureGroups = value;
                    if (_measureGroups != null)
                    {
                        _measureGroups.CollectionChanged += FixupMeasureGroups;
                    }
                    OnNavigationPropertyChanged("MeasureGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<MeasureGroup> _measureGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<StateGroup> StateGroups
        {
            get
            {
                if (_stateGroups == null)
                {
                    _stateGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<StateGroup>();
                    _stateGroups.CollectionChanged += FixupStateGroups;
                }
                return _stateGroups;
            }
            set
            {
                if (!ReferenceEquals(_stateGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_stateGroups != null)
                    {
                        _stateGroups.CollectionChanged -= FixupStateGroups;
                    }
                    _stateGroups = value;
                    if (_stateGroups != null)
                    {
                        _stateGroups.CollectionChanged += FixupStateGroups;
                    }
                    OnNavigationPropertyChanged("StateGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<StateGroup> _stateGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<CounterGroup> CounterGroups
        {
            get
            {
                if (_counterGroups == null)
                {
                    _counterGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<CounterGroup>();
                    _counterGroups.CollectionChanged += FixupCounterGroups;
                }
                return _counterGroups;
            }
            set
            {
                if (!ReferenceEquals(_counterGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_counterGroups != null)
                    {
                        _counterGroups.CollectionChanged -= FixupCounterGroups;
                    }
                    _counterGroups = value;
                    if (_counterGroups != null)
                    {
                        _counterGroups.CollectionChanged += FixupCounterGroups;
                    }
                    OnNavigationPropertyChanged("CounterGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<CounterGroup> _counterGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<StateConfigurationGroup> StateConfigurationGroups
        {
            get
            {
                if (_stateConfigurationGroups == null)
                {
                    _stateConfigurationGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<StateConfigurationGroup>();
                    _stateConfigurationGroups.CollectionChanged += FixupStateConfigurationGroups;
                }
                return _stateConfigurationGroups;
            }
            set
            {
                if (!ReferenceEquals(_stateConfigurationGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_stateConfigurationGroups != null)
                    {
                        _stateConfigurationGroups.CollectionChanged -= FixupStateConfigurationGroups;
                    }
                    _stateConfigurationGroups = value;
                    if (_stateConfigurationGroups != null)
                    {
                        _stateConfigurationGroups.CollectionChanged += FixupStateConfigurationGroups;
                    }
                    OnNavigationPropertyChanged("StateConfigurationGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<StateConfigurationGroup> _stateConfigurationGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<SettingGroup> SettingGroups
        {
            get
            {
                if (_settingGroups == null)
                {
                    _settingGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<SettingGroup>();
                    _settingGroups.CollectionChanged += FixupSettingGroups;
                }
                return _settingGroups;
            }
            set
            {
                if (!ReferenceEquals(_settingGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_settingGroups != null)
                    {
                        _settingGroups.CollectionChanged -= FixupSettingGroups;
                    }
                    _settingGroups = value;
                    if (_settingGroups != null)
                    {
                        _settingGroups.CollectionChanged += FixupSettingGroups;
                    }
                    OnNavigationPropertyChanged("SettingGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<SettingGroup> _settingGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<HMIButtonGroup> HMIButtonGroups
        {
            get
            {
                if (_hMIButtonGroups == null)
                {
                    _hMIButtonGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<HMIButtonGroup>();
                    _hMIButtonGroups.CollectionChanged += FixupHMIButtonGroups;
                }
                return _hMIButtonGroups;
            }
            set
            {
                if (!ReferenceEquals(_hMIButtonGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_hMIButtonGroups != null)
                    {
                        _hMIButtonGroups.CollectionChanged -= FixupHMIButtonGroups;
                    }
                    _hMIButtonGroups = value;
                    if (_hMIButtonGroups != null)
                    {
                        _hMIButtonGroups.CollectionChanged += FixupHMIButtonGroups;
                    }
                    OnNavigationPropertyChanged("HMIButtonGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<HMIButtonGroup> _hMIButtonGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<MeasureConfigurationGroup> MeasureConfigurationGroups
        {
            get
            {
                if (_measureConfigurationGroups == null)
                {
                    _measureConfigurationGroups = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<MeasureConfigurationGroup>();
                    _measureConfigurationGroups.CollectionChanged += FixupMeasureConfigurationGroups;
                }
                return _measureConfigurationGroups;
            }
            set
            {
                if (!ReferenceEquals(_measureConfigurationGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_measureConfigurationGroups != null)
                    {
                        _measureConfigurationGroups.CollectionChanged -= FixupMeasureConfigurationGroups;
                    }
                    _measureConfigurationGroups = value;
                    if (_measureConfigurationGroups != null)
                    {
                        _measureConfigurationGroups.CollectionChanged += FixupMeasureConfigurationGroups;
                    }
                    OnNavigationPropertyChanged("MeasureConfigurationGroups");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<MeasureConfigurationGroup> _measureConfigurationGroups;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<SettingEnum> SettingEnums
        {
            get
            {
                if (_settingEnums == null)
                {
                    _settingEnums = new global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<SettingEnum>();
                    _settingEnums.CollectionChanged += FixupSettingEnums;
                }
                return _settingEnums;
            }
            set
            {
                if (!ReferenceEquals(_settingEnums, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_settingEnums != null)
                    {
                        _settingEnums.CollectionChanged -= FixupSettingEnums;
                    }
                    _settingEnums = value;
                    if (_settingEnums != null)
                    {
                        _settingEnums.CollectionChanged += FixupSettingEnums;
                    }
                    OnNavigationPropertyChanged("SettingEnums");
                }
            }
        }
        private global::Dalnonia.SICom.Domain.Core.Entities.TrackableCollection<SettingEnum> _settingEnums;

    #endregion
    #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != global::Dalnonia.SICom.Domain.Core.Entities.ObjectState.Added &&
                ChangeTracker.State != global::Dalnonia.SICom.Domain.Core.Entities.ObjectState.Deleted)
            {
                ChangeTracker.State = global::Dalnonia.SICom.Domain.Core.Entities.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private global::Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker _changeTracker;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new global::Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
    
        private void HandleObjectStateChanging(object sender, global::Dalnonia.SICom.Domain.Core.Entities.ObjectStateChangingEventArgs e)
        {
            if (e.NewState == global::Dalnonia.SICom.Domain.Core.Entities.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            ProductionEquipment = null;
            FixupProductionEquipmentKeys();
            Languages.Clear();
            FeatureSetVersion = null;
            FixupFeatureSetVersionKeys();
            Structures.Clear();
            MeasureGroups.Clear();
            StateGroups.Clear();
            CounterGroups.Clear();
            StateConfigurationGroups.Clear();
            SettingGroups.Clear();
            HMIButtonGroups.Clear();
            MeasureConfigurationGroups.Clear();
            SettingEnums.Clear();
        }

    #endregion
    #region Fixup methods
    
        /// <summary>
        /// Fixup Navigation Property and Original (Key) Value
        /// </summary>
        /// <param name="previousValue">Previous Value</param>
        private void FixupProductionEquipment(ProductionEquipment previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.ProductionEquipmentVersions.Contains(this))
            {
                previousValue.ProductionEquipmentVersions.Remove(this);
            }
            if (ProductionEquipment != null)
            {
                if (!ProductionEquipment.ProductionEquipmentVersions.Contains(this))
                {
                    ProductionEquipment.ProductionEquipmentVersions.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProductionEquipment")
                    && (ChangeTracker.OriginalValues["ProductionEquipment"] == ProductionEquipment))
                {
                    ChangeTracker.OriginalValues.Remove("ProductionEquipment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipment", previousValue);
                }
                if (ProductionEquipment != null && !ProductionEquipment.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProductionEquipment.StartTracking();
                }
                FixupProductionEquipmentKeys();
            }
        }
        private void FixupProductionEquipmentKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ProductionEquipment.Id"))
            {
                if (ProductionEquipment == null ||
                    !object.Equals(ChangeTracker.ExtendedProperties["ProductionEquipment.Id"], ProductionEquipment.Id))
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipment.Id", ChangeTracker.ExtendedProperties["ProductionEquipment.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ProductionEquipment.Id");
            }
        }
    
        /// <summary>
        /// Fixup Navigation Property and Original (Key) Value
        /// </summary>
        /// <param name="previousValue">Previous Value</param>
        private void FixupFeatureSetVersion(FeatureSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.ProductionEquipmentVersions.Contains(this))
            {
                previousValue.ProductionEquipmentVersions.Remove(this);
            }
            if (FeatureSetVersion != null)
            {
                if (!FeatureSetVersion.ProductionEquipmentVersions.Contains(this))
                {
                    FeatureSetVersion.ProductionEquipmentVersions.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("FeatureSetVersion")
                    && (ChangeTracker.OriginalValues["FeatureSetVersion"] == FeatureSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("FeatureSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FeatureSetVersion", previousValue);
                }
                if (FeatureSetVersion != null && !FeatureSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    FeatureSetVersion.StartTracking();
                }
                FixupFeatureSetVersionKeys();
            }
        }
        private void FixupFeatureSetVersionKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("FeatureSetVersion.Id"))
            {
                if (FeatureSetVersion == null ||
                    !object.Equals(ChangeTracker.ExtendedProperties["FeatureSetVersion.Id"], FeatureSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("FeatureSetVersion.Id", ChangeTracker.ExtendedProperties["FeatureSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("FeatureSetVersion.Id");
            }
        }
    
        private void FixupLanguages(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Language item in e.NewItems)
                {
                    if (!item.ProductionEquipmentVersion.Contains(this))
                    {
                        item.ProductionEquipmentVersion.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Languages", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Language item in e.OldItems)
                {
                    if (item.ProductionEquipmentVersion.Contains(this))
                    {
                        item.ProductionEquipmentVersion.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Languages", item);
                    }
                }
            }
        }
    
        private void FixupStructures(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Structure item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Structures", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Structure item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Structures", item);
                    }
                }
            }
        }

        private void FixupMeasureGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (MeasureGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MeasureGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (MeasureGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MeasureGroups", item);
                    }
                }
            }
        }

        private void FixupStateGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (StateGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("StateGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (StateGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("StateGroups", item);
                    }
                }
            }
        }

        private void FixupCounterGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (CounterGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("CounterGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (CounterGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("CounterGroups", item);
                    }
                }
            }
        }

        private void FixupStateConfigurationGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (StateConfigurationGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("StateConfigurationGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (StateConfigurationGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("StateConfigurationGroups", item);
                    }
                }
            }
        }

        private void FixupSettingGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (SettingGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (SettingGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingGroups", item);
                    }
                }
            }
        }

        private void FixupHMIButtonGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (HMIButtonGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("HMIButtonGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (HMIButtonGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("HMIButtonGroups", item);
                    }
                }
            }
        }

        private void FixupMeasureConfigurationGroups(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (MeasureConfigurationGroup item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MeasureConfigurationGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (MeasureConfigurationGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MeasureConfigurationGroups", item);
                    }
                }
            }
        }

        private void FixupSettingEnums(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (SettingEnum item in e.NewItems)
                {
                    item.ProductionEquipmentVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingEnums", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (SettingEnum item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProductionEquipmentVersion, this))
                    {
                        item.ProductionEquipmentVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingEnums", item);
                    }
                }
            }
        }
    
        #endregion
    }
}
