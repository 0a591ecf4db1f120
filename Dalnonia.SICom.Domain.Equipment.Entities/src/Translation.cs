/*
 * Holds an original text and its translated text, with an optional Language and 22 many-to-many
 * collections linking the translation to model items such as channels, counters, settings and
 * states. Each collection is created lazily with a CollectionChanged handler. The handler mirrors
 * every addition or removal into the item's own Translations collection and, while tracking is on,
 * starts tracking the item and records the change under the property name. Whole collections can
 * only be replaced while tracking is off. Fixups are skipped while IsDeserializing is true, and a
 * tracker change to Deleted clears Language and empties every collection.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Specialized;
    using Dalnonia.SICom.Domain.Core.Entities;

    /// <summary>
    /// A translated text; Original is the text in the model, Translated the text in Language.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Language))]
    [KnownType(typeof(Channel))]
    [KnownType(typeof(Counter))]
    [KnownType(typeof(DemandChannel))]
    [KnownType(typeof(Input))]
    [KnownType(typeof(EquipmentEvent))]
    [KnownType(typeof(Measure))]
    [KnownType(typeof(SettingEnumItem))]
    [KnownType(typeof(SettingItemEnum))]
    [KnownType(typeof(SettingItem))]
    [KnownType(typeof(Setting))]
    [KnownType(typeof(State))]
    [KnownType(typeof(Configuration))]
    [KnownType(typeof(ConfigurationItem))]
    [KnownType(typeof(CounterUnit))]
    [KnownType(typeof(EquipmentEventAssociation))]
    [KnownType(typeof(EquipmentEventUnit))]
    [KnownType(typeof(Feature))]
    [KnownType(typeof(FeatureValue))]
    [KnownType(typeof(LogicGate))]
    [KnownType(typeof(Maneuver))]
    [KnownType(typeof(MeasureUnit))]
    [KnownType(typeof(StateItem))]
    public class Translation : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // This is the key guard: once tracking is on, a different Id is refused unless the
                // tracker state is Added. Because the equality check comes first, a tracked,
                // Unchanged translation with Id 12 accepts 12 silently and throws on 13.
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
        public string Original
        {
            get { return _original; }
            set
            {
                // Strings are compared by value, so assigning an equal string raises nothing and
                // leaves the tracker state as it was. Null and any non-null string count as
                // different.
                if (_original != value)
                {
                    _original = value;
                    OnPropertyChanged("Original");
                }
            }
        }
        private string _original;

        [DataMember]
        public string Translated
        {
            get { return _translated; }
            set
            {
                // Scalar setters go through OnPropertyChanged, which can change the tracker state.
                // Navigation setters use OnNavigationPropertyChanged, which only raises the event.
                if (_translated != value)
                {
                    _translated = value;
                    OnPropertyChanged("Translated");
                }
            }
        }
        private string _translated;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Language Language
        {
            get { return _language; }
            set
            {
                // This is a reference comparison: a different Language instance counts as a change
                // even if it carries the same Id, and the fixup then runs.
                if (!ReferenceEquals(_language, value))
                {
                    var previousValue = _language;
                    _language = value;
                    // The fixup runs after the field is assigned because it reads Language, both
                    // to compare with the stored original and to start tracking the new value.
                    FixupLanguage(previousValue);
                    OnNavigationPropertyChanged("Language");
                }
            }
        }
        private Language _language;

        [DataMember]
        public TrackableCollection<Channel> Channel
        {
            get
            {
                // Created on first read with FixupChannel already attached, so every addition made
                // through this getter is mirrored into the channel's Translations collection.
                if (_channel == null)
                {
                    _channel = new TrackableCollection<Channel>();
                    _channel.CollectionChanged += FixupChannel;
                }
                return _channel;
            }
            set
            {
                if (!ReferenceEquals(_channel, value))
                {
                    // Swapping the whole collection is refused while tracking is on. The swap
                    // itself records nothing in the tracker; only additions and removals inside a
                    // collection do.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_channel != null)
                    {
                        // The handler leaves the old collection before the field changes, so later
                        // edits to the old collection no longer reach this entity. Items already
                        // in the assigned collection raise no CollectionChanged here and are not
                        // mirrored.
                        _channel.CollectionChanged -= FixupChannel;
                    }
                    _channel = value;
                    if (_channel != null)
                    {
                        _channel.CollectionChanged += FixupChannel;
                    }
                    OnNavigationPropertyChanged("Channel");
                }
            }
        }
        private TrackableCollection<Channel> _channel;

        [DataMember]
        public TrackableCollection<Counter> Counter
        {
            get
            {
                // The same lazy pattern: even a read that only calls Clear creates an empty
                // collection and attaches FixupCounter.
                if (_counter == null)
                {
                    _counter = new TrackableCollection<Counter>();
                    _counter.CollectionChanged += FixupCounter;
                }
                return _counter;
            }
            set
            {
                if (!ReferenceEquals(_counter, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_counter != null)
                    {
                        _counter.CollectionChanged -= FixupCounter;
                    }
                    // Null may be assigned while tracking is off; the next read of Counter then
                    // creates a fresh empty collection.
                    _counter = value;
                    if (_counter != null)
                    {
                        _counter.CollectionChanged += FixupCounter;
                    }
                    OnNavigationPropertyChanged("Counter");
                }
            }
        }
        private TrackableCollection<Counter> _counter;

        [DataMember]
        public TrackableCollection<DemandChannel> DemandChannel
        {
            get
            {
                if (_demandChannel == null)
                {
                    _demandChannel = new TrackableCollection<DemandChannel>();
                    _demandChannel.CollectionChanged += FixupDemandChannel;
                }
                return _demandChannel;
            }
            set
            {
                // The reference check makes assigning the current instance a no-op, so that case
                // never throws, even with tracking on.
                if (!ReferenceEquals(_demandChannel, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_demandChannel != null)
                    {
                        _demandChannel.CollectionChanged -= FixupDemandChannel;
                    }
                    _demandChannel = value;
                    if (_demandChannel != null)
                    {
                        _demandChannel.CollectionChanged += FixupDemandChannel;
                    }
                    OnNavigationPropertyChanged("DemandChannel");
                }
            }
        }
        private TrackableCollection<DemandChannel> _demandChannel;

        [DataMember]
        public TrackableCollection<Input> Input
        {
            get
            {
                if (_input == null)
                {
                    _input = new TrackableCollection<Input>();
                    _input.CollectionChanged += FixupInput;
                }
                return _input;
            }
            set
            {
                if (!ReferenceEquals(_input, value))
                {
                    // After OnDeserializedMethod turns tracking on, a loaded entity's Input
                    // collection can be edited but no longer replaced.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_input != null)
                    {
                        _input.CollectionChanged -= FixupInput;
                    }
                    _input = value;
                    if (_input != null)
                    {
                        _input.CollectionChanged += FixupInput;
                    }
                    OnNavigationPropertyChanged("Input");
                }
            }
        }
        private TrackableCollection<Input> _input;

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
                    // The check reads only this entity's flag; whether the events inside the
                    // collection are tracked plays no part.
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
                    // The event is raised after the new collection is wired, so a listener that
                    // reads Measures sees the new instance.
                    OnNavigationPropertyChanged("Measures");
                }
            }
        }
        private TrackableCollection<Measure> _measures;

        [DataMember]
        public TrackableCollection<SettingEnumItem> SettingEnumItems
        {
            get
            {
                if (_settingEnumItems == null)
                {
                    // The getter never returns null, and the handler is attached only at creation,
                    // so a collection created here is wired exactly once.
                    _settingEnumItems = new TrackableCollection<SettingEnumItem>();
                    _settingEnumItems.CollectionChanged += FixupSettingEnumItems;
                }
                return _settingEnumItems;
            }
            set
            {
                if (!ReferenceEquals(_settingEnumItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_settingEnumItems != null)
                    {
                        _settingEnumItems.CollectionChanged -= FixupSettingEnumItems;
                    }
                    _settingEnumItems = value;
                    if (_settingEnumItems != null)
                    {
                        _settingEnumItems.CollectionChanged += FixupSettingEnumItems;
                    }
                    OnNavigationPropertyChanged("SettingEnumItems");
                }
            }
        }
        private TrackableCollection<SettingEnumItem> _settingEnumItems;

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
                        // The old collection keeps its items; only its link to
                        // FixupSettingItemEnums is removed, and those items' Translations are left
                        // as they were.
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
        public TrackableCollection<SettingItem> SettingItems
        {
            get
            {
                // ClearNavigationProperties also goes through this getter, so clearing never meets
                // a null collection.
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
                    // Like every collection setter here, this one throws for any different
                    // instance, including null, once tracking is enabled.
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
                        // Unsubscribing first means a collection assigned here and then dropped
                        // again stops reporting to FixupStates.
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
        public TrackableCollection<Configuration> Configurations
        {
            get
            {
                if (_configurations == null)
                {
                    // A collection created here starts empty, so nothing needs mirroring at
                    // creation time.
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
        public TrackableCollection<ConfigurationItem> ConfigurationItems
        {
            get
            {
                if (_configurationItems == null)
                {
                    _configurationItems = new TrackableCollection<ConfigurationItem>();
                    _configurationItems.CollectionChanged += FixupConfigurationItems;
                }
                return _configurationItems;
            }
            set
            {
                if (!ReferenceEquals(_configurationItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_configurationItems != null)
                    {
                        _configurationItems.CollectionChanged -= FixupConfigurationItems;
                    }
                    // The assigned collection is adopted as is; its current members are not added
                    // to their Translations and nothing is recorded for them.
                    _configurationItems = value;
                    if (_configurationItems != null)
                    {
                        _configurationItems.CollectionChanged += FixupConfigurationItems;
                    }
                    OnNavigationPropertyChanged("ConfigurationItems");
                }
            }
        }
        private TrackableCollection<ConfigurationItem> _configurationItems;

        [DataMember]
        public TrackableCollection<CounterUnit> CounterUnits
        {
            get
            {
                if (_counterUnits == null)
                {
                    _counterUnits = new TrackableCollection<CounterUnit>();
                    _counterUnits.CollectionChanged += FixupCounterUnits;
                }
                return _counterUnits;
            }
            set
            {
                if (!ReferenceEquals(_counterUnits, value))
                {
                    // Throws before any handler is moved, so a refused assignment leaves the
                    // existing collection and its wiring intact.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_counterUnits != null)
                    {
                        _counterUnits.CollectionChanged -= FixupCounterUnits;
                    }
                    _counterUnits = value;
                    if (_counterUnits != null)
                    {
                        _counterUnits.CollectionChanged += FixupCounterUnits;
                    }
                    OnNavigationPropertyChanged("CounterUnits");
                }
            }
        }
        private TrackableCollection<CounterUnit> _counterUnits;

        [DataMember]
        public TrackableCollection<EquipmentEventAssociation> EquipmentEventAssociations
        {
            get
            {
                if (_equipmentEventAssociations == null)
                {
                    _equipmentEventAssociations = new TrackableCollection<EquipmentEventAssociation>();
                    _equipmentEventAssociations.CollectionChanged += FixupEquipmentEventAssociations;
                }
                return _equipmentEventAssociations;
            }
            set
            {
                if (!ReferenceEquals(_equipmentEventAssociations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_equipmentEventAssociations != null)
                    {
                        // Detaches FixupEquipmentEventAssociations from the outgoing collection so
                        // that only the current one can change link state.
                        _equipmentEventAssociations.CollectionChanged -= FixupEquipmentEventAssociations;
                    }
                    _equipmentEventAssociations = value;
                    if (_equipmentEventAssociations != null)
                    {
                        _equipmentEventAssociations.CollectionChanged += FixupEquipmentEventAssociations;
                    }
                    OnNavigationPropertyChanged("EquipmentEventAssociations");
                }
            }
        }
        private TrackableCollection<EquipmentEventAssociation> _equipmentEventAssociations;

        [DataMember]
        public TrackableCollection<EquipmentEventUnit> EquipmentEventUnits
        {
            get
            {
                if (_equipmentEventUnits == null)
                {
                    // Lazily created with its handler, so associations made through this getter
                    // are always mirrored unless deserialization is running.
                    _equipmentEventUnits = new TrackableCollection<EquipmentEventUnit>();
                    _equipmentEventUnits.CollectionChanged += FixupEquipmentEventUnits;
                }
                return _equipmentEventUnits;
            }
            set
            {
                if (!ReferenceEquals(_equipmentEventUnits, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_equipmentEventUnits != null)
                    {
                        _equipmentEventUnits.CollectionChanged -= FixupEquipmentEventUnits;
                    }
                    _equipmentEventUnits = value;
                    if (_equipmentEventUnits != null)
                    {
                        _equipmentEventUnits.CollectionChanged += FixupEquipmentEventUnits;
                    }
                    OnNavigationPropertyChanged("EquipmentEventUnits");
                }
            }
        }
        private TrackableCollection<EquipmentEventUnit> _equipmentEventUnits;

        [DataMember]
        public TrackableCollection<Feature> Features
        {
            get
            {
                if (_features == null)
                {
                    _features = new TrackableCollection<Feature>();
                    _features.CollectionChanged += FixupFeatures;
                }
                return _features;
            }
            set
            {
                if (!ReferenceEquals(_features, value))
                {
                    // Replacement is permitted only while tracking is off, for example before
                    // StartTracking has been called on this entity.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_features != null)
                    {
                        _features.CollectionChanged -= FixupFeatures;
                    }
                    _features = value;
                    if (_features != null)
                    {
                        _features.CollectionChanged += FixupFeatures;
                    }
                    OnNavigationPropertyChanged("Features");
                }
            }
        }
        private TrackableCollection<Feature> _features;

        [DataMember]
        public TrackableCollection<FeatureValue> FeatureValues
        {
            get
            {
                if (_featureValues == null)
                {
                    _featureValues = new TrackableCollection<FeatureValue>();
                    _featureValues.CollectionChanged += FixupFeatureValues;
                }
                return _featureValues;
            }
            set
            {
                if (!ReferenceEquals(_featureValues, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_featureValues != null)
                    {
                        _featureValues.CollectionChanged -= FixupFeatureValues;
                    }
                    // Assigning null is allowed here while tracking is off; reading FeatureValues
                    // afterwards creates a new empty collection.
                    _featureValues = value;
                    if (_featureValues != null)
                    {
                        _featureValues.CollectionChanged += FixupFeatureValues;
                    }
                    OnNavigationPropertyChanged("FeatureValues");
                }
            }
        }
        private TrackableCollection<FeatureValue> _featureValues;

        [DataMember]
        public TrackableCollection<LogicGate> LogicGates
        {
            get
            {
                if (_logicGates == null)
                {
                    _logicGates = new TrackableCollection<LogicGate>();
                    // As with the other collections, the first read creates and wires it, so
                    // FixupLogicGates sees every later change.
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
                    // The same guard applies: with tracking on, only the current instance may be
                    // assigned, and that is a no-op.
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
        public TrackableCollection<MeasureUnit> MeasureUnits
        {
            get
            {
                if (_measureUnits == null)
                {
                    _measureUnits = new TrackableCollection<MeasureUnit>();
                    _measureUnits.CollectionChanged += FixupMeasureUnits;
                }
                return _measureUnits;
            }
            set
            {
                if (!ReferenceEquals(_measureUnits, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_measureUnits != null)
                    {
                        _measureUnits.CollectionChanged -= FixupMeasureUnits;
                    }
                    // A null incoming value is stored without a handler; the getter replaces it
                    // with a wired collection on the next read.
                    _measureUnits = value;
                    if (_measureUnits != null)
                    {
                        _measureUnits.CollectionChanged += FixupMeasureUnits;
                    }
                    OnNavigationPropertyChanged("MeasureUnits");
                }
            }
        }
        private TrackableCollection<MeasureUnit> _measureUnits;

        [DataMember]
        public TrackableCollection<StateItem> StateItems
        {
            get
            {
                if (_stateItems == null)
                {
                    _stateItems = new TrackableCollection<StateItem>();
                    _stateItems.CollectionChanged += FixupStateItems;
                }
                return _stateItems;
            }
            set
            {
                // Once tracking is enabled, state items must be added or removed one by one so
                // that each change is recorded.
                if (!ReferenceEquals(_stateItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_stateItems != null)
                    {
                        _stateItems.CollectionChanged -= FixupStateItems;
                    }
                    _stateItems = value;
                    if (_stateItems != null)
                    {
                        _stateItems.CollectionChanged += FixupStateItems;
                    }
                    OnNavigationPropertyChanged("StateItems");
                }
            }
        }
        private TrackableCollection<StateItem> _stateItems;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The state changes regardless of ChangeTrackingEnabled: any state other than Added or
            // Deleted becomes Modified, so Added stays Added and Deleted stays Deleted after a
            // scalar edit.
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
            // Navigation changes raise the event without touching the state; their tracking
            // happens in the fixups instead.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation: subscribers must hold an INotifyPropertyChanged reference to
        /// reach this event.
        /// </summary>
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
                // Created lazily on first read and wired to HandleObjectStateChanging, so the
                // getter always returns a tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Keeps HandleObjectStateChanging attached only to the current tracker, including
                // the one assigned during deserialization.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a change to Deleted clears the navigation properties; every other transition is
            // ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only by the two serialization callbacks below, and checked first by every fixup in
        /// this class.
        /// </summary>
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
            // The fixups return early while deserializing, so the loaded Language and collection
            // contents are neither mirrored nor recorded; tracking is switched on only afterwards.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // The Language setter runs FixupLanguage only when the value changes. The key fixup is
            // called again because the setter does nothing when Language is already null, and its
            // fixup skips the keys while tracking is off.
            Language = null;
            FixupLanguageKeys();
            // Each getter creates its collection if it was never read, so Clear always has an
            // instance. The attached Fixup handler receives whatever CollectionChanged
            // notification Clear raises.
            Channel.Clear();
            Counter.Clear();
            DemandChannel.Clear();
            Input.Clear();
            EquipmentEvents.Clear();
            Measures.Clear();
            SettingEnumItems.Clear();
            SettingItemEnums.Clear();
            SettingItems.Clear();
            Settings.Clear();
            States.Clear();
            Configurations.Clear();
            ConfigurationItems.Clear();
            CounterUnits.Clear();
            EquipmentEventAssociations.Clear();
            EquipmentEventUnits.Clear();
            Features.Clear();
            FeatureValues.Clear();
            LogicGates.Clear();
            Maneuvers.Clear();
            MeasureUnits.Clear();
            StateItems.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Unlike the collection fixups, this touches no collection on Language. It only maintains
        /// the tracker's original value for "Language" and the "Language.Id" extended entry.
        /// </summary>
        private void FixupLanguage(Language previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Reverting to the stored original drops the entry instead of recording again.
                // With tracking on, L1→L2 passes L1 to RecordOriginalValue, and a later L2→L1
                // removes the entry if L1 is what was stored.
                if (ChangeTracker.OriginalValues.ContainsKey("Language")
                    && (ChangeTracker.OriginalValues["Language"] == Language))
                {
                    ChangeTracker.OriginalValues.Remove("Language");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Language", previousValue);
                }
                // A null Language is skipped, so clearing the property starts nothing; a new
                // language whose tracking is off has StartTracking called on it.
                if (Language != null && !Language.ChangeTracker.ChangeTrackingEnabled)
                {
                    Language.StartTracking();
                }
                FixupLanguageKeys();
            }
        }

        private void FixupLanguageKeys()
        {
            const string IdKeyName = "Language.Id";

            // "Language.Id" in ExtendedProperties holds a key value apart from the object.
            // Example: stored 4 with a new language of Id 9 records 4 as original; with Id 4 the
            // entry is only removed; with Language null, 4 is recorded.
            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (Language == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], Language.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// Mirrors changes to Channel into each channel's Translations and, while tracking is on,
        /// records them under "Channel", the property name. Example: adding channel X puts this
        /// into X.Translations, starts tracking X if needed and records X as added. Removing X
        /// later takes this out of X.Translations and records the removal.
        /// </summary>
        private void FixupChannel(object sender, NotifyCollectionChangedEventArgs e)
        {
            // During deserialization the handler returns at once, leaving both item.Translations
            // and the tracker untouched.
            if (IsDeserializing)
            {
                return;
            }

            // An Add notification carries only NewItems and a Remove only OldItems. A Reset
            // carries neither, so nothing is mirrored or recorded for it.
            if (e.NewItems != null)
            {
                foreach (Channel item in e.NewItems)
                {
                    // The Contains check keeps this at most once in the channel's Translations and
                    // makes the call a no-op when that side already holds it.
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    // Tracking depends on this entity's flag: a channel added while tracking is
                    // off is still linked back but is neither started nor recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // The item is put under tracking before its addition is recorded, so
                            // both ends of the new link are tracked.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Channel", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Channel item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removal only unlinks the channel and records the change; it does not
                        // stop tracking the channel.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Channel", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Counter changes into each counter's Translations and records them under
        /// "Counter" while tracking is on.
        /// </summary>
        private void FixupCounter(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // NewItems are handled before OldItems, so for a Replace the incoming counter is
            // linked before the outgoing one is unlinked.
            if (e.NewItems != null)
            {
                // The foreach casts each element to Counter, so an element of another type throws
                // InvalidCastException.
                foreach (Counter item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Counter", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Counter item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    // The recorded key must match the property name "Counter", as in the addition
                    // branch, so that both kinds of change land under the same entry.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Counter", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps DemandChannel and each demand channel's Translations in step, with "DemandChannel"
        /// as the tracking key.
        /// </summary>
        private void FixupDemandChannel(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DemandChannel item in e.NewItems)
                {
                    // Example: adding demand channel D with tracking off still adds this to
                    // D.Translations, but records nothing and leaves D's tracking alone.
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DemandChannel", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (DemandChannel item in e.OldItems)
                {
                    // If the item no longer holds this, for example because it was already removed
                    // from the item's side, only the removal is recorded.
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DemandChannel", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Input changes: links or unlinks this in each input's Translations and records
        /// them under "Input" when tracking is on.
        /// </summary>
        private void FixupInput(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Input item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    // This flag is read once per item, so all items of one notification are
                    // treated alike unless StartTracking on an item changes this entity's flag.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Input", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Input item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        // Removing this from the input's Translations undoes the link made in the
                        // addition branch; the Contains guard avoids acting on an input that is
                        // not linked.
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Input", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors EquipmentEvents changes into each event's Translations, using "EquipmentEvents"
        /// as the tracking key.
        /// </summary>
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
                    // Adding the same event twice to EquipmentEvents links it back only once,
                    // because the second pass finds this already present.
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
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
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded even when the event was added before tracking
                        // began, so the tracker can hold a removal without a matching addition.
                        ChangeTracker.RecordRemovalFromCollectionProperties("EquipmentEvents", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Measures changes with the key "Measures"; each added measure gets this in its
        /// Translations, and each removed one loses it.
        /// </summary>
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
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // Example: with tracking on, adding an untracked measure M calls
                            // M.StartTracking and then records M under "Measures".
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Measures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                // OldItems is null on a plain Add, so this branch runs only for removals and
                // replacements.
                foreach (Measure item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Measures", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps SettingEnumItems and each item's Translations in step, recording changes under
        /// "SettingEnumItems".
        /// </summary>
        private void FixupSettingEnumItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (SettingEnumItem item in e.NewItems)
                {
                    // The inverse side is updated first, before anything is recorded, so the link
                    // exists even when tracking is off.
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingEnumItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (SettingEnumItem item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Only the tracker of this entity is told about the removal; the item's
                        // tracker receives no call here.
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingEnumItems", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles SettingItemEnums changes with the key "SettingItemEnums", linking or unlinking
        /// this in each element's Translations.
        /// </summary>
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
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The key string is the property name, so it must be changed together with
                        // the property if it is renamed.
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItemEnums", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (SettingItemEnum item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        // An element removed while deserializing is never reached here, because
                        // the early return above runs first.
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnums", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors SettingItems changes into each setting item's Translations and records them
        /// under "SettingItems".
        /// </summary>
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
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An item already tracked is left as it is; StartTracking is called only
                        // when its flag is off.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItems", item);
                    }
                }
            }

            // For a Replace, this runs after the new item was linked, so the outgoing item is
            // unlinked last.
            if (e.OldItems != null)
            {
                foreach (SettingItem item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItems", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps Settings and each setting's Translations in step, using the key "Settings" for
        /// recorded changes.
        /// </summary>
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
                    if (!item.Translations.Contains(this))
                    {
                        // Example: adding setting S to two different translations adds each
                        // translation once to S.Translations, since Contains checks for the
                        // specific instance.
                        item.Translations.Add(this);
                    }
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
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Recording happens only while tracking is on; with it off, removing a
                        // setting just unlinks this from S.Translations.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Settings", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles States changes, mirroring them into each state's Translations and recording
        /// under "States" while tracking is on.
        /// </summary>
        private void FixupStates(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // A notification may carry several new items; each is linked, started and recorded in
            // list order.
            if (e.NewItems != null)
            {
                foreach (State item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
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
                    // Unlinking comes before recording, matching the order of the addition branch,
                    // where linking also comes first.
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("States", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Configurations changes into each configuration's Translations, recording under
        /// "Configurations".
        /// </summary>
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
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded whether or not StartTracking had to be called
                        // for the configuration.
                        ChangeTracker.RecordAdditionToCollectionProperties("Configurations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Configuration item in e.OldItems)
                {
                    // The Contains guard makes removal of a configuration that never held this
                    // harmless; only the removal record is made.
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Configurations", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps ConfigurationItems and each item's Translations in step, with "ConfigurationItems"
        /// as the tracking key.
        /// </summary>
        private void FixupConfigurationItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ConfigurationItem item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Example: adding an untracked item CI with tracking on starts CI first,
                        // then records CI as added under "ConfigurationItems".
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ConfigurationItem item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A removal recorded here uses the same key as the addition branch, so
                        // both kinds of change for one collection share one entry name.
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationItems", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles CounterUnits changes, linking or unlinking this in each counter unit's
        /// Translations, keyed "CounterUnits".
        /// </summary>
        private void FixupCounterUnits(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (CounterUnit item in e.NewItems)
                {
                    // Adding a unit that already lists this leaves its Translations unchanged;
                    // tracking and recording below still run.
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("CounterUnits", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                // Each element is cast to CounterUnit; an element of another type throws
                // InvalidCastException before any unlinking for it.
                foreach (CounterUnit item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("CounterUnits", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors EquipmentEventAssociations changes into each association's Translations and
        /// records them under "EquipmentEventAssociations".
        /// </summary>
        private void FixupEquipmentEventAssociations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (EquipmentEventAssociation item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded only while this entity is tracked; associations added earlier
                        // are linked but have no addition record.
                        ChangeTracker.RecordAdditionToCollectionProperties("EquipmentEventAssociations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (EquipmentEventAssociation item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        // Removing this from the association's Translations keeps both sides
                        // consistent after the association leaves this collection.
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EquipmentEventAssociations", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps EquipmentEventUnits and each unit's Translations in step, using the key
        /// "EquipmentEventUnits".
        /// </summary>
        private void FixupEquipmentEventUnits(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (EquipmentEventUnit item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Starting an untracked unit here means a unit joined to a tracked
                        // translation is no longer left untracked.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EquipmentEventUnits", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                // A Reset notification has no OldItems, so this loop does not run for it and no
                // unit is unlinked.
                foreach (EquipmentEventUnit item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EquipmentEventUnits", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Features changes: each added feature gets this in its Translations, each removed
        /// one loses it, and both are recorded under "Features" while tracking is on.
        /// </summary>
        private void FixupFeatures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Feature item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        // The check prevents a duplicate entry in the feature's Translations when
                        // the link already exists.
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Features", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Feature item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    // The recorded removal keeps the feature reference, whatever the feature's own
                    // tracking state.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Features", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors FeatureValues changes into each value's Translations, recording under
        /// "FeatureValues".
        /// </summary>
        private void FixupFeatureValues(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (FeatureValue item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        // Example: adding value V with tracking on puts this into V.Translations,
                        // starts V if untracked and records V under "FeatureValues".
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FeatureValues", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (FeatureValue item in e.OldItems)
                {
                    // Unlinking is guarded by Contains, so a value that does not list this is only
                    // recorded as removed.
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("FeatureValues", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps LogicGates and each gate's Translations in step, recording changes under
        /// "LogicGates".
        /// </summary>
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
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // StartTracking is reached only when this entity is tracking and the gate
                        // is not yet tracking.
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
                    if (item.Translations.Contains(this))
                    {
                        // The gate loses this from its Translations as soon as it leaves
                        // LogicGates, even with tracking off.
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogicGates", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Maneuvers changes with the key "Maneuvers", linking or unlinking this in each
        /// maneuver's Translations.
        /// </summary>
        private void FixupManeuvers(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // A Remove notification has null NewItems, so this branch is skipped and only the
            // removal branch runs.
            if (e.NewItems != null)
            {
                foreach (Maneuver item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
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
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // With tracking on, every removed maneuver is recorded under "Maneuvers",
                        // one call per element.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Maneuvers", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors MeasureUnits changes into each unit's Translations and records them under
        /// "MeasureUnits" while tracking is on.
        /// </summary>
        private void FixupMeasureUnits(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (MeasureUnit item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        // The link is added only if missing, so adding the same unit again through
                        // another path does not duplicate it.
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MeasureUnits", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (MeasureUnit item in e.OldItems)
                {
                    // Example: removing unit U takes this out of U.Translations and, with tracking
                    // on, records U as removed from "MeasureUnits".
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MeasureUnits", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps StateItems and each item's Translations in step, using "StateItems" as the
        /// tracking key.
        /// </summary>
        private void FixupStateItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (StateItem item in e.NewItems)
                {
                    if (!item.Translations.Contains(this))
                    {
                        item.Translations.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Each new state item is started only if its own flag is off, then
                        // recorded as added.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("StateItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (StateItem item in e.OldItems)
                {
                    if (item.Translations.Contains(this))
                    {
                        item.Translations.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded under "StateItems" after the item has been
                        // unlinked from this translation.
                        ChangeTracker.RecordRemovalFromCollectionProperties("StateItems", item);
                    }
                }
            }
        }

        #endregion
    }
}
