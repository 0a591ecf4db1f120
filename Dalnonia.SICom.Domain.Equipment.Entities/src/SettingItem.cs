using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Entities.Setting))]
    [KnownType(typeof(Entities.Translation))]
    [KnownType(typeof(Entities.SettingItemRangeInt))]
    [KnownType(typeof(Entities.SettingItemRangeDecimal))]
    [KnownType(typeof(Entities.SettingItemEnum))]
    [KnownType(typeof(Entities.SettingItemText))]
	[KnownType(typeof(Entities.SettingItemEnumRule))]
    [KnownType(typeof(Entities.SettingItemRangeIp))]
    [KnownType(typeof(Entities.DefinitionSetVersion))]
    [System.CodeDom.Compiler.GeneratedCode("TT", "v1")]
    public class SettingItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

	    private Int32 _id;
	    [DataMember]
        public Int32 Id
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
	
	    private String _name;
	    [DataMember]
        public String Name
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
	
	    private String _description;
	    [DataMember]
        public String Description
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
	
	    private Int32 _position;
	    [DataMember]
        public Int32 Position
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
	
	    private String _commandNameRead;
	    [DataMember]
        public String CommandNameRead
        {
            get { return _commandNameRead; }
            set
            {
                if (_commandNameRead != value)
                {
                   _commandNameRead = value;  
                    OnPropertyChanged("CommandNameRead");
                }
            }
        }
	
	    private String _commandNameConfirmation;
	    [DataMember]
        public String CommandNameConfirmation
        {
            get { return _commandNameConfirmation; }
            set
            {
                if (_commandNameConfirmation != value)
                {
                   _commandNameConfirmation = value;  
                    OnPropertyChanged("CommandNameConfirmation");
                }
            }
        }
	
	    private Int16? _modbusAdress;
	    [DataMember]
        public Int16? ModbusAdress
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
	
	    private Int16? _modbusAdressConfirmation;
	    [DataMember]
        public Int16? ModbusAdressConfirmation
        {
            get { return _modbusAdressConfirmation; }
            set
            {
                if (_modbusAdressConfirmation != value)
                {
            	   _modbusAdressConfirmation = value;  
                    OnPropertyChanged("ModbusAdressConfirmation");
                }
            }
        }
	
	    private String _commandNameWrite;
	    [DataMember]
        public String CommandNameWrite
        {
            get { return _commandNameWrite; }
            set
            {
                if (_commandNameWrite != value)
                {
                   _commandNameWrite = value;  
                    OnPropertyChanged("CommandNameWrite");
                }
            }
        }
	
	    private System.Guid? _guid;
	    [DataMember]
        public System.Guid? Guid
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
	
	    private Int32? _curveToken;
	    [DataMember]
        public Int32? CurveToken
        {
            get { return _curveToken; }
            set
            {
                if (_curveToken != value)
                {
            	   _curveToken = value;  
                    OnPropertyChanged("CurveToken");
                }
            }
        }
	
	    private Boolean _curveUsed;
	    [DataMember]
        public Boolean CurveUsed
        {
            get { return _curveUsed; }
            set
            {
                if (_curveUsed != value)
                {
                   _curveUsed = value;  
                    OnPropertyChanged("CurveUsed");
                }
            }
        }
	
	    private String _lang_01_Es_es;
	    [DataMember]
        public String Lang_01_Es_es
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
	
	    private String _lang_02_EN_us;
	    [DataMember]
        public String Lang_02_EN_us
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
	
	    private String _lang_03_TR_tr;
	    [DataMember]
        public String Lang_03_TR_tr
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
	
	    private String _lang_04_FR_fr;
	    [DataMember]
        public String Lang_04_FR_fr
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
	
	    private String _lang_05_DE_de;
	    [DataMember]
        public String Lang_05_DE_de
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
	
	    private String _lang_06_PT_pt;
	    [DataMember]
        public String Lang_06_PT_pt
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
	
	    private String _lang_07_Reserved;
	    [DataMember]
        public String Lang_07_Reserved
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
	
	    private String _lang_08_Reserved;
	    [DataMember]
        public String Lang_08_Reserved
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
	
	    private System.Guid? _guidMaster;
	    [DataMember]
        public System.Guid? GuidMaster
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
	
	    private String _profileId;
	    [DataMember]
        public String ProfileId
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
	
	    private Boolean? _isReadAlone;
	    [DataMember]
        public Boolean? IsReadAlone
        {
            get { return _isReadAlone; }
            set
            {
                if (_isReadAlone != value)
                {
            	   _isReadAlone = value;  
                    OnPropertyChanged("IsReadAlone");
                }
            }
        }
	
	    private Boolean? _isLocked;
	    [DataMember]
        public Boolean? IsLocked
        {
            get { return _isLocked; }
            set
            {
                if (_isLocked != value)
                {
            	   _isLocked = value;  
                    OnPropertyChanged("IsLocked");
                }
            }
        }
	
	    private Int32? _infoType;
	    [DataMember]
        public Int32? InfoType
        {
            get { return _infoType; }
            set
            {
                if (_infoType != value)
                {
            	   _infoType = value;  
                    OnPropertyChanged("InfoType");
                }
            }
        }

		
        #endregion
        #region Navigation Properties

	    private Setting _setting;
	    [DataMember]
        public Setting Setting
        {
            get { return _setting; }
            set
            {
                if (!ReferenceEquals(_setting, value))
                {
                    var previousValue = _setting;
                    _setting = value;
                    FixupSetting(previousValue);
                    OnNavigationPropertyChanged("Setting");
                }
            }
        }

	    private TrackableCollection<Translation> _translations;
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

	    private SettingItemRangeInt _settingItemRangeInt;
	    [DataMember]
        public SettingItemRangeInt SettingItemRangeInt
        {
            get { return _settingItemRangeInt; }
            set
            {
                if (!ReferenceEquals(_settingItemRangeInt, value))
                {
                    var previousValue = _settingItemRangeInt;
                    _settingItemRangeInt = value;
                    FixupSettingItemRangeInt(previousValue);
                    OnNavigationPropertyChanged("SettingItemRangeInt");
                }
            }
        }

	    private SettingItemRangeDecimal _settingItemRangeDecimal;
	    [DataMember]
        public SettingItemRangeDecimal SettingItemRangeDecimal
        {
            get { return _settingItemRangeDecimal; }
            set
            {
                if (!ReferenceEquals(_settingItemRangeDecimal, value))
                {
                    var previousValue = _settingItemRangeDecimal;
                    _settingItemRangeDecimal = value;
                    FixupSettingItemRangeDecimal(previousValue);
                    OnNavigationPropertyChanged("SettingItemRangeDecimal");
                }
            }
        }

	    private SettingItemEnum _settingItemEnum;
	    [DataMember]
        public SettingItemEnum SettingItemEnum
        {
            get { return _settingItemEnum; }
            set
            {
                if (!ReferenceEquals(_settingItemEnum, value))
                {
                    var previousValue = _settingItemEnum;
                    _settingItemEnum = value;
                    FixupSettingItemEnum(previousValue);
                    OnNavigationPropertyChanged("SettingItemEnum");
                }
            }
        }

	    private SettingItemText _settingItemText;
	    [DataMember]
        public SettingItemText SettingItemText
        {
            get { return _settingItemText; }
            set
            {
                if (!ReferenceEquals(_settingItemText, value))
                {
                    var previousValue = _settingItemText;
                    _settingItemText = value;
                    FixupSettingItemText(previousValue);
                    OnNavigationPropertyChanged("SettingItemText");
                }
            }
        }

	    private TrackableCollection<SettingItemEnumRule> _settingItemEnumRules;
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

	    private SettingItemRangeIp _settingItemRangeIp;
	    [DataMember]
        public SettingItemRangeIp SettingItemRangeIp
        {
            get { return _settingItemRangeIp; }
            set
            {
                if (!ReferenceEquals(_settingItemRangeIp, value))
                {
                    var previousValue = _settingItemRangeIp;
                    _settingItemRangeIp = value;
                    FixupSettingItemRangeIp(previousValue);
                    OnNavigationPropertyChanged("SettingItemRangeIp");
                }
            }
        }

	    private DefinitionSetVersion _definitionSetVersion;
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
        #endregion
        #region ChangeTracking
       
        #region INotifyPropertyChanged Members

        private event PropertyChangedEventHandler _propertyChanged;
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

        #endregion
        #region Change Tracking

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

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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

        protected virtual void ClearNavigationProperties()
        {
            Setting = null;
			FixupSettingKeys(); 
            Translations.Clear();
            SettingItemRangeInt = null;
            SettingItemRangeDecimal = null;
            SettingItemEnum = null;
            SettingItemText = null;
            SettingItemEnumRules.Clear();
            SettingItemRangeIp = null;
            DefinitionSetVersion = null;
			FixupDefinitionSetVersionKeys(); 
        }

        #endregion
        #region Association Fixup

        private void FixupSetting(Setting previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.SettingItems.Contains(this))
            {
                previousValue.SettingItems.Remove(this);
            }

            if (Setting != null)
            {
                if (!Setting.SettingItems.Contains(this))
                {
                    Setting.SettingItems.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Setting")
                    && (ChangeTracker.OriginalValues["Setting"] == Setting))
                {
                    ChangeTracker.OriginalValues.Remove("Setting");
                }
                else
                {
					ChangeTracker.RecordOriginalValue("Setting", previousValue);
                }
                if (Setting != null && !Setting.ChangeTracker.ChangeTrackingEnabled)
                {
                    Setting.StartTracking();
                }
			    FixupSettingKeys(); 
            }
        }
			
		private void FixupSettingKeys()
		{
            if (ChangeTracker.ExtendedProperties.ContainsKey("Setting.Id"))
            {
                if (Setting == null || !Object.Equals(ChangeTracker.ExtendedProperties["Setting.Id"], Setting.Id))
                {
                    ChangeTracker.RecordOriginalValue("Setting.Id", ChangeTracker.ExtendedProperties["Setting.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("Setting.Id");
            }
		}

        private void FixupSettingItemRangeInt(SettingItemRangeInt previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && ReferenceEquals(previousValue.SettingItem, this))
            {
                previousValue.SettingItem = null;
            }

            if (SettingItemRangeInt != null)
            {
                SettingItemRangeInt.SettingItem = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItemRangeInt")
                    && (ChangeTracker.OriginalValues["SettingItemRangeInt"] == SettingItemRangeInt))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItemRangeInt");
                }
                else
                {
					ChangeTracker.RecordOriginalValue("SettingItemRangeInt", previousValue);
                }
                if (SettingItemRangeInt != null && !SettingItemRangeInt.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItemRangeInt.StartTracking();
                }
            }
        }

        private void FixupSettingItemRangeDecimal(SettingItemRangeDecimal previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && ReferenceEquals(previousValue.SettingItem, this))
            {
                previousValue.SettingItem = null;
            }

            if (SettingItemRangeDecimal != null)
            {
                SettingItemRangeDecimal.SettingItem = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItemRangeDecimal")
                    && (ChangeTracker.OriginalValues["SettingItemRangeDecimal"] == SettingItemRangeDecimal))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItemRangeDecimal");
                }
                else
                {
					ChangeTracker.RecordOriginalValue("SettingItemRangeDecimal", previousValue);
                }
                if (SettingItemRangeDecimal != null && !SettingItemRangeDecimal.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItemRangeDecimal.StartTracking();
                }
            }
        }

        private void FixupSettingItemEnum(SettingItemEnum previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && ReferenceEquals(previousValue.SettingItem, this))
            {
                previousValue.SettingItem = null;
            }

            if (SettingItemEnum != null)
            {
                SettingItemEnum.SettingItem = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItemEnum")
                    && (ChangeTracker.OriginalValues["SettingItemEnum"] == SettingItemEnum))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItemEnum");
                }
                else
                {
					ChangeTracker.RecordOriginalValue("SettingItemEnum", previousValue);
                }
                if (SettingItemEnum != null && !SettingItemEnum.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItemEnum.StartTracking();
                }
            }
        }

        private void FixupSettingItemText(SettingItemText previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && ReferenceEquals(previousValue.SettingItem, this))
            {
                previousValue.SettingItem = null;
            }

            if (SettingItemText != null)
            {
                SettingItemText.SettingItem = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItemText")
                    && (ChangeTracker.OriginalValues["SettingItemText"] == SettingItemText))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItemText");
                }
                else
                {
					ChangeTracker.RecordOriginalValue("SettingItemText", previousValue);
                }
                if (SettingItemText != null && !SettingItemText.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItemText.StartTracking();
                }
            }
        }

        private void FixupSettingItemRangeIp(SettingItemRangeIp previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && ReferenceEquals(previousValue.SettingItem, this))
            {
                previousValue.SettingItem = null;
            }

            if (SettingItemRangeIp != null)
            {
                SettingItemRangeIp.SettingItem = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItemRangeIp")
                    && (ChangeTracker.OriginalValues["SettingItemRangeIp"] == SettingItemRangeIp))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItemRangeIp");
                }
                else
                {
					ChangeTracker.RecordOriginalValue("SettingItemRangeIp", previousValue);
                }
                if (SettingItemRangeIp != null && !SettingItemRangeIp.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItemRangeIp.StartTracking();
                }
            }
        }

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.SettingItems.Contains(this))
            {
                previousValue.SettingItems.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.SettingItems.Contains(this))
                {
                    DefinitionSetVersion.SettingItems.Add(this);
                }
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
            if (ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id"))
            {
                if (DefinitionSetVersion == null || !Object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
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
                    if (!item.SettingItems.Contains(this))
                    {
                        item.SettingItems.Add(this);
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
                    if (item.SettingItems.Contains(this))
                    {
                        item.SettingItems.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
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
                    item.SettingItem = this;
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
                    if (ReferenceEquals(item.SettingItem, this))
                    {
                        item.SettingItem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnumRules", item);
                    }
                }
            }
        }

        #endregion
        #endregion

        #region Traducciones
        public string NameTranslated
        {
            get
            {
                if (Translations.Count == 0)
                    return SettingItemNameTranslated(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                else
                {
                    var translation = Translations.Where(x => x.Language.Culture == System.Threading.Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
                    string translated = translation != null ? translation.Translated : null;
                    if (string.IsNullOrEmpty(translated))
                        return Name;
                    else
                        return translated;
                }
            }
        }

        public string SettingItemNameTranslated(string culture)
        {
            string translated;
                switch (culture)
                {
                    case "es-ES":
                        translated = Lang_01_Es_es;
                        break;
                    case "en-US":
                        translated = Lang_02_EN_us;
                        break;
                    case "tr-TR":
                        translated = Lang_03_TR_tr;
                        break;
                    default:
                        translated = string.Empty;
                        break;
                }

                if (string.IsNullOrEmpty(translated))
                    return Name;
                else
                    return translated;
        }

        #endregion

        #region GENERATED PARTIALS

        public List<SettingItemEnumRule1> Rules { get; set; }
		#endregion
    }
}
