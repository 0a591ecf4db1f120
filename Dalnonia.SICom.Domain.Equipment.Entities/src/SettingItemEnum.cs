namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using Dalnonia.SICom.Domain.Core.Entities;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [DataContract(IsReference=true)]
    [GeneratedCode("TT", "v1")]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(SettingItem))]
    [KnownType(typeof(SettingEnum))]
    [KnownType(typeof(SettingEnumItem))]
    [KnownType(typeof(SettingItemEnumRule))]
    [KnownType(typeof(DefinitionSetVersion))]
    public class SettingItemEnum : IObjectWithChangeTracker, INotifyPropertyChanged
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
                        throw new System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [DataMember]
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }
        private string _unit;
    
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
        private string _lang_01_Es_es;
    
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
        public int IdSettingEnum
        {
            get
            {
                return _idSettingEnum;
            }
            set
            {
                if (_idSettingEnum != value)
                {
                    _idSettingEnum = value;
                    OnPropertyChanged("IdSettingEnum");
                }
            }
        }
        private int _idSettingEnum;
    
        [DataMember]
        public Nullable<int> IdSettingEnumItem
        {
            get
            {
                return _idSettingEnumItem;
            }
            set
            {
                if (_idSettingEnumItem != value)
                {
                    _idSettingEnumItem = value;
                    OnPropertyChanged("IdSettingEnumItem");
                }
            }
        }
        private Nullable<int> _idSettingEnumItem;

        #endregion

        #region Navigation Properties
    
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
        public SettingItem SettingItem
        {
            get
            {
                return _settingItem;
            }
            set
            {
                if (!ReferenceEquals(_settingItem, value))
                {
                    var previousValue = _settingItem;
                    _settingItem = value;
                    FixupSettingItem(previousValue);
                    OnNavigationPropertyChanged("SettingItem");
                }
            }
        }
        private SettingItem _settingItem;
    
        [DataMember]
        public SettingEnum SettingEnum
        {
            get
            {
                return _settingEnum;
            }
            set
            {
                if (!ReferenceEquals(_settingEnum, value))
                {
                    var previousValue = _settingEnum;
                    _settingEnum = value;
                    FixupSettingEnum(previousValue);
                    OnNavigationPropertyChanged("SettingEnum");
                }
            }
        }
        private SettingEnum _settingEnum;
    
        [DataMember]
        public SettingEnumItem SettingEnumItem
        {
            get
            {
                return _settingEnumItem;
            }
            set
            {
                if (!ReferenceEquals(_settingEnumItem, value))
                {
                    var previousValue = _settingEnumItem;
                    _settingEnumItem = value;
                    FixupSettingEnumItem(previousValue);
                    OnNavigationPropertyChanged("SettingEnumItem");
                }
            }
        }
        private SettingEnumItem _settingEnumItem;
    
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
        private DefinitionSetVersion _definitionSetVersion;

        #endregion
    
        public List<SettingItemEnumRule1> Rules { get; set; }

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
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        #endregion
    
        #region IObjectWithChangeTracker
    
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
        private ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Association Fixup
    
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
            Translations.Clear();
            SettingItem = null;
            FixupSettingItemKeys();
            SettingEnum = null;
            FixupSettingEnumKeys();
            SettingEnumItem = null;
            FixupSettingEnumItemKeys();
            SettingItemEnumRules.Clear();
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
        }
    
        // Navigation property setters
    
        private void FixupSettingItem(SettingItem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.SettingItemEnum == this)
            {
                previousValue.SettingItemEnum = null;
            }
    
            if (SettingItem != null)
            {
                SettingItem.SettingItemEnum = this;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItem")
                    && (ChangeTracker.OriginalValues["SettingItem"] == SettingItem))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingItem", previousValue);
                }
                if (SettingItem != null && !SettingItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItem.StartTracking();
                }
                FixupSettingItemKeys();
            }
        }
    
        private void FixupSettingItemKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingItem.Id"))
            {
                if (SettingItem == null
                    || !SettingItem.Id.Equals(ChangeTracker.ExtendedProperties["SettingItem.Id"]))
                {
                    ChangeTracker.RecordOriginalValue("SettingItem.Id", ChangeTracker.ExtendedProperties["SettingItem.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingItem.Id");
            }
        }
    
        private void FixupSettingEnum(SettingEnum previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.SettingItemEnums.Contains(this))
            {
                previousValue.SettingItemEnums.Remove(this);
            }
    
            if (SettingEnum != null)
            {
                if (!SettingEnum.SettingItemEnums.Contains(this))
                {
                    SettingEnum.SettingItemEnums.Add(this);
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingEnum")
                    && (ChangeTracker.OriginalValues["SettingEnum"] == SettingEnum))
                {
                    ChangeTracker.OriginalValues.Remove("SettingEnum");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingEnum", previousValue);
                }
                if (SettingEnum != null && !SettingEnum.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingEnum.StartTracking();
                }
                FixupSettingEnumKeys();
            }
        }
    
        private void FixupSettingEnumKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingEnum.Id"))
            {
                if (SettingEnum == null
                    || !SettingEnum.Id.Equals(ChangeTracker.ExtendedProperties["SettingEnum.Id"]))
                {
                    ChangeTracker.RecordOriginalValue("SettingEnum.Id", ChangeTracker.ExtendedProperties["SettingEnum.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingEnum.Id");
            }
        }
    
        private void FixupSettingEnumItem(SettingEnumItem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.SettingItemEnums.Contains(this))
            {
                previousValue.SettingItemEnums.Remove(this);
            }
    
            if (SettingEnumItem != null)
            {
                if (!SettingEnumItem.SettingItemEnums.Contains(this))
                {
                    SettingEnumItem.SettingItemEnums.Add(this);
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingEnumItem")
                    && (ChangeTracker.OriginalValues["SettingEnumItem"] == SettingEnumItem))
                {
                    ChangeTracker.OriginalValues.Remove("SettingEnumItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingEnumItem", previousValue);
                }
                if (SettingEnumItem != null && !SettingEnumItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingEnumItem.StartTracking();
                }
                FixupSettingEnumItemKeys();
            }
        }
    
        private void FixupSettingEnumItemKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingEnumItem.Id"))
            {
                if (SettingEnumItem == null
                    || !SettingEnumItem.Id.Equals(ChangeTracker.ExtendedProperties["SettingEnumItem.Id"]))
                {
                    ChangeTracker.RecordOriginalValue("SettingEnumItem.Id", ChangeTracker.ExtendedProperties["SettingEnumItem.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingEnumItem.Id");
            }
        }
    
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.SettingItemEnums.Contains(this))
            {
                previousValue.SettingItemEnums.Remove(this);
            }
    
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.SettingItemEnums.Contains(this))
                {
                    DefinitionSetVersion.SettingItemEnums.Add(this);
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
                if (DefinitionSetVersion == null
                    || !DefinitionSetVersion.Id.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
    
        // Collection navigation property fixups
    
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
                    if (!item.SettingItemEnums.Contains(this))
                    {
                        item.SettingItemEnums.Add(this);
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
                foreach (Translation oldItem in e.OldItems)
                {
                    if (oldItem.SettingItemEnums.Contains(this))
                    {
                        oldItem.SettingItemEnums.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", oldItem);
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
                    item.SettingItemEnum = this;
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
                foreach (SettingItemEnumRule oldItem in e.OldItems)
                {
                    if (ReferenceEquals(oldItem.SettingItemEnum, this))
                    {
                        oldItem.SettingItemEnum = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnumRules", oldItem);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
