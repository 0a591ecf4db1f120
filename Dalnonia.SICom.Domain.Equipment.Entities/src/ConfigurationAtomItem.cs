namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.CodeDom.Compiler;
	using Dalnonia.SICom.Domain.Core.Entities;
	
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference = true)]
    [GeneratedCode("TT", "v1")]
    public partial class ConfigurationAtomItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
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
    
        [DataMember]
        public string Description
        {
            get
            {
                return _description;
            }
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
        public int Position
        {
            get
            {
                return _position;
            }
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
        public bool Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    OnPropertyChanged("Visibility");
                }
            }
        }
        private bool _visibility;
    
        [DataMember]
        public Nullable<System.Guid> Guid
        {
            get
            {
                return _guid;
            }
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
        public string CommandNameRead
        {
            get
            {
                return _commandNameRead;
            }
            set
            {
                if (_commandNameRead != value)
                {
                    _commandNameRead = value;
                    OnPropertyChanged("CommandNameRead");
                }
            }
        }
        private string _commandNameRead;
    
        [DataMember]
        public int Address
        {
            get
            {
                return _address;
            }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    OnPropertyChanged("Address");
                }
            }
        }
        private int _address;
    
        [DataMember]
        public string CommandNameWrite
        {
            get
            {
                return _commandNameWrite;
            }
            set
            {
                if (_commandNameWrite != value)
                {
                    _commandNameWrite = value;
                    OnPropertyChanged("CommandNameWrite");
                }
            }
        }
        private string _commandNameWrite;
    
        [DataMember]
        public string Lang_01_ES_es
        {
            get
            {
                return _lang_01_ES_es;
            }
            set
            {
                if (_lang_01_ES_es != value)
                {
                    _lang_01_ES_es = value;
                    OnPropertyChanged("Lang_01_ES_es");
                }
            }
        }
        private string _lang_01_ES_es;
    
        [DataMember]
        public string Lang_02_EN_us
        {
            get
            {
                return _lang_02_EN_us;
            }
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
            get
            {
                return _lang_03_TR_tr;
            }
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
            get
            {
                return _lang_04_FR_fr;
            }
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
        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                if (_isHidden != value)
                {
                    _isHidden = value;
                    OnPropertyChanged("IsHidden");
                }
            }
        }
        private bool _isHidden;
    
        [DataMember]
        public int Type
        {
            get
            {
                return _type;
            }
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
        public string DefaultCustomName
        {
            get
            {
                return _defaultCustomName;
            }
            set
            {
                if (_defaultCustomName != value)
                {
                    _defaultCustomName = value;
                    OnPropertyChanged("DefaultCustomName");
                }
            }
        }
        private string _defaultCustomName;
    
        [DataMember]
        public Nullable<int> DefaultStateOne
        {
            get
            {
                return _defaultStateOne;
            }
            set
            {
                if (_defaultStateOne != value)
                {
                    _defaultStateOne = value;
                    OnPropertyChanged("DefaultStateOne");
                }
            }
        }
        private Nullable<int> _defaultStateOne;
    
        [DataMember]
        public Nullable<int> DefaultStateTwo
        {
            get
            {
                return _defaultStateTwo;
            }
            set
            {
                if (_defaultStateTwo != value)
                {
                    _defaultStateTwo = value;
                    OnPropertyChanged("DefaultStateTwo");
                }
            }
        }
        private Nullable<int> _defaultStateTwo;
    
        [DataMember]
        public Nullable<int> DefaultStateThree
        {
            get
            {
                return _defaultStateThree;
            }
            set
            {
                if (_defaultStateThree != value)
                {
                    _defaultStateThree = value;
                    OnPropertyChanged("DefaultStateThree");
                }
            }
        }
        private Nullable<int> _defaultStateThree;
    
        [DataMember]
        public Nullable<int> DefaultStateFour
        {
            get
            {
                return _defaultStateFour;
            }
            set
            {
                if (_defaultStateFour != value)
                {
                    _defaultStateFour = value;
                    OnPropertyChanged("DefaultStateFour");
                }
            }
        }
        private Nullable<int> _defaultStateFour;
    
        [DataMember]
        public Nullable<int> DefaultBitOne
        {
            get
            {
                return _defaultBitOne;
            }
            set
            {
                if (_defaultBitOne != value)
                {
                    _defaultBitOne = value;
                    OnPropertyChanged("DefaultBitOne");
                }
            }
        }
        private Nullable<int> _defaultBitOne;
    
        [DataMember]
        public Nullable<int> DefaultBitTwo
        {
            get
            {
                return _defaultBitTwo;
            }
            set
            {
                if (_defaultBitTwo != value)
                {
                    _defaultBitTwo = value;
                    OnPropertyChanged("DefaultBitTwo");
                }
            }
        }
        private Nullable<int> _defaultBitTwo;
    
        [DataMember]
        public Nullable<int> DefaultBitThree
        {
            get
            {
                return _defaultBitThree;
            }
            set
            {
                if (_defaultBitThree != value)
                {
                    _defaultBitThree = value;
                    OnPropertyChanged("DefaultBitThree");
                }
            }
        }
        private Nullable<int> _defaultBitThree;
    
        [DataMember]
        public Nullable<int> DefaultBitFour
        {
            get
            {
                return _defaultBitFour;
            }
            set
            {
                if (_defaultBitFour != value)
                {
                    _defaultBitFour = value;
                    OnPropertyChanged("DefaultBitFour");
                }
            }
        }
        private Nullable<int> _defaultBitFour;
    
        [DataMember]
        public Nullable<int> DefaultLogicGate
        {
            get
            {
                return _defaultLogicGate;
            }
            set
            {
                if (_defaultLogicGate != value)
                {
                    _defaultLogicGate = value;
                    OnPropertyChanged("DefaultLogicGate");
                }
            }
        }
        private Nullable<int> _defaultLogicGate;
    
        [DataMember]
        public Nullable<int> DefaultOperation
        {
            get
            {
                return _defaultOperation;
            }
            set
            {
                if (_defaultOperation != value)
                {
                    _defaultOperation = value;
                    OnPropertyChanged("DefaultOperation");
                }
            }
        }
        private Nullable<int> _defaultOperation;
    
        [DataMember]
        public Nullable<long> DefaultPeriod
        {
            get
            {
                return _defaultPeriod;
            }
            set
            {
                if (_defaultPeriod != value)
                {
                    _defaultPeriod = value;
                    OnPropertyChanged("DefaultPeriod");
                }
            }
        }
        private Nullable<long> _defaultPeriod;
    
        [DataMember]
        public Nullable<long> DefaultTimeUp
        {
            get
            {
                return _defaultTimeUp;
            }
            set
            {
                if (_defaultTimeUp != value)
                {
                    _defaultTimeUp = value;
                    OnPropertyChanged("DefaultTimeUp");
                }
            }
        }
        private Nullable<long> _defaultTimeUp;
    
        [DataMember]
        public Nullable<int> IndexPosition
        {
            get
            {
                return _indexPosition;
            }
            set
            {
                if (_indexPosition != value)
                {
                    _indexPosition = value;
                    OnPropertyChanged("IndexPosition");
                }
            }
        }
        private Nullable<int> _indexPosition;
    
        [DataMember]
        public Nullable<int> DefaultLDPCurentLevel
        {
            get
            {
                return _defaultLDPCurentLevel;
            }
            set
            {
                if (_defaultLDPCurentLevel != value)
                {
                    _defaultLDPCurentLevel = value;
                    OnPropertyChanged("DefaultLDPCurentLevel");
                }
            }
        }
        private Nullable<int> _defaultLDPCurentLevel;
    
        [DataMember]
        public Nullable<int> DefaultLDPInterval
        {
            get
            {
                return _defaultLDPInterval;
            }
            set
            {
                if (_defaultLDPInterval != value)
                {
                    _defaultLDPInterval = value;
                    OnPropertyChanged("DefaultLDPInterval");
                }
            }
        }
        private Nullable<int> _defaultLDPInterval;
    
        [DataMember]
        public string Lang_05_DE_de
        {
            get
            {
                return _lang_05_DE_de;
            }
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
            get
            {
                return _lang_06_PT_pt;
            }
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
            get
            {
                return _lang_07_Reserved;
            }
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
            get
            {
                return _lang_08_Reserved;
            }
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
        public Nullable<bool> DefaultNotValueInputLogic1
        {
            get
            {
                return _defaultNotValueInputLogic1;
            }
            set
            {
                if (_defaultNotValueInputLogic1 != value)
                {
                    _defaultNotValueInputLogic1 = value;
                    OnPropertyChanged("DefaultNotValueInputLogic1");
                }
            }
        }
        private Nullable<bool> _defaultNotValueInputLogic1;
    
        [DataMember]
        public Nullable<bool> DefaultNotValueInputLogic2
        {
            get
            {
                return _defaultNotValueInputLogic2;
            }
            set
            {
                if (_defaultNotValueInputLogic2 != value)
                {
                    _defaultNotValueInputLogic2 = value;
                    OnPropertyChanged("DefaultNotValueInputLogic2");
                }
            }
        }
        private Nullable<bool> _defaultNotValueInputLogic2;
    
        [DataMember]
        public Nullable<bool> DefaultNotValueInputLogic3
        {
            get
            {
                return _defaultNotValueInputLogic3;
            }
            set
            {
                if (_defaultNotValueInputLogic3 != value)
                {
                    _defaultNotValueInputLogic3 = value;
                    OnPropertyChanged("DefaultNotValueInputLogic3");
                }
            }
        }
        private Nullable<bool> _defaultNotValueInputLogic3;
    
        [DataMember]
        public Nullable<bool> DefaultNotValueInputLogic4
        {
            get
            {
                return _defaultNotValueInputLogic4;
            }
            set
            {
                if (_defaultNotValueInputLogic4 != value)
                {
                    _defaultNotValueInputLogic4 = value;
                    OnPropertyChanged("DefaultNotValueInputLogic4");
                }
            }
        }
        private Nullable<bool> _defaultNotValueInputLogic4;
    
        [DataMember]
        public Nullable<System.Guid> GuidMaster
        {
            get
            {
                return _guidMaster;
            }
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
        public string CommandNameConfirm
        {
            get
            {
                return _commandNameConfirm;
            }
            set
            {
                if (_commandNameConfirm != value)
                {
                    _commandNameConfirm = value;
                    OnPropertyChanged("CommandNameConfirm");
                }
            }
        }
        private string _commandNameConfirm;
    
        [DataMember]
        public Nullable<bool> CustomName
        {
            get
            {
                return _customName;
            }
            set
            {
                if (_customName != value)
                {
                    _customName = value;
                    OnPropertyChanged("CustomName");
                }
            }
        }
        private Nullable<bool> _customName;
    
        [DataMember]
        public Nullable<bool> IsLockOperation
        {
            get
            {
                return _isLockOperation;
            }
            set
            {
                if (_isLockOperation != value)
                {
                    _isLockOperation = value;
                    OnPropertyChanged("IsLockOperation");
                }
            }
        }
        private Nullable<bool> _isLockOperation;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public ConfigurationAtom ConfigurationAtom
        {
            get
            {
                return _configurationAtom;
            }
            set
            {
                if (!ReferenceEquals(_configurationAtom, value))
                {
                    var previousValue = _configurationAtom;
                    _configurationAtom = value;
                    FixupConfigurationAtom(previousValue);
                    OnNavigationPropertyChanged("ConfigurationAtom");
                }
            }
        }
        private ConfigurationAtom _configurationAtom;
    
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
        public State State
        {
            get
            {
                return _state;
            }
            set
            {
                if (!ReferenceEquals(_state, value))
                {
                    var previousValue = _state;
                    _state = value;
                    FixupState(previousValue);
                    OnNavigationPropertyChanged("State");
                }
            }
        }
        private State _state;

        #endregion
        #region ChangeTracking
    
        #region INotifyPropertyChanged
    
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
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        
        #endregion
        #region IObjectWithChangeTracker, ISupportsInitialize
    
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
        private ObjectChangeTracker _changeTracker;
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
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
    
        #region Association Fixup
    
        protected virtual void ClearNavigationProperties()
        {
            ConfigurationAtom = null;
            FixupConfigurationAtomKeys(); // Unwire the keys of this dependent
            ConfigurationAtomSubItems.Clear();
            State = null;
            FixupStateKeys(); // Unwire the keys of this dependent
        }
    
        void FixupConfigurationAtom(ConfigurationAtom previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ConfigurationAtomItems.Contains(this))
            {
                previousValue.ConfigurationAtomItems.Remove(this);
            }
    
            if (ConfigurationAtom != null)
            {
                if (!ConfigurationAtom.ConfigurationAtomItems.Contains(this))
                {
                    ConfigurationAtom.ConfigurationAtomItems.Add(this);
                }
            } 
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ConfigurationAtom")
                    && (ChangeTracker.OriginalValues["ConfigurationAtom"] == ConfigurationAtom))
                {
                    ChangeTracker.OriginalValues.Remove("ConfigurationAtom");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ConfigurationAtom", previousValue);
                }
                if (ConfigurationAtom != null && !ConfigurationAtom.ChangeTracker.ChangeTrackingEnabled)
                {
                    ConfigurationAtom.StartTracking();
                }
                FixupConfigurationAtomKeys();
            }
        }
        void FixupConfigurationAtomKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ConfigurationAtom.Id"))
            {
                if (ConfigurationAtom == null || !object.Equals(ChangeTracker.ExtendedProperties["ConfigurationAtom.Id"], ConfigurationAtom.Id))
                {
                    ChangeTracker.RecordOriginalValue("ConfigurationAtom.Id", ChangeTracker.ExtendedProperties["ConfigurationAtom.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ConfigurationAtom.Id");
            }
        }
    
        void FixupState(State previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ConfigurationAtomItems.Contains(this))
            {
                previousValue.ConfigurationAtomItems.Remove(this);
            }
    
            if (State != null)
            {
                if (!State.ConfigurationAtomItems.Contains(this))
                {
                    State.ConfigurationAtomItems.Add(this);
                }
            } 
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("State")
                    && (ChangeTracker.OriginalValues["State"] == State))
                {
                    ChangeTracker.OriginalValues.Remove("State");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("State", previousValue);
                }
                if (State != null && !State.ChangeTracker.ChangeTrackingEnabled)
                {
                    State.StartTracking();
                }
                FixupStateKeys();
            }
        }
        void FixupStateKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("State.Id"))
            {
                if (State == null || !object.Equals(ChangeTracker.ExtendedProperties["State.Id"], State.Id))
                {
                    ChangeTracker.RecordOriginalValue("State.Id", ChangeTracker.ExtendedProperties["State.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("State.Id");
            }
        }
    
        void FixupConfigurationAtomSubItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.NewItems)
                {
                    item.ConfigurationAtomItem = this;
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
                    if (ReferenceEquals(item.ConfigurationAtomItem, this))
                    {
                        item.ConfigurationAtomItem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                } 
            }
        }

        #endregion 

        #endregion

        public string ConfigurationItemTranslated(string culture)
        {
            string translatedLang;
            switch (culture)
            {
                case "es-ES":
                    translatedLang = Lang_01_ES_es;
                    break;
                case "en-US":
                    translatedLang = Lang_02_EN_us;
                    break;
                case "tr-TR":
                    translatedLang = Lang_03_TR_tr;
                    break;
                default:
                    translatedLang = string.Empty;
                    break;
            }
            return string.IsNullOrEmpty(translatedLang) ? Name : translatedLang;
        }
        #endregion
    }
}
