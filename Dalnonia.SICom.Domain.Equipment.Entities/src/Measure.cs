namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Linq;
    using Dalnonia.SICom.Domain.Core.Entities;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    
    
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(MeasureUnit))]
    [KnownType(typeof(MeasureGroup))]
    [KnownType(typeof(MeasureConfigurationGroup))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class Measure : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private string _description;
        private int _position;
        private int _criterion;
        private short _modbusAdress;
        private string _commandName;
        private Nullable<int> _decimal;
        private Nullable<short> _index;
        private string _lang_01_Es_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private Nullable<System.Guid> _guidMaster;
        private string _profileId;
        private string _commandIndexName;
        private string _commandReadConfigName;
        private string _commandWriteConfigName;
        private string _commandConfirmConfigName;
        private Nullable<int> _modbusAddressConfig;
        private Nullable<decimal> _defaultDeadBand;
        private Nullable<decimal> _deadBanMin;
        private Nullable<decimal> _deadBanMax;
        private Nullable<int> _deadBandDecimal;
        private string _deadBandUnity;
        private Nullable<System.Guid> _guid;
        private Nullable<bool> _dFR;
        private Nullable<int> _modbusAdressSimulation;
        private string _commandWriteSimulation;
        private DefinitionSetVersion _definitionSetVersion;
        private TrackableCollection<Translation> _translations;
        private MeasureUnit _measureUnit;
        private MeasureGroup _measureGroup;
        private MeasureConfigurationGroup _measureConfigurationGroup;

        
        public string NameTranslated
        {
            get
            {
                if (this.Translations.Count == 0)
                {
                    return MeasureNameTranslated(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                }
                else
                {
                    Translation translation = this.Translations.Where(x => x.Language.Culture == System.Threading.Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
                    string lang = translation == null ? null : translation.Translated;
                    if (string.IsNullOrEmpty(lang)) { return this.Name; } else { return lang; }
                }
            }
        }
        
        
        public string MeasureNameTranslated(string culture)
        {
            string lang;
            switch (culture)
            {
                case "es-ES":
                    lang = this.Lang_01_Es_es;
                    break;
                case "en-US":
                    lang = this.Lang_02_EN_us;
                    break;
                case "tr-TR":
                    lang = this.Lang_03_TR_tr;
                    break;
                default:
                    lang = string.Empty;
                    break;
            }
            if (string.IsNullOrEmpty(lang)) { return this.Name; } else { return lang; }
        }
        
        
        public bool UseInGroup { get { return _UseInGroup; } set { _UseInGroup = value; } }
        
        private bool _UseInGroup = true;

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
    
        [DataMember]
        public int Criterion
        {
            get
            {
                return _criterion;
            }
            set
            {
                if (_criterion != value)
                {
                    _criterion = value;
                    OnPropertyChanged("Criterion");
                }
            }
        }
    
        [DataMember]
        public short ModbusAdress
        {
            get
            {
                return _modbusAdress;
            }
            set
            {
                if (_modbusAdress != value)
                {
                    _modbusAdress = value;
                    OnPropertyChanged("ModbusAdress");
                }
            }
        }
    
        [DataMember]
        public string CommandName
        {
            get
            {
                return _commandName;
            }
            set
            {
                if (_commandName != value)
                {
                    _commandName = value;
                    OnPropertyChanged("CommandName");
                }
            }
        }
    
        [DataMember]
        public Nullable<int> Decimal
        {
            get
            {
                return _decimal;
            }
            set
            {
                if (_decimal != value)
                {
                    _decimal = value;
                    OnPropertyChanged("Decimal");
                }
            }
        }
    
        [DataMember]
        public Nullable<short> Index
        {
            get
            {
                return _index;
            }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
    
        [DataMember]
        public string Lang_01_Es_es
        {
            get
            {
                return _lang_01_Es_es;
            }
            set
            {
                if (_lang_01_Es_es != value)
                {
                    _lang_01_Es_es = value;
                    OnPropertyChanged("Lang_01_Es_es");
                }
            }
        }
    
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
    
        [DataMember]
        public string ProfileId
        {
            get
            {
                return _profileId;
            }
            set
            {
                if (_profileId != value)
                {
                    _profileId = value;
                    OnPropertyChanged("ProfileId");
                }
            }
        }
    
        [DataMember]
        public string CommandIndexName
        {
            get
            {
                return _commandIndexName;
            }
            set
            {
                if (_commandIndexName != value)
                {
                    _commandIndexName = value;
                    OnPropertyChanged("CommandIndexName");
                }
            }
        }
    
        [DataMember]
        public string CommandReadConfigName
        {
            get
            {
                return _commandReadConfigName;
            }
            set
            {
                if (_commandReadConfigName != value)
                {
                    _commandReadConfigName = value;
                    OnPropertyChanged("CommandReadConfigName");
                }
            }
        }
    
        [DataMember]
        public string CommandWriteConfigName
        {
            get
            {
                return _commandWriteConfigName;
            }
            set
            {
                if (_commandWriteConfigName != value)
                {
                    _commandWriteConfigName = value;
                    OnPropertyChanged("CommandWriteConfigName");
                }
            }
        }
    
        [DataMember]
        public string CommandConfirmConfigName
        {
            get
            {
                return _commandConfirmConfigName;
            }
            set
            {
                if (_commandConfirmConfigName != value)
                {
                    _commandConfirmConfigName = value;
                    OnPropertyChanged("CommandConfirmConfigName");
                }
            }
        }
    
        [DataMember]
        public Nullable<int> ModbusAddressConfig
        {
            get
            {
                return _modbusAddressConfig;
            }
            set
            {
                if (_modbusAddressConfig != value)
                {
                    _modbusAddressConfig = value;
                    OnPropertyChanged("ModbusAddressConfig");
                }
            }
        }
    
        [DataMember]
        public Nullable<decimal> DefaultDeadBand
        {
            get
            {
                return _defaultDeadBand;
            }
            set
            {
                if (_defaultDeadBand != value)
                {
                    _defaultDeadBand = value;
                    OnPropertyChanged("DefaultDeadBand");
                }
            }
        }
    
        [DataMember]
        public Nullable<decimal> DeadBanMin
        {
            get
            {
                return _deadBanMin;
            }
            set
            {
                if (_deadBanMin != value)
                {
                    _deadBanMin = value;
                    OnPropertyChanged("DeadBanMin");
                }
            }
        }
    
        [DataMember]
        public Nullable<decimal> DeadBanMax
        {
            get
            {
                return _deadBanMax;
            }
            set
            {
                if (_deadBanMax != value)
                {
                    _deadBanMax = value;
                    OnPropertyChanged("DeadBanMax");
                }
            }
        }
    
        [DataMember]
        public Nullable<int> DeadBandDecimal
        {
            get
            {
                return _deadBandDecimal;
            }
            set
            {
                if (_deadBandDecimal != value)
                {
                    _deadBandDecimal = value;
                    OnPropertyChanged("DeadBandDecimal");
                }
            }
        }
    
        [DataMember]
        public string DeadBandUnity
        {
            get
            {
                return _deadBandUnity;
            }
            set
            {
                if (_deadBandUnity != value)
                {
                    _deadBandUnity = value;
                    OnPropertyChanged("DeadBandUnity");
                }
            }
        }
    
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
    
        [DataMember]
        public Nullable<bool> DFR
        {
            get
            {
                return _dFR;
            }
            set
            {
                if (_dFR != value)
                {
                    _dFR = value;
                    OnPropertyChanged("DFR");
                }
            }
        }
    
        [DataMember]
        public Nullable<int> ModbusAdressSimulation
        {
            get
            {
                return _modbusAdressSimulation;
            }
            set
            {
                if (_modbusAdressSimulation != value)
                {
                    _modbusAdressSimulation = value;
                    OnPropertyChanged("ModbusAdressSimulation");
                }
            }
        }
    
        [DataMember]
        public string CommandWriteSimulation
        {
            get
            {
                return _commandWriteSimulation;
            }
            set
            {
                if (_commandWriteSimulation != value)
                {
                    _commandWriteSimulation = value;
                    OnPropertyChanged("CommandWriteSimulation");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public DefinitionSetVersion DefinitionSetVersion
        {
            get
            {
                return _definitionSetVersion;
            }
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
    
        [DataMember]
        public MeasureUnit MeasureUnit
        {
            get
            {
                return _measureUnit;
            }
            set
            {
                if (!ReferenceEquals(_measureUnit, value))
                {
                    var previousValue = _measureUnit;
                    _measureUnit = value;
                    FixupMeasureUnit(previousValue);
                    OnNavigationPropertyChanged("MeasureUnit");
                }
            }
        }
    
        [DataMember]
        public MeasureGroup MeasureGroup
        {
            get
            {
                return _measureGroup;
            }
            set
            {
                if (!ReferenceEquals(_measureGroup, value))
                {
                    var previousValue = _measureGroup;
                    _measureGroup = value;
                    FixupMeasureGroup(previousValue);
                    OnNavigationPropertyChanged("MeasureGroup");
                }
            }
        }
    
        [DataMember]
        public MeasureConfigurationGroup MeasureConfigurationGroup
        {
            get
            {
                return _measureConfigurationGroup;
            }
            set
            {
                if (!ReferenceEquals(_measureConfigurationGroup, value))
                {
                    var previousValue = _measureConfigurationGroup;
                    _measureConfigurationGroup = value;
                    FixupMeasureConfigurationGroup(previousValue);
                    OnNavigationPropertyChanged("MeasureConfigurationGroup");
                }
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
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            Translations.Clear();
            MeasureUnit = null;
            MeasureGroup = null;
            FixupMeasureGroupKeys();
            MeasureConfigurationGroup = null;
            FixupMeasureConfigurationGroupKeys();
        }

        #endregion
        #region Association Fixup
    
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Measures.Contains(this))
            {
                previousValue.Measures.Remove(this);
            }
    
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.Measures.Contains(this))
                {
                    DefinitionSetVersion.Measures.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                    && ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion)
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
            if(ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id"))
            {
                if (DefinitionSetVersion == null || !object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
    
        private void FixupMeasureUnit(MeasureUnit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && ReferenceEquals(previousValue.Measure, this))
            {
                previousValue.Measure = null;
            }
    
            if (MeasureUnit != null)
            {
                MeasureUnit.Measure = this;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MeasureUnit")
                    && ChangeTracker.OriginalValues["MeasureUnit"] == MeasureUnit)
                {
                    ChangeTracker.OriginalValues.Remove("MeasureUnit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MeasureUnit", previousValue);
                }
                if (MeasureUnit != null && !MeasureUnit.ChangeTracker.ChangeTrackingEnabled)
                {
                    MeasureUnit.StartTracking();
                }
            }
        }
    
        private void FixupMeasureGroup(MeasureGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Measures.Contains(this))
            {
                previousValue.Measures.Remove(this);
            }
    
            if (MeasureGroup != null)
            {
                if (!MeasureGroup.Measures.Contains(this))
                {
                    MeasureGroup.Measures.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MeasureGroup")
                    && ChangeTracker.OriginalValues["MeasureGroup"] == MeasureGroup)
                {
                    ChangeTracker.OriginalValues.Remove("MeasureGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MeasureGroup", previousValue);
                }
                if (MeasureGroup != null && !MeasureGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    MeasureGroup.StartTracking();
                }
                FixupMeasureGroupKeys();
            }
        }
    
        private void FixupMeasureGroupKeys()
        {
            if(ChangeTracker.ExtendedProperties.ContainsKey("MeasureGroup.Id"))
            {
                if (MeasureGroup == null || !object.Equals(ChangeTracker.ExtendedProperties["MeasureGroup.Id"], MeasureGroup.Id))
                {
                    ChangeTracker.RecordOriginalValue("MeasureGroup.Id", ChangeTracker.ExtendedProperties["MeasureGroup.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("MeasureGroup.Id");
            }
        }
    
        private void FixupMeasureConfigurationGroup(MeasureConfigurationGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Measures.Contains(this))
            {
                previousValue.Measures.Remove(this);
            }
    
            if (MeasureConfigurationGroup != null)
            {
                if (!MeasureConfigurationGroup.Measures.Contains(this))
                {
                    MeasureConfigurationGroup.Measures.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MeasureConfigurationGroup")
                    && ChangeTracker.OriginalValues["MeasureConfigurationGroup"] == MeasureConfigurationGroup)
                {
                    ChangeTracker.OriginalValues.Remove("MeasureConfigurationGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MeasureConfigurationGroup", previousValue);
                }
                if (MeasureConfigurationGroup != null && !MeasureConfigurationGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    MeasureConfigurationGroup.StartTracking();
                }
                FixupMeasureConfigurationGroupKeys();
            }
        }
    
        private void FixupMeasureConfigurationGroupKeys()
        {
            if(ChangeTracker.ExtendedProperties.ContainsKey("MeasureConfigurationGroup.Id"))
            {
                if (MeasureConfigurationGroup == null || !object.Equals(ChangeTracker.ExtendedProperties["MeasureConfigurationGroup.Id"], MeasureConfigurationGroup.Id))
                {
                    ChangeTracker.RecordOriginalValue("MeasureConfigurationGroup.Id", ChangeTracker.ExtendedProperties["MeasureConfigurationGroup.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("MeasureConfigurationGroup.Id");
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
                    if (!item.Measures.Contains(this))
                    {
                        item.Measures.Add(this);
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
                    if (item.Measures.Contains(this))
                    {
                        item.Measures.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }

        #endregion
    }

}
