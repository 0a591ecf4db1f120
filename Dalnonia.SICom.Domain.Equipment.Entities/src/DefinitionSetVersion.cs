using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Dalnonia.SICom.Domain.Core.Entities;
using System.Runtime.Serialization;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // DefinitionSetVersion
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSet))]
    [KnownType(typeof(Measure))]
    [KnownType(typeof(Structure))]
    [KnownType(typeof(State))]
    [KnownType(typeof(EquipmentEvent))]
    [KnownType(typeof(Setting))]
    [KnownType(typeof(Configuration))]
    [KnownType(typeof(LogicGate))]
    [KnownType(typeof(Maneuver))]
    [KnownType(typeof(ConfigurationItemVisibility))]
    [KnownType(typeof(ConfigurationInformation))]
    [KnownType(typeof(Input))]
    [KnownType(typeof(Channel))]
    [KnownType(typeof(DemandChannel))]
    [KnownType(typeof(Counter))]
    [KnownType(typeof(TableInformation))]
    [KnownType(typeof(CurveInformation))]
    [KnownType(typeof(ConfigurationAtom))]
    [KnownType(typeof(SettingItem))]
    [KnownType(typeof(SettingItemEnum))]
    [KnownType(typeof(SettingItemEnumRule))]
    [KnownType(typeof(ConfigurationAtomSubItem))]
    [KnownType(typeof(ProtocolSetting))]
    [KnownType(typeof(HMIButton))]
    [System.CodeDom.Compiler.GeneratedCode("TT", "v1")]
    public class DefinitionSetVersion: INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [DataMember]
        public int LargerVersion
        {
            get { return _largerVersion; }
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
    
        [DataMember]
        public int SmallVersion
        {
            get { return _smallVersion; }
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
    
        [DataMember]
        public int FixVersion
        {
            get { return _fixVersion; }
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

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public DefinitionSet DefinitionSet
        {
            get { return _definitionSet; }
            set
            {
                if (!ReferenceEquals(_definitionSet, value))
                {
                    var previousValue = _definitionSet;
                    _definitionSet = value;
                    FixupDefinitionSet(previousValue);
                    OnNavigationPropertyChanged("DefinitionSet");
                }
            }
        }
        private DefinitionSet _definitionSet;
    
        [DataMember]
        public TrackableCollection<Measure> Measures
        {
            get
            {
                if (_measures == null)
                {
                    _measures = new TrackableCollection<Measure>();
                    _measures.CollectionChanged += FixupMeasures;
                }
                return _measures;
            }
            set
            {
                if (!ReferenceEquals(_measures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_measures != null)
                    {
                        _measures.CollectionChanged -= FixupMeasures;
                    }
                    _measures = value;
                    if (_measures != null)
                    {
                        _measures.CollectionChanged += FixupMeasures;
                    }
                    OnNavigationPropertyChanged("Measures");
                }
            }
        }
        private TrackableCollection<Measure> _measures;
    
        [DataMember]
        public TrackableCollection<Structure> Structures
        {
            get
            {
                if (_structures == null)
                {
                    _structures = new TrackableCollection<Structure>();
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private TrackableCollection<Structure> _structures;
    
        [DataMember]
        public TrackableCollection<State> States
        {
            get
            {
                if (_states == null)
                {
                    _states = new TrackableCollection<State>();
                    _states.CollectionChanged += FixupStates;
                }
                return _states;
            }
            set
            {
                if (!ReferenceEquals(_states, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_states != null)
                    {
                        _states.CollectionChanged -= FixupStates;
                    }
                    _states = value;
                    if (_states != null)
                    {
                        _states.CollectionChanged += FixupStates;
                    }
                    OnNavigationPropertyChanged("States");
                }
            }
        }
        private TrackableCollection<State> _states;
    
        [DataMember]
        public TrackableCollection<EquipmentEvent> EquipmentEvents
        {
            get
            {
                if (_equipmentEvents == null)
                {
                    _equipmentEvents = new TrackableCollection<EquipmentEvent>();
                    _equipmentEvents.CollectionChanged += FixupEquipmentEvents;
                }
                return _equipmentEvents;
            }
            set
            {
                if (!ReferenceEquals(_equipmentEvents, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_equipmentEvents != null)
                    {
                        _equipmentEvents.CollectionChanged -= FixupEquipmentEvents;
                    }
                    _equipmentEvents = value;
                    if (_equipmentEvents != null)
                    {
                        _equipmentEvents.CollectionChanged += FixupEquipmentEvents;
                    }
                    OnNavigationPropertyChanged("EquipmentEvents");
                }
            }
        }
        private TrackableCollection<EquipmentEvent> _equipmentEvents;
    
        [DataMember]
        public TrackableCollection<Setting> Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new TrackableCollection<Setting>();
                    _settings.CollectionChanged += FixupSettings;
                }
                return _settings;
            }
            set
            {
                if (!ReferenceEquals(_settings, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settings != null)
                    {
                        _settings.CollectionChanged -= FixupSettings;
                    }
                    _settings = value;
                    if (_settings != null)
                    {
                        _settings.CollectionChanged += FixupSettings;
                    }
                    OnNavigationPropertyChanged("Settings");
                }
            }
        }
        private TrackableCollection<Setting> _settings;
    
        [DataMember]
        public TrackableCollection<Configuration> Configurations
        {
            get
            {
                if (_configurations == null)
                {
                    _configurations = new TrackableCollection<Configuration>();
                    _configurations.CollectionChanged += FixupConfigurations;
                }
                return _configurations;
            }
            set
            {
                if (!ReferenceEquals(_configurations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_configurations != null)
                    {
                        _configurations.CollectionChanged -= FixupConfigurations;
                    }
                    _configurations = value;
                    if (_configurations != null)
                    {
                        _configurations.CollectionChanged += FixupConfigurations;
                    }
                    OnNavigationPropertyChanged("Configurations");
                }
            }
        }
        private TrackableCollection<Configuration> _configurations;
    
        [DataMember]
        public TrackableCollection<LogicGate> LogicGates
        {
            get
            {
                if (_logicGates == null)
                {
                    _logicGates = new TrackableCollection<LogicGate>();
                    _logicGates.CollectionChanged += FixupLogicGates;
                }
                return _logicGates;
            }
            set
            {
                if (!ReferenceEquals(_logicGates, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_logicGates != null)
                    {
                        _logicGates.CollectionChanged -= FixupLogicGates;
                    }
                    _logicGates = value;
                    if (_logicGates != null)
                    {
                        _logicGates.CollectionChanged += FixupLogicGates;
                    }
                    OnNavigationPropertyChanged("LogicGates");
                }
            }
        }
        private TrackableCollection<LogicGate> _logicGates;
    
        [DataMember]
        public TrackableCollection<Maneuver> Maneuvers
        {
            get
            {
                if (_maneuvers == null)
                {
                    _maneuvers = new TrackableCollection<Maneuver>();
                    _maneuvers.CollectionChanged += FixupManeuvers;
                }
                return _maneuvers;
            }
            set
            {
                if (!ReferenceEquals(_maneuvers, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_maneuvers != null)
                    {
                        _maneuvers.CollectionChanged -= FixupManeuvers;
                    }
                    _maneuvers = value;
                    if (_maneuvers != null)
                    {
                        _maneuvers.CollectionChanged += FixupManeuvers;
                    }
                    OnNavigationPropertyChanged("Maneuvers");
                }
            }
        }
        private TrackableCollection<Maneuver> _maneuvers;
    
        [DataMember]
        public TrackableCollection<ConfigurationItemVisibility> ConfigurationItemVisibilities
        {
            get
            {
                if (_configurationItemVisibilities == null)
                {
                    _configurationItemVisibilities = new TrackableCollection<ConfigurationItemVisibility>();
                    _configurationItemVisibilities.CollectionChanged += FixupConfigurationItemVisibilities;
                }
                return _configurationItemVisibilities;
            }
            set
            {
                if (!ReferenceEquals(_configurationItemVisibilities, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_configurationItemVisibilities != null)
                    {
                        _configurationItemVisibilities.CollectionChanged -= FixupConfigurationItemVisibilities;
                    }
                    _configurationItemVisibilities = value;
                    if (_configurationItemVisibilities != null)
                    {
                        _configurationItemVisibilities.CollectionChanged += FixupConfigurationItemVisibilities;
                    }
                    OnNavigationPropertyChanged("ConfigurationItemVisibilities");
                }
            }
        }
        private TrackableCollection<ConfigurationItemVisibility> _configurationItemVisibilities;
    
        [DataMember]
        public TrackableCollection<ConfigurationInformation> ConfigurationInformations
        {
            get
            {
                if (_configurationInformations == null)
                {
                    _configurationInformations = new TrackableCollection<ConfigurationInformation>();
                    _configurationInformations.CollectionChanged += FixupConfigurationInformations;
                }
                return _configurationInformations;
            }
            set
            {
                if (!ReferenceEquals(_configurationInformations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_configurationInformations != null)
                    {
                        _configurationInformations.CollectionChanged -= FixupConfigurationInformations;
                    }
                    _configurationInformations = value;
                    if (_configurationInformations != null)
                    {
                        _configurationInformations.CollectionChanged += FixupConfigurationInformations;
                    }
                    OnNavigationPropertyChanged("ConfigurationInformations");
                }
            }
        }
        private TrackableCollection<ConfigurationInformation> _configurationInformations;
    
        [DataMember]
        public TrackableCollection<Input> Inputs
        {
            get
            {
                if (_inputs == null)
                {
                    _inputs = new TrackableCollection<Input>();
                    _inputs.CollectionChanged += FixupInputs;
                }
                return _inputs;
            }
            set
            {
                if (!ReferenceEquals(_inputs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_inputs != null)
                    {
                        _inputs.CollectionChanged -= FixupInputs;
                    }
                    _inputs = value;
                    if (_inputs != null)
                    {
                        _inputs.CollectionChanged += FixupInputs;
                    }
                    OnNavigationPropertyChanged("Inputs");
                }
            }
        }
        private TrackableCollection<Input> _inputs;
    
        [DataMember]
        public TrackableCollection<Channel> Channels
        {
            get
            {
                if (_channels == null)
                {
                    _channels = new TrackableCollection<Channel>();
                    _channels.CollectionChanged += FixupChannels;
                }
                return _channels;
            }
            set
            {
                if (!ReferenceEquals(_channels, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_channels != null)
                    {
                        _channels.CollectionChanged -= FixupChannels;
                    }
                    _channels = value;
                    if (_channels != null)
                    {
                        _channels.CollectionChanged += FixupChannels;
                    }
                    OnNavigationPropertyChanged("Channels");
                }
            }
        }
        private TrackableCollection<Channel> _channels;
    
        [DataMember]
        public TrackableCollection<DemandChannel> DemandChannels
        {
            get
            {
                if (_demandChannels == null)
                {
                    _demandChannels = new TrackableCollection<DemandChannel>();
                    _demandChannels.CollectionChanged += FixupDemandChannels;
                }
                return _demandChannels;
            }
            set
            {
                if (!ReferenceEquals(_demandChannels, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_demandChannels != null)
                    {
                        _demandChannels.CollectionChanged -= FixupDemandChannels;
                    }
                    _demandChannels = value;
                    if (_demandChannels != null)
                    {
                        _demandChannels.CollectionChanged += FixupDemandChannels;
                    }
                    OnNavigationPropertyChanged("DemandChannels");
                }
            }
        }
        private TrackableCollection<DemandChannel> _demandChannels;
    
        [DataMember]
        public TrackableCollection<Counter> Counters
        {
            get
            {
                if (_counters == null)
                {
                    _counters = new TrackableCollection<Counter>();
                    _counters.CollectionChanged += FixupCounters;
                }
                return _counters;
            }
            set
            {
                if (!ReferenceEquals(_counters, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_counters != null)
                    {
                        _counters.CollectionChanged -= FixupCounters;
                    }
                    _counters = value;
                    if (_counters != null)
                    {
                        _counters.CollectionChanged += FixupCounters;
                    }
                    OnNavigationPropertyChanged("Counters");
                }
            }
        }
        private TrackableCollection<Counter> _counters;
    
        [DataMember]
        public TrackableCollection<TableInformation> TableInformations
        {
            get
            {
                if (_tableInformations == null)
                {
                    _tableInformations = new TrackableCollection<TableInformation>();
                    _tableInformations.CollectionChanged += FixupTableInformations;
                }
                return _tableInformations;
            }
            set
            {
                if (!ReferenceEquals(_tableInformations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_tableInformations != null)
                    {
                        _tableInformations.CollectionChanged -= FixupTableInformations;
                    }
                    _tableInformations = value;
                    if (_tableInformations != null)
                    {
                        _tableInformations.CollectionChanged += FixupTableInformations;
                    }
                    OnNavigationPropertyChanged("TableInformations");
                }
            }
        }
        private TrackableCollection<TableInformation> _tableInformations;
    
        [DataMember]
        public TrackableCollection<CurveInformation> CurveInformations
        {
            get
            {
                if (_curveInformations == null)
                {
                    _curveInformations = new TrackableCollection<CurveInformation>();
                    _curveInformations.CollectionChanged += FixupCurveInformations;
                }
                return _curveInformations;
            }
            set
            {
                if (!ReferenceEquals(_curveInformations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_curveInformations != null)
                    {
                        _curveInformations.CollectionChanged -= FixupCurveInformations;
                    }
                    _curveInformations = value;
                    if (_curveInformations != null)
                    {
                        _curveInformations.CollectionChanged += FixupCurveInformations;
                    }
                    OnNavigationPropertyChanged("CurveInformations");
                }
            }
        }
        private TrackableCollection<CurveInformation> _curveInformations;
    
        [DataMember]
        public TrackableCollection<ConfigurationAtom> ConfigurationAtoms
        {
            get
            {
                if (_configurationAtoms == null)
                {
                    _configurationAtoms = new TrackableCollection<ConfigurationAtom>();
                    _configurationAtoms.CollectionChanged += FixupConfigurationAtoms;
                }
                return _configurationAtoms;
            }
            set
            {
                if (!ReferenceEquals(_configurationAtoms, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_configurationAtoms != null)
                    {
                        _configurationAtoms.CollectionChanged -= FixupConfigurationAtoms;
                    }
                    _configurationAtoms = value;
                    if (_configurationAtoms != null)
                    {
                        _configurationAtoms.CollectionChanged += FixupConfigurationAtoms;
                    }
                    OnNavigationPropertyChanged("ConfigurationAtoms");
                }
            }
        }
        private TrackableCollection<ConfigurationAtom> _configurationAtoms;
    
        [DataMember]
        public TrackableCollection<SettingItem> SettingItems
        {
            get
            {
                if (_settingItems == null)
                {
                    _settingItems = new TrackableCollection<SettingItem>();
                    _settingItems.CollectionChanged += FixupSettingItems;
                }
                return _settingItems;
            }
            set
            {
                if (!ReferenceEquals(_settingItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingItems != null)
                    {
                        _settingItems.CollectionChanged -= FixupSettingItems;
                    }
                    _settingItems = value;
                    if (_settingItems != null)
                    {
                        _settingItems.CollectionChanged += FixupSettingItems;
                    }
                    OnNavigationPropertyChanged("SettingItems");
                }
            }
        }
        private TrackableCollection<SettingItem> _settingItems;
    
        [DataMember]
        public TrackableCollection<SettingItemEnum> SettingItemEnums
        {
            get
            {
                if (_settingItemEnums == null)
                {
                    _settingItemEnums = new TrackableCollection<SettingItemEnum>();
                    _settingItemEnums.CollectionChanged += FixupSettingItemEnums;
                }
                return _settingItemEnums;
            }
            set
            {
                if (!ReferenceEquals(_settingItemEnums, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingItemEnums != null)
                    {
                        _settingItemEnums.CollectionChanged -= FixupSettingItemEnums;
                    }
                    _settingItemEnums = value;
                    if (_settingItemEnums != null)
                    {
                        _settingItemEnums.CollectionChanged += FixupSettingItemEnums;
                    }
                    OnNavigationPropertyChanged("SettingItemEnums");
                }
            }
        }
        private TrackableCollection<SettingItemEnum> _settingItemEnums;
    
        [DataMember]
        public TrackableCollection<SettingItemEnumRule> SettingItemEnumRules
        {
            get
            {
                if (_settingItemEnumRules == null)
                {
                    _settingItemEnumRules = new TrackableCollection<SettingItemEnumRule>();
                    _settingItemEnumRules.CollectionChanged += FixupSettingItemEnumRules;
                }
                return _settingItemEnumRules;
            }
            set
            {
                if (!ReferenceEquals(_settingItemEnumRules, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingItemEnumRules != null)
                    {
                        _settingItemEnumRules.CollectionChanged -= FixupSettingItemEnumRules;
                    }
                    _settingItemEnumRules = value;
                    if (_settingItemEnumRules != null)
                    {
                        _settingItemEnumRules.CollectionChanged += FixupSettingItemEnumRules;
                    }
                    OnNavigationPropertyChanged("SettingItemEnumRules");
                }
            }
        }
        private TrackableCollection<SettingItemEnumRule> _settingItemEnumRules;
    
        [DataMember]
        public TrackableCollection<ConfigurationAtomSubItem> ConfigurationAtomSubItems
        {
            get
            {
                if (_configurationAtomSubItems == null)
                {
                    _configurationAtomSubItems = new TrackableCollection<ConfigurationAtomSubItem>();
                    _configurationAtomSubItems.CollectionChanged += FixupConfigurationAtomSubItems;
                }
                return _configurationAtomSubItems;
            }
            set
            {
                if (!ReferenceEquals(_configurationAtomSubItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_configurationAtomSubItems != null)
                    {
                        _configurationAtomSubItems.CollectionChanged -= FixupConfigurationAtomSubItems;
                    }
                    _configurationAtomSubItems = value;
                    if (_configurationAtomSubItems != null)
                    {
                        _configurationAtomSubItems.CollectionChanged += FixupConfigurationAtomSubItems;
                    }
                    OnNavigationPropertyChanged("ConfigurationAtomSubItems");
                }
            }
        }
        private TrackableCollection<ConfigurationAtomSubItem> _configurationAtomSubItems;
    
        [DataMember]
        public TrackableCollection<ProtocolSetting> ProtocolSettings
        {
            get
            {
                if (_protocolSettings == null)
                {
                    _protocolSettings = new TrackableCollection<ProtocolSetting>();
                    _protocolSettings.CollectionChanged += FixupProtocolSettings;
                }
                return _protocolSettings;
            }
            set
            {
                if (!ReferenceEquals(_protocolSettings, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_protocolSettings != null)
                    {
                        _protocolSettings.CollectionChanged -= FixupProtocolSettings;
                    }
                    _protocolSettings = value;
                    if (_protocolSettings != null)
                    {
                        _protocolSettings.CollectionChanged += FixupProtocolSettings;
                    }
                    OnNavigationPropertyChanged("ProtocolSettings");
                }
            }
        }
        private TrackableCollection<ProtocolSetting> _protocolSettings;
    
        [DataMember]
        public TrackableCollection<HMIButton> HMIButtons
        {
            get
            {
                if (_hMIButtons == null)
                {
                    _hMIButtons = new TrackableCollection<HMIButton>();
                    _hMIButtons.CollectionChanged += FixupHMIButtons;
                }
                return _hMIButtons;
            }
            set
            {
                if (!ReferenceEquals(_hMIButtons, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_hMIButtons != null)
                    {
                        _hMIButtons.CollectionChanged -= FixupHMIButtons;
                    }
                    _hMIButtons = value;
                    if (_hMIButtons != null)
                    {
                        _hMIButtons.CollectionChanged += FixupHMIButtons;
                    }
                    OnNavigationPropertyChanged("HMIButtons");
                }
            }
        }
        private TrackableCollection<HMIButton> _hMIButtons;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            DefinitionSet = null;
            FixupDefinitionSetKeys();
            Measures.Clear();
            Structures.Clear();
            States.Clear();
            EquipmentEvents.Clear();
            Settings.Clear();
            Configurations.Clear();
            LogicGates.Clear();
            Maneuvers.Clear();
            ConfigurationItemVisibilities.Clear();
            ConfigurationInformations.Clear();
            Inputs.Clear();
            Channels.Clear();
            DemandChannels.Clear();
            Counters.Clear();
            TableInformations.Clear();
            CurveInformations.Clear();
            ConfigurationAtoms.Clear();
            SettingItems.Clear();
            SettingItemEnums.Clear();
            SettingItemEnumRules.Clear();
            ConfigurationAtomSubItems.Clear();
            ProtocolSettings.Clear();
            HMIButtons.Clear();
        }

        #endregion

        #region Association Fixup
    
        private void FixupDefinitionSet(DefinitionSet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DefinitionSetVersions.Contains(this))
            {
                previousValue.DefinitionSetVersions.Remove(this);
            }
    
            if (DefinitionSet != null && !DefinitionSet.DefinitionSetVersions.Contains(this))
            {
                DefinitionSet.DefinitionSetVersions.Add(this);
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSet")
                    && (ChangeTracker.OriginalValues["DefinitionSet"] == DefinitionSet))
                {
                    ChangeTracker.OriginalValues.Remove("DefinitionSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSet", previousValue);
                }
                if (DefinitionSet != null && !DefinitionSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    DefinitionSet.StartTracking();
                }
                FixupDefinitionSetKeys();
            }
        }
    
        private void FixupDefinitionSetKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSet.Id"))
            {
                if (DefinitionSet == null || !object.Equals(ChangeTracker.ExtendedProperties["DefinitionSet.Id"], DefinitionSet.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSet.Id", ChangeTracker.ExtendedProperties["DefinitionSet.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSet.Id");
            }
        }
    
        private void FixupMeasures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Measure item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Measures", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Measure item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Measures", item);
                    }
                }
            }
        }
    
        private void FixupStructures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Structure item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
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
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Structures", item);
                    }
                }
            }
        }
    
        private void FixupStates(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (State item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("States", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (State item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("States", item);
                    }
                }
            }
        }
    
        private void FixupEquipmentEvents(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (EquipmentEvent item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EquipmentEvents", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EquipmentEvent item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EquipmentEvents", item);
                    }
                }
            }
        }
    
        private void FixupSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Setting item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Settings", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Setting item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Settings", item);
                    }
                }
            }
        }
    
        private void FixupConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Configuration item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Configurations", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Configuration item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Configurations", item);
                    }
                }
            }
        }
    
        private void FixupLogicGates(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (LogicGate item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("LogicGates", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (LogicGate item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogicGates", item);
                    }
                }
            }
        }
    
        private void FixupManeuvers(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Maneuver item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Maneuvers", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Maneuver item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Maneuvers", item);
                    }
                }
            }
        }
    
        private void FixupConfigurationItemVisibilities(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ConfigurationItemVisibility item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationItemVisibilities", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ConfigurationItemVisibility item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationItemVisibilities", item);
                    }
                }
            }
        }
    
        private void FixupConfigurationInformations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ConfigurationInformation item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationInformations", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ConfigurationInformation item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationInformations", item);
                    }
                }
            }
        }
    
        private void FixupInputs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Input item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Inputs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Input item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Inputs", item);
                    }
                }
            }
        }
    
        private void FixupChannels(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Channel item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Channels", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Channel item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Channels", item);
                    }
                }
            }
        }
    
        private void FixupDemandChannels(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (DemandChannel item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DemandChannels", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (DemandChannel item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DemandChannels", item);
                    }
                }
            }
        }
    
        private void FixupCounters(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Counter item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Counters", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Counter item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Counters", item);
                    }
                }
            }
        }
    
        private void FixupTableInformations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (TableInformation item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TableInformations", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TableInformation item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TableInformations", item);
                    }
                }
            }
        }
    
        private void FixupCurveInformations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (CurveInformation item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("CurveInformations", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (CurveInformation item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("CurveInformations", item);
                    }
                }
            }
        }
    
        private void FixupConfigurationAtoms(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ConfigurationAtom item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationAtoms", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ConfigurationAtom item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationAtoms", item);
                    }
                }
            }
        }
    
        private void FixupSettingItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (SettingItem item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItems", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (SettingItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItems", item);
                    }
                }
            }
        }
    
        private void FixupSettingItemEnums(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (SettingItemEnum item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItemEnums", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (SettingItemEnum item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnums", item);
                    }
                }
            }
        }
    
        private void FixupSettingItemEnumRules(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (SettingItemEnumRule item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItemEnumRules", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (SettingItemEnumRule item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnumRules", item);
                    }
                }
            }
        }
    
        private void FixupConfigurationAtomSubItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                }
            }
        }
    
        private void FixupProtocolSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ProtocolSetting item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProtocolSettings", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ProtocolSetting item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProtocolSettings", item);
                    }
                }
            }
        }
    
        private void FixupHMIButtons(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (HMIButton item in e.NewItems)
                {
                    item.DefinitionSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("HMIButtons", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (HMIButton item in e.OldItems)
                {
                    if (ReferenceEquals(item.DefinitionSetVersion, this))
                    {
                        item.DefinitionSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("HMIButtons", item);
                    }
                }
            }
        }

        #endregion

        public string Version
        {
            get { return LargerVersion.ToString() + "." + SmallVersion.ToString() + "." + FixVersion.ToString(); }
        }
    
        public DefinitionSetVersion()
        {
        }
    }
}
