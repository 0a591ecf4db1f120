namespace Dalnonia.SICom.Domain.Equipment.Entities {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dalnonia.SICom.Domain.Core.Entities;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    
    
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(ConfigurationAtomItem))]
    [KnownTypeAttribute(typeof(SettingEnumItem))]
    [KnownTypeAttribute(typeof(SettingEnum))]
    [KnownTypeAttribute(typeof(ConfigurationAtomSubItemUnit))]
    [KnownTypeAttribute(typeof(DefinitionSetVersion))]
    [System.CodeDom.Compiler.GeneratedCode("TT", "v1")]
    public class ConfigurationAtomSubItem : IObjectWithChangeTracker, INotifyPropertyChanged {
        private int _id;
        private string _name;
        private string _description;
        private int _length;
        private Nullable<decimal> _min;
        private Nullable<decimal> _max;
        private Nullable<decimal> _decimals;
        private Nullable<decimal> _default;
        private int _screenType;
        private string _lang_01_ES_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private bool _isHidden;
        private Nullable<int> _position;
        private Nullable<int> _streamPosition;
        private Nullable<int> _permissionLevel;
        private string _defaultText;
        private Nullable<int> _defaultLong;
        private Nullable<System.Guid> _guid;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private string _subGroupName;
        private Nullable<System.Guid> _guidMaster;
        private Nullable<int> _type;
        private ConfigurationAtomItem _configurationAtomItem;
        private SettingEnumItem _settingEnumItem;
        private SettingEnum _settingEnum;
        private ConfigurationAtomSubItemUnit _configurationAtomSubItemUnit;
        private DefinitionSetVersion _definitionSetVersion;
        
        #region Primitive Properties
        
        [DataMemberAttribute()]
        public int Id {
            get {
                return _id;
            }
            set {
                if (_id != value) {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added) {
                        throw new InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to " +
                                "key properties can only be made when the object is not being tracked or is in" +
                                " the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Name {
            get {
                return _name;
            }
            set {
                if (_name != value) {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Description {
            get {
                return _description;
            }
            set {
                if (_description != value) {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        
        [DataMemberAttribute()]
        public int Length {
            get {
                return _length;
            }
            set {
                if (_length != value) {
                    _length = value;
                    OnPropertyChanged("Length");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<decimal> Min {
            get {
                return _min;
            }
            set {
                if (_min != value) {
                    _min = value;
                    OnPropertyChanged("Min");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<decimal> Max {
            get {
                return _max;
            }
            set {
                if (_max != value) {
                    _max = value;
                    OnPropertyChanged("Max");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<decimal> Decimals {
            get {
                return _decimals;
            }
            set {
                if (_decimals != value) {
                    _decimals = value;
                    OnPropertyChanged("Decimals");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<decimal> Default {
            get {
                return _default;
            }
            set {
                if (_default != value) {
                    _default = value;
                    OnPropertyChanged("Default");
                }
            }
        }
        
        [DataMemberAttribute()]
        public int ScreenType {
            get {
                return _screenType;
            }
            set {
                if (_screenType != value) {
                    _screenType = value;
                    OnPropertyChanged("ScreenType");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_01_ES_es {
            get {
                return _lang_01_ES_es;
            }
            set {
                if (_lang_01_ES_es != value) {
                    _lang_01_ES_es = value;
                    OnPropertyChanged("Lang_01_ES_es");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_02_EN_us {
            get {
                return _lang_02_EN_us;
            }
            set {
                if (_lang_02_EN_us != value) {
                    _lang_02_EN_us = value;
                    OnPropertyChanged("Lang_02_EN_us");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_03_TR_tr {
            get {
                return _lang_03_TR_tr;
            }
            set {
                if (_lang_03_TR_tr != value) {
                    _lang_03_TR_tr = value;
                    OnPropertyChanged("Lang_03_TR_tr");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_04_FR_fr {
            get {
                return _lang_04_FR_fr;
            }
            set {
                if (_lang_04_FR_fr != value) {
                    _lang_04_FR_fr = value;
                    OnPropertyChanged("Lang_04_FR_fr");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool IsHidden {
            get {
                return _isHidden;
            }
            set {
                if (_isHidden != value) {
                    _isHidden = value;
                    OnPropertyChanged("IsHidden");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<int> Position {
            get {
                return _position;
            }
            set {
                if (_position != value) {
                    _position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<int> StreamPosition {
            get {
                return _streamPosition;
            }
            set {
                if (_streamPosition != value) {
                    _streamPosition = value;
                    OnPropertyChanged("StreamPosition");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<int> PermissionLevel {
            get {
                return _permissionLevel;
            }
            set {
                if (_permissionLevel != value) {
                    _permissionLevel = value;
                    OnPropertyChanged("PermissionLevel");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string DefaultText {
            get {
                return _defaultText;
            }
            set {
                if (_defaultText != value) {
                    _defaultText = value;
                    OnPropertyChanged("DefaultText");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<int> DefaultLong {
            get {
                return _defaultLong;
            }
            set {
                if (_defaultLong != value) {
                    _defaultLong = value;
                    OnPropertyChanged("DefaultLong");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<System.Guid> Guid {
            get {
                return _guid;
            }
            set {
                if (_guid != value) {
                    _guid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_05_DE_de {
            get {
                return _lang_05_DE_de;
            }
            set {
                if (_lang_05_DE_de != value) {
                    _lang_05_DE_de = value;
                    OnPropertyChanged("Lang_05_DE_de");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_06_PT_pt {
            get {
                return _lang_06_PT_pt;
            }
            set {
                if (_lang_06_PT_pt != value) {
                    _lang_06_PT_pt = value;
                    OnPropertyChanged("Lang_06_PT_pt");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_07_Reserved {
            get {
                return _lang_07_Reserved;
            }
            set {
                if (_lang_07_Reserved != value) {
                    _lang_07_Reserved = value;
                    OnPropertyChanged("Lang_07_Reserved");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Lang_08_Reserved {
            get {
                return _lang_08_Reserved;
            }
            set {
                if (_lang_08_Reserved != value) {
                    _lang_08_Reserved = value;
                    OnPropertyChanged("Lang_08_Reserved");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string SubGroupName {
            get {
                return _subGroupName;
            }
            set {
                if (_subGroupName != value) {
                    _subGroupName = value;
                    OnPropertyChanged("SubGroupName");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<System.Guid> GuidMaster {
            get {
                return _guidMaster;
            }
            set {
                if (_guidMaster != value) {
                    _guidMaster = value;
                    OnPropertyChanged("GuidMaster");
                }
            }
        }
        
        [DataMemberAttribute()]
        public Nullable<int> Type {
            get {
                return _type;
            }
            set {
                if (_type != value) {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        #endregion

        #region Navigation Properties
        
        [DataMemberAttribute()]
        public ConfigurationAtomItem ConfigurationAtomItem {
            get {
                return _configurationAtomItem;
            }
            set {
                if ((_configurationAtomItem != value)) {
                    ConfigurationAtomItem previousValue = _configurationAtomItem;
                    _configurationAtomItem = value;
                    FixupConfigurationAtomItem(previousValue);
                    OnNavigationPropertyChanged("ConfigurationAtomItem");
                }
            }
        }
        
        [DataMemberAttribute()]
        public SettingEnumItem SettingEnumItem {
            get {
                return _settingEnumItem;
            }
            set {
                if ((_settingEnumItem != value)) {
                    SettingEnumItem previousValue = _settingEnumItem;
                    _settingEnumItem = value;
                    FixupSettingEnumItem(previousValue);
                    OnNavigationPropertyChanged("SettingEnumItem");
                }
            }
        }
        
        [DataMemberAttribute()]
        public SettingEnum SettingEnum {
            get {
                return _settingEnum;
            }
            set {
                if ((_settingEnum != value)) {
                    SettingEnum previousValue = _settingEnum;
                    _settingEnum = value;
                    FixupSettingEnum(previousValue);
                    OnNavigationPropertyChanged("SettingEnum");
                }
            }
        }
        
        [DataMemberAttribute()]
        public ConfigurationAtomSubItemUnit ConfigurationAtomSubItemUnit {
            get {
                return _configurationAtomSubItemUnit;
            }
            set {
                if ((_configurationAtomSubItemUnit != value)) {
                    ConfigurationAtomSubItemUnit previousValue = _configurationAtomSubItemUnit;
                    _configurationAtomSubItemUnit = value;
                    FixupConfigurationAtomSubItemUnit(previousValue);
                    OnNavigationPropertyChanged("ConfigurationAtomSubItemUnit");
                }
            }
        }
        
        [DataMemberAttribute()]
        public DefinitionSetVersion DefinitionSetVersion {
            get {
                return _definitionSetVersion;
            }
            set {
                if ((_definitionSetVersion != value)) {
                    DefinitionSetVersion previousValue = _definitionSetVersion;
                    _definitionSetVersion = value;
                    FixupDefinitionSetVersion(previousValue);
                    OnNavigationPropertyChanged("DefinitionSetVersion");
                }
            }
        }

        #endregion

        #region ChangeTracking
        
        protected virtual void OnPropertyChanged(String propertyName) {
            if ((ChangeTracker.State != ObjectState.Added) 
                        && (ChangeTracker.State != ObjectState.Deleted)) {
                ChangeTracker.State = ObjectState.Modified;
            }
            if ((_propertyChanged != null)) {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(String propertyName) {
            if ((_propertyChanged != null)) {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
            add {
                _propertyChanged += value;
            }
            remove {
                _propertyChanged -= value;
            }
        }
        
        private ObjectChangeTracker _changeTracker;
        
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                if ((_changeTracker == null)) {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set {
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                ClearNavigationProperties();
            }
        }

        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                this.MarkAsDeleted();
            }
        }
        protected bool IsDeserializing { get; private set; }
        
        [System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context) {
            IsDeserializing = true;
        }
        
        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context) {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties() {
            this.ConfigurationAtomItem = null;
            FixupConfigurationAtomItemKeys();
            this.SettingEnumItem = null;
            FixupSettingEnumItemKeys();
            this.SettingEnum = null;
            FixupSettingEnumKeys();
            this.ConfigurationAtomSubItemUnit = null;
            this.DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
        }

        #endregion

        #region Association Fixup
        
        private void FixupConfigurationAtomItem(ConfigurationAtomItem previousValue) {
            if (IsDeserializing) {
                return;
            }
            if (previousValue != null && previousValue.ConfigurationAtomSubItems.Contains(this)) {
                previousValue.ConfigurationAtomSubItems.Remove(this);
            }
            if ((ConfigurationAtomItem != null)) {
                if (!ConfigurationAtomItem.ConfigurationAtomSubItems.Contains(this)) {
                    ConfigurationAtomItem.ConfigurationAtomSubItems.Add(this);
                }
            }
            if ((ChangeTracker.ChangeTrackingEnabled)) {
                if (ChangeTracker.OriginalValues.ContainsKey("ConfigurationAtomItem")
                            && (ChangeTracker.OriginalValues["ConfigurationAtomItem"] == ConfigurationAtomItem)) {
                    ChangeTracker.OriginalValues.Remove("ConfigurationAtomItem");
                }
                else {
                    ChangeTracker.RecordOriginalValue("ConfigurationAtomItem", previousValue);
                }
                if (ConfigurationAtomItem != null && !ConfigurationAtomItem.ChangeTracker.ChangeTrackingEnabled) {
                    ConfigurationAtomItem.StartTracking();
                }
                FixupConfigurationAtomItemKeys();
            }
        }
        
        private void FixupConfigurationAtomItemKeys() {
            const string idKeyName = "ConfigurationAtomItem.Id";
            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName)) {
                if (ConfigurationAtomItem == null
                            || !object.Equals(ChangeTracker.ExtendedProperties[idKeyName], ConfigurationAtomItem.Id)) {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }
        
        private void FixupSettingEnumItem(SettingEnumItem previousValue) {
            if (IsDeserializing) {
                return;
            }
            if (previousValue != null && previousValue.ConfigurationAtomSubItems.Contains(this)) {
                previousValue.ConfigurationAtomSubItems.Remove(this);
            }
            if ((SettingEnumItem != null)) {
                if (!SettingEnumItem.ConfigurationAtomSubItems.Contains(this)) {
                    SettingEnumItem.ConfigurationAtomSubItems.Add(this);
                }
            }
            if ((ChangeTracker.ChangeTrackingEnabled)) {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingEnumItem")
                            && (ChangeTracker.OriginalValues["SettingEnumItem"] == SettingEnumItem)) {
                    ChangeTracker.OriginalValues.Remove("SettingEnumItem");
                }
                else {
                    ChangeTracker.RecordOriginalValue("SettingEnumItem", previousValue);
                }
                if (SettingEnumItem != null && !SettingEnumItem.ChangeTracker.ChangeTrackingEnabled) {
                    SettingEnumItem.StartTracking();
                }
                FixupSettingEnumItemKeys();
            }
        }
        
        private void FixupSettingEnumItemKeys() {
            const string idKeyName = "SettingEnumItem.Id";
            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName)) {
                if (SettingEnumItem == null
                            || !object.Equals(ChangeTracker.ExtendedProperties[idKeyName], SettingEnumItem.Id)) {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }
        
        private void FixupSettingEnum(SettingEnum previousValue) {
            if (IsDeserializing) {
                return;
            }
            if (previousValue != null && previousValue.ConfigurationAtomSubItems.Contains(this)) {
                previousValue.ConfigurationAtomSubItems.Remove(this);
            }
            if ((SettingEnum != null)) {
                if (!SettingEnum.ConfigurationAtomSubItems.Contains(this)) {
                    SettingEnum.ConfigurationAtomSubItems.Add(this);
                }
            }
            if ((ChangeTracker.ChangeTrackingEnabled)) {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingEnum")
                            && (ChangeTracker.OriginalValues["SettingEnum"] == SettingEnum)) {
                    ChangeTracker.OriginalValues.Remove("SettingEnum");
                }
                else {
                    ChangeTracker.RecordOriginalValue("SettingEnum", previousValue);
                }
                if (SettingEnum != null && !SettingEnum.ChangeTracker.ChangeTrackingEnabled) {
                    SettingEnum.StartTracking();
                }
                FixupSettingEnumKeys();
            }
        }
        
        private void FixupSettingEnumKeys() {
            const string idKeyName = "SettingEnum.Id";
            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName)) {
                if (SettingEnum == null
                            || !object.Equals(ChangeTracker.ExtendedProperties[idKeyName], SettingEnum.Id)) {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }
        
        private void FixupConfigurationAtomSubItemUnit(ConfigurationAtomSubItemUnit previousValue) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)
                        && (previousValue.ConfigurationAtomSubItems == this)) {
                previousValue.ConfigurationAtomSubItems = null;
            }
            if ((ConfigurationAtomSubItemUnit != null)) {
                ConfigurationAtomSubItemUnit.ConfigurationAtomSubItems = this;
            }
            if ((ChangeTracker.ChangeTrackingEnabled)) {
                if (ChangeTracker.OriginalValues.ContainsKey("ConfigurationAtomSubItemUnit")
                            && (ChangeTracker.OriginalValues["ConfigurationAtomSubItemUnit"] == ConfigurationAtomSubItemUnit)) {
                    ChangeTracker.OriginalValues.Remove("ConfigurationAtomSubItemUnit");
                }
                else {
                    ChangeTracker.RecordOriginalValue("ConfigurationAtomSubItemUnit", previousValue);
                }
                if (ConfigurationAtomSubItemUnit != null && !ConfigurationAtomSubItemUnit.ChangeTracker.ChangeTrackingEnabled) {
                    ConfigurationAtomSubItemUnit.StartTracking();
                }
            }
        }
        
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue) {
            if (IsDeserializing) {
                return;
            }
            if (previousValue != null && previousValue.ConfigurationAtomSubItems.Contains(this)) {
                previousValue.ConfigurationAtomSubItems.Remove(this);
            }
            if ((DefinitionSetVersion != null)) {
                if (!DefinitionSetVersion.ConfigurationAtomSubItems.Contains(this)) {
                    DefinitionSetVersion.ConfigurationAtomSubItems.Add(this);
                }
            }
            if ((ChangeTracker.ChangeTrackingEnabled)) {
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                            && (ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion)) {
                    ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                if (DefinitionSetVersion != null && !DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled) {
                    DefinitionSetVersion.StartTracking();
                }
                FixupDefinitionSetVersionKeys();
            }
        }
        
        private void FixupDefinitionSetVersionKeys() {
            const string idKeyName = "DefinitionSetVersion.Id";
            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName)) {
                if (DefinitionSetVersion == null
                            || !object.Equals(ChangeTracker.ExtendedProperties[idKeyName], DefinitionSetVersion.Id)) {
                    ChangeTracker.RecordOriginalValue(idKeyName, ChangeTracker.ExtendedProperties[idKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(idKeyName);
            }
        }

        #endregion

        #region Methods

        public string ConfigurationAtomSubItemTranslated(string culture) {
            string subItemLangNameTranslated;
            switch (culture) {
                case "es-ES" :
                    subItemLangNameTranslated = Lang_01_ES_es;
                    break;
                case "en-US" :
                    subItemLangNameTranslated = Lang_02_EN_us;
                    break;
                case "tr-TR" :
                    subItemLangNameTranslated = Lang_03_TR_tr;
                    break;
                default:
                    subItemLangNameTranslated = String.Empty;
                    break;
            }
            if (String.IsNullOrEmpty(subItemLangNameTranslated)) {
                return this.Name;
            }
            return subItemLangNameTranslated;
        }

        #endregion
    }
}
