using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(StateItem))]
    [KnownType(typeof(EquipmentEvent))]
    [KnownType(typeof(StateGroup))]
    [KnownType(typeof(ConfigurationAtomItem))]
    [KnownType(typeof(StateConfigurationGroup))]
    [GeneratedCode("TT", "v1")]
    public class State: IObjectWithChangeTracker, INotifyPropertyChanged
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
        public string Name
        {
            get { return _name; }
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

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;

        [DataMember]
        public int Criterion
        {
            get { return _criterion; }
            set
            {
                if (_criterion != value)
                {
                    _criterion = value;
                    OnPropertyChanged("Criterion");
                }
            }
        }
        private int _criterion;

        [DataMember]
        public short ModbusAdress
        {
            get { return _modbusAdress; }
            set
            {
                if (_modbusAdress != value)
                {
                    _modbusAdress = value;
                    OnPropertyChanged("ModbusAdress");
                }
            }
        }
        private short _modbusAdress;

        [DataMember]
        public string CommandName
        {
            get { return _commandName; }
            set
            {
                if (_commandName != value)
                {
                    _commandName = value;
                    OnPropertyChanged("CommandName");
                }
            }
        }
        private string _commandName;

        [DataMember]
        public int Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
        private int _position;

        [DataMember]
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private int _type;

        [DataMember]
        public int RamAddressHigh
        {
            get { return _ramAddressHigh; }
            set
            {
                if (_ramAddressHigh != value)
                {
                    _ramAddressHigh = value;
                    OnPropertyChanged("RamAddressHigh");
                }
            }
        }
        private int _ramAddressHigh;

        [DataMember]
        public int RamAddressLow
        {
            get { return _ramAddressLow; }
            set
            {
                if (_ramAddressLow != value)
                {
                    _ramAddressLow = value;
                    OnPropertyChanged("RamAddressLow");
                }
            }
        }
        private int _ramAddressLow;

        [DataMember]
        public Nullable<int> ModbusRamAddress
        {
            get { return _modbusRamAddress; }
            set
            {
                if (_modbusRamAddress != value)
                {
                    _modbusRamAddress = value;
                    OnPropertyChanged("ModbusRamAddress");
                }
            }
        }
        private Nullable<int> _modbusRamAddress;

        [DataMember]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged("Visible");
                }
            }
        }
        private bool _visible;

        [DataMember]
        public Nullable<int> OffSet
        {
            get { return _offSet; }
            set
            {
                if (_offSet != value)
                {
                    _offSet = value;
                    OnPropertyChanged("OffSet");
                }
            }
        }
        private Nullable<int> _offSet;

        [DataMember]
        public Nullable<int> Size
        {
            get { return _size; }
            set
            {
                if (_size != value)
                {
                    _size = value;
                    OnPropertyChanged("Size");
                }
            }
        }
        private Nullable<int> _size;

        [DataMember]
        public bool IsEventId
        {
            get { return _isEventId; }
            set
            {
                if (_isEventId != value)
                {
                    _isEventId = value;
                    OnPropertyChanged("IsEventId");
                }
            }
        }
        private bool _isEventId;

        [DataMember]
        public Nullable<int> PositionRamAdress
        {
            get { return _positionRamAdress; }
            set
            {
                if (_positionRamAdress != value)
                {
                    _positionRamAdress = value;
                    OnPropertyChanged("PositionRamAdress");
                }
            }
        }
        private Nullable<int> _positionRamAdress;

        [DataMember]
        public Nullable<int> SizeRamAdress
        {
            get { return _sizeRamAdress; }
            set
            {
                if (_sizeRamAdress != value)
                {
                    _sizeRamAdress = value;
                    OnPropertyChanged("SizeRamAdress");
                }
            }
        }
        private Nullable<int> _sizeRamAdress;

        [DataMember]
        public Nullable<System.Guid> Guid
        {
            get { return _guid; }
            set
            {
                if (_guid != value)
                {
                    _guid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }
        private Nullable<System.Guid> _guid;

        [DataMember]
        public string Lang_01_Es_es
        {
            get { return _lang_01_Es_es; }
            set
            {
                if (_lang_01_Es_es != value)
                {
                    _lang_01_Es_es = value;
                    OnPropertyChanged("Lang_01_Es_es");
                }
            }
        }
        private string _lang_01_Es_es;

        [DataMember]
        public string Lang_02_EN_us
        {
            get { return _lang_02_EN_us; }
            set
            {
                if (_lang_02_EN_us != value)
                {
                    _lang_02_EN_us = value;
                    OnPropertyChanged("Lang_02_EN_us");
                }
            }
        }
        private string _lang_02_EN_us;

        [DataMember]
        public string Lang_03_TR_tr
        {
            get { return _lang_03_TR_tr; }
            set
            {
                if (_lang_03_TR_tr != value)
                {
                    _lang_03_TR_tr = value;
                    OnPropertyChanged("Lang_03_TR_tr");
                }
            }
        }
        private string _lang_03_TR_tr;

        [DataMember]
        public string Lang_04_FR_fr
        {
            get { return _lang_04_FR_fr; }
            set
            {
                if (_lang_04_FR_fr != value)
                {
                    _lang_04_FR_fr = value;
                    OnPropertyChanged("Lang_04_FR_fr");
                }
            }
        }
        private string _lang_04_FR_fr;

        [DataMember]
        public string Lang_05_DE_de
        {
            get { return _lang_05_DE_de; }
            set
            {
                if (_lang_05_DE_de != value)
                {
                    _lang_05_DE_de = value;
                    OnPropertyChanged("Lang_05_DE_de");
                }
            }
        }
        private string _lang_05_DE_de;

        [DataMember]
        public string Lang_06_PT_pt
        {
            get { return _lang_06_PT_pt; }
            set
            {
                if (_lang_06_PT_pt != value)
                {
                    _lang_06_PT_pt = value;
                    OnPropertyChanged("Lang_06_PT_pt");
                }
            }
        }
        private string _lang_06_PT_pt;

        [DataMember]
        public string Lang_07_Reserved
        {
            get { return _lang_07_Reserved; }
            set
            {
                if (_lang_07_Reserved != value)
                {
                    _lang_07_Reserved = value;
                    OnPropertyChanged("Lang_07_Reserved");
                }
            }
        }
        private string _lang_07_Reserved;

        [DataMember]
        public string Lang_08_Reserved
        {
            get { return _lang_08_Reserved; }
            set
            {
                if (_lang_08_Reserved != value)
                {
                    _lang_08_Reserved = value;
                    OnPropertyChanged("Lang_08_Reserved");
                }
            }
        }
        private string _lang_08_Reserved;

        [DataMember]
        public Nullable<System.Guid> GuidMaster
        {
            get { return _guidMaster; }
            set
            {
                if (_guidMaster != value)
                {
                    _guidMaster = value;
                    OnPropertyChanged("GuidMaster");
                }
            }
        }
        private Nullable<System.Guid> _guidMaster;

        [DataMember]
        public string ProfileId
        {
            get { return _profileId; }
            set
            {
                if (_profileId != value)
                {
                    _profileId = value;
                    OnPropertyChanged("ProfileId");
                }
            }
        }
        private string _profileId;

        [DataMember]
        public string CommandReadConfigName
        {
            get { return _commandReadConfigName; }
            set
            {
                if (_commandReadConfigName != value)
                {
                    _commandReadConfigName = value;
                    OnPropertyChanged("CommandReadConfigName");
                }
            }
        }
        private string _commandReadConfigName;

        [DataMember]
        public string CommandWriteConfigName
        {
            get { return _commandWriteConfigName; }
            set
            {
                if (_commandWriteConfigName != value)
                {
                    _commandWriteConfigName = value;
                    OnPropertyChanged("CommandWriteConfigName");
                }
            }
        }
        private string _commandWriteConfigName;

        [DataMember]
        public Nullable<int> ModbusAdressConfig
        {
            get { return _modbusAdressConfig; }
            set
            {
                if (_modbusAdressConfig != value)
                {
                    _modbusAdressConfig = value;
                    OnPropertyChanged("ModbusAdressConfig");
                }
            }
        }
        private Nullable<int> _modbusAdressConfig;

        [DataMember]
        public string CommandConfirmConfigName
        {
            get { return _commandConfirmConfigName; }
            set
            {
                if (_commandConfirmConfigName != value)
                {
                    _commandConfirmConfigName = value;
                    OnPropertyChanged("CommandConfirmConfigName");
                }
            }
        }
        private string _commandConfirmConfigName;

        [DataMember]
        public string ConfigType_1
        {
            get { return _configType_1; }
            set
            {
                if (_configType_1 != value)
                {
                    _configType_1 = value;
                    OnPropertyChanged("ConfigType_1");
                }
            }
        }
        private string _configType_1;

        [DataMember]
        public Nullable<int> AdressType_1
        {
            get { return _adressType_1; }
            set
            {
                if (_adressType_1 != value)
                {
                    _adressType_1 = value;
                    OnPropertyChanged("AdressType_1");
                }
            }
        }
        private Nullable<int> _adressType_1;

        [DataMember]
        public string ConfigType_2
        {
            get { return _configType_2; }
            set
            {
                if (_configType_2 != value)
                {
                    _configType_2 = value;
                    OnPropertyChanged("ConfigType_2");
                }
            }
        }
        private string _configType_2;

        [DataMember]
        public Nullable<int> AdressType_2
        {
            get { return _adressType_2; }
            set
            {
                if (_adressType_2 != value)
                {
                    _adressType_2 = value;
                    OnPropertyChanged("AdressType_2");
                }
            }
        }
        private Nullable<int> _adressType_2;

        [DataMember]
        public Nullable<int> ModbusAdressSimulation
        {
            get { return _modbusAdressSimulation; }
            set
            {
                if (_modbusAdressSimulation != value)
                {
                    _modbusAdressSimulation = value;
                    OnPropertyChanged("ModbusAdressSimulation");
                }
            }
        }
        private Nullable<int> _modbusAdressSimulation;

        [DataMember]
        public string CommandWriteSimulation
        {
            get { return _commandWriteSimulation; }
            set
            {
                if (_commandWriteSimulation != value)
                {
                    _commandWriteSimulation = value;
                    OnPropertyChanged("CommandWriteSimulation");
                }
            }
        }
        private string _commandWriteSimulation;

        #endregion

        #region Navigation Properties

        [DataMember]
        public DefinitionSetVersion DefinitionSetVersion
        {
            get { return _definitionSetVersion; }
            set
            {
                if (!ReferenceEquals(_definitionSetVersion, value))
                {
                    var previousValue = _definitionSetVersion;
                    _definitionSetVersion = value;
                    FixupDefinitionSetVersion(previousValue);
                    OnNavigationPropertyChanged("DefinitionSetVersion");
                }
            }
        }
        private DefinitionSetVersion _definitionSetVersion;

        [DataMember]
        public TrackableCollection<Translation> Translations
        {
            get
            {
                if (_translations == null)
                {
                    _translations = new TrackableCollection<Translation>();
                    _translations.CollectionChanged += FixupTranslations;
                }
                return _translations;
            }
            set
            {
                if (!ReferenceEquals(_translations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_translations != null)
                    {
                        _translations.CollectionChanged -= FixupTranslations;
                    }
                    _translations = value;
                    if (_translations != null)
                    {
                        _translations.CollectionChanged += FixupTranslations;
                    }
                    OnNavigationPropertyChanged("Translations");
                }
            }
        }
        private TrackableCollection<Translation> _translations;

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
        public StateGroup StateGroup
        {
            get { return _stateGroup; }
            set
            {
                if (!ReferenceEquals(_stateGroup, value))
                {
                    var previousValue = _stateGroup;
                    _stateGroup = value;
                    FixupStateGroup(previousValue);
                    OnNavigationPropertyChanged("StateGroup");
                }
            }
        }
        private StateGroup _stateGroup;

        [DataMember]
        public TrackableCollection<ConfigurationAtomItem> ConfigurationAtomItems
        {
            get
            {
                if (_configurationAtomItems == null)
                {
                    _configurationAtomItems = new TrackableCollection<ConfigurationAtomItem>();
                    _configurationAtomItems.CollectionChanged += FixupConfigurationAtomItems;
                }
                return _configurationAtomItems;
            }
            set
            {
                if (!ReferenceEquals(_configurationAtomItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_configurationAtomItems != null)
                    {
                        _configurationAtomItems.CollectionChanged -= FixupConfigurationAtomItems;
                    }
                    _configurationAtomItems = value;
                    if (_configurationAtomItems != null)
                    {
                        _configurationAtomItems.CollectionChanged += FixupConfigurationAtomItems;
                    }
                    OnNavigationPropertyChanged("ConfigurationAtomItems");
                }
            }
        }
        private TrackableCollection<ConfigurationAtomItem> _configurationAtomItems;

        [DataMember]
        public StateConfigurationGroup StateConfigurationGroup
        {
            get { return _stateConfigurationGroup; }
            set
            {
                if (!ReferenceEquals(_stateConfigurationGroup, value))
                {
                    var previousValue = _stateConfigurationGroup;
                    _stateConfigurationGroup = value;
                    FixupStateConfigurationGroup(previousValue);
                    OnNavigationPropertyChanged("StateConfigurationGroup");
                }
            }
        }
        private StateConfigurationGroup _stateConfigurationGroup;
     
        #endregion

        #region Custom


        public string NameTranlated
        {
            get
            {
                if (Translations.Count == 0)
                    return StateNameTranslated(Thread.CurrentThread.CurrentCulture.Name);
                else
                {
                    var trans= Translations.Where(x => x.Language.Culture == Thread.CurrentThread.CurrentCulture.Name).Select(x => x.Translated).FirstOrDefault();
                    if (string.IsNullOrEmpty(trans))
                        return Name;
                    else
                        return trans;
                }
            }
        }

        public string StateNameTranslated(string culture)
        {
            string trans;

            switch (culture)
            {
                case "es-ES":
                    trans = this.Lang_01_Es_es;
                break;
                case "en-US":
                    trans = this.Lang_02_EN_us;
                break;
                case "tr-TR":
                    trans = this.Lang_03_TR_tr;
                break;

                default:
                    trans = string.Empty;
                break;
            }

            if (string.IsNullOrEmpty(trans))
                return Name;
            else
                return trans;
        }


        public int? OffSetPosition { get; set; }

        private bool _UseInGroup = true;
        public bool  UseInGroup
        {
            get
            {
                return _UseInGroup;
            }
            set
            {
                _UseInGroup = value;
            }
        }

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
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

        protected virtual void OnNavigationPropertyChanged(string propertyName)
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
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            Translations.Clear();
            StateItems.Clear();
            EquipmentEvents.Clear();
            StateGroup = null;
            FixupStateGroupKeys();
            ConfigurationAtomItems.Clear();
            StateConfigurationGroup = null;
            FixupStateConfigurationGroupKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.States.Contains(this))
            {
                previousValue.States.Remove(this);
            }

            if (DefinitionSetVersion != null && !DefinitionSetVersion.States.Contains(this))
            {
                DefinitionSetVersion.States.Add(this);
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                    && (ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                if (DefinitionSetVersion != null && !DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    DefinitionSetVersion.StartTracking();
                }
                FixupDefinitionSetVersionKeys();
            }
        }

        private void FixupDefinitionSetVersionKeys()
        {
            const string idKeyName = "DefinitionSetVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName))
            {
                if (DefinitionSetVersion == null ||
                    !Equals(ChangeTracker.ExtendedProperties[idKeyName], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }

        private void FixupStateGroup(StateGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.States.Contains(this))
            {
                previousValue.States.Remove(this);
            }

            if (StateGroup != null && !StateGroup.States.Contains(this))
            {
                StateGroup.States.Add(this);
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("StateGroup")
                    && (ChangeTracker.OriginalValues["StateGroup"] == StateGroup))
                {
                    ChangeTracker.OriginalValues.Remove("StateGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("StateGroup", previousValue);
                }
                if (StateGroup != null && !StateGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    StateGroup.StartTracking();
                }
                FixupStateGroupKeys();
            }
        }

        private void FixupStateGroupKeys()
        {
            const string idKeyName = "StateGroup.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName))
            {
                if (StateGroup == null ||
                    !Equals(ChangeTracker.ExtendedProperties[idKeyName], StateGroup.Id))
                {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }

        private void FixupStateConfigurationGroup(StateConfigurationGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.States.Contains(this))
            {
                previousValue.States.Remove(this);
            }

            if (StateConfigurationGroup != null && !StateConfigurationGroup.States.Contains(this))
            {
                StateConfigurationGroup.States.Add(this);
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("StateConfigurationGroup")
                    && (ChangeTracker.OriginalValues["StateConfigurationGroup"] == StateConfigurationGroup))
                {
                    ChangeTracker.OriginalValues.Remove("StateConfigurationGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("StateConfigurationGroup", previousValue);
                }
                if (StateConfigurationGroup != null && !StateConfigurationGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    StateConfigurationGroup.StartTracking();
                }
                FixupStateConfigurationGroupKeys();
            }
        }

        private void FixupStateConfigurationGroupKeys()
        {
            const string idKeyName = "StateConfigurationGroup.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName))
            {
                if (StateConfigurationGroup == null ||
                    !Equals(ChangeTracker.ExtendedProperties[idKeyName], StateConfigurationGroup.Id))
                {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }

        private void FixupTranslations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Translation item in e.NewItems)
                {
                    if (!item.States.Contains(this))
                    {
                        item.States.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Translations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Translation item in e.OldItems)
                {
                    if (item.States.Contains(this))
                    {
                        item.States.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }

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
                    item.State = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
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
                    if (ReferenceEquals(item.State, this))
                    {
                        item.State = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("StateItems", item);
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
                    item.State = this;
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
                    if (ReferenceEquals(item.State, this))
                    {
                        item.State = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EquipmentEvents", item);
                    }
                }
            }
        }

        private void FixupConfigurationAtomItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ConfigurationAtomItem item in e.NewItems)
                {
                    item.State = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationAtomItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ConfigurationAtomItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.State, this))
                    {
                        item.State = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationAtomItems", item);
                    }
                }
            }
        }

        #endregion
    }
}
