namespace Dalnonia.SICom.Domain.Equipment.Entities {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dalnonia.SICom.Domain.Core.Entities;
    
    
    [DataContract(IsReference=true)]
    [KnownType(typeof(Dalnonia.SICom.Domain.Equipment.Entities.DefinitionSetVersion))]
    [KnownType(typeof(Dalnonia.SICom.Domain.Equipment.Entities.Translation))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class Input : IObjectWithChangeTracker, INotifyPropertyChanged {
        private int _id;
        private string _name;
        private string _description;
        private int _position;
        private Nullable<System.Guid> _guid;
        private string _lang_01_Es_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private string _commandIndexName;
        private string _commandReadConfigName;
        private string _commandWriteConfigName;
        private string _commandConfirmConfigName;
        private Nullable<int> _modbusAddressConfig;
        private string _defaultName;
        private DefinitionSetVersion _definitionSetVersion;
        private TrackableCollection<Translation> _translations;
        private ObjectChangeTracker _changeTracker;
        public string NameTranslated {
            get {
                if ((this.Translations.Count == 0)) {
                    return this.Name;
                }
                Translation translation = this.Translations.FirstOrDefault(x => x.Language.Culture == System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                string translated = (translation != null) ? translation.Translated : null;
                if (string.IsNullOrEmpty(translated)) {
                    return this.Name;
                }
                return translated;
            }
        }
        [DataMember()]
        public int Id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    if (((this.ChangeTracker.ChangeTrackingEnabled && (this.ChangeTracker.State != ObjectState.Added)) && (value != this._id))) {
                        throw new System.InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    this._id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        [DataMember()]
        public string Name {
            get {
                return this._name;
            }
            set {
                if ((this._name != value)) {
                    this._name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }
        [DataMember()]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this._description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }
        [DataMember()]
        public int Position {
            get {
                return this._position;
            }
            set {
                if ((this._position != value)) {
                    this._position = value;
                    this.OnPropertyChanged("Position");
                }
            }
        }
        [DataMember()]
        public System.Nullable<System.Guid> Guid {
            get {
                return this._guid;
            }
            set {
                if ((this._guid != value)) {
                    this._guid = value;
                    this.OnPropertyChanged("Guid");
                }
            }
        }
        [DataMember()]
        public string Lang_01_Es_es {
            get {
                return this._lang_01_Es_es;
            }
            set {
                if ((this._lang_01_Es_es != value)) {
                    this._lang_01_Es_es = value;
                    this.OnPropertyChanged("Lang_01_Es_es");
                }
            }
        }
        [DataMember()]
        public string Lang_02_EN_us {
            get {
                return this._lang_02_EN_us;
            }
            set {
                if ((this._lang_02_EN_us != value)) {
                    this._lang_02_EN_us = value;
                    this.OnPropertyChanged("Lang_02_EN_us");
                }
            }
        }
        [DataMember()]
        public string Lang_03_TR_tr {
            get {
                return this._lang_03_TR_tr;
            }
            set {
                if ((this._lang_03_TR_tr != value)) {
                    this._lang_03_TR_tr = value;
                    this.OnPropertyChanged("Lang_03_TR_tr");
                }
            }
        }
        [DataMember()]
        public string Lang_04_FR_fr {
            get {
                return this._lang_04_FR_fr;
            }
            set {
                if ((this._lang_04_FR_fr != value)) {
                    this._lang_04_FR_fr = value;
                    this.OnPropertyChanged("Lang_04_FR_fr");
                }
            }
        }
        [DataMember()]
        public string Lang_05_DE_de {
            get {
                return this._lang_05_DE_de;
            }
            set {
                if ((this._lang_05_DE_de != value)) {
                    this._lang_05_DE_de = value;
                    this.OnPropertyChanged("Lang_05_DE_de");
                }
            }
        }
        [DataMember()]
        public string Lang_06_PT_pt {
            get {
                return this._lang_06_PT_pt;
            }
            set {
                if ((this._lang_06_PT_pt != value)) {
                    this._lang_06_PT_pt = value;
                    this.OnPropertyChanged("Lang_06_PT_pt");
                }
            }
        }
        [DataMember()]
        public string Lang_07_Reserved {
            get {
                return this._lang_07_Reserved;
            }
            set {
                if ((this._lang_07_Reserved != value)) {
                    this._lang_07_Reserved = value;
                    this.OnPropertyChanged("Lang_07_Reserved");
                }
            }
        }
        [DataMember()]
        public string Lang_08_Reserved {
            get {
                return this._lang_08_Reserved;
            }
            set {
                if ((this._lang_08_Reserved != value)) {
                    this._lang_08_Reserved = value;
                    this.OnPropertyChanged("Lang_08_Reserved");
                }
            }
        }
        [DataMember()]
        public string CommandIndexName {
            get {
                return this._commandIndexName;
            }
            set {
                if ((this._commandIndexName != value)) {
                    this._commandIndexName = value;
                    this.OnPropertyChanged("CommandIndexName");
                }
            }
        }
        [DataMember()]
        public string CommandReadConfigName {
            get {
                return this._commandReadConfigName;
            }
            set {
                if ((this._commandReadConfigName != value)) {
                    this._commandReadConfigName = value;
                    this.OnPropertyChanged("CommandReadConfigName");
                }
            }
        }
        [DataMember()]
        public string CommandWriteConfigName {
            get {
                return this._commandWriteConfigName;
            }
            set {
                if ((this._commandWriteConfigName != value)) {
                    this._commandWriteConfigName = value;
                    this.OnPropertyChanged("CommandWriteConfigName");
                }
            }
        }
        [DataMember()]
        public string CommandConfirmConfigName {
            get {
                return this._commandConfirmConfigName;
            }
            set {
                if ((this._commandConfirmConfigName != value)) {
                    this._commandConfirmConfigName = value;
                    this.OnPropertyChanged("CommandConfirmConfigName");
                }
            }
        }
        [DataMember()]
        public Nullable<int> ModbusAddressConfig {
            get {
                return this._modbusAddressConfig;
            }
            set {
                if ((this._modbusAddressConfig != value)) {
                    this._modbusAddressConfig = value;
                    this.OnPropertyChanged("ModbusAddressConfig");
                }
            }
        }
        [DataMember()]
        public string DefaultName {
            get {
                return this._defaultName;
            }
            set {
                if ((this._defaultName != value)) {
                    this._defaultName = value;
                    this.OnPropertyChanged("DefaultName");
                }
            }
        }
        [DataMember()]
        public DefinitionSetVersion DefinitionSetVersion {
            get {
                return this._definitionSetVersion;
            }
            set {
                if ((this._definitionSetVersion != value)) {
                    DefinitionSetVersion oldValue = this._definitionSetVersion;
                    this._definitionSetVersion = value;
                    this.FixupDefinitionSetVersion(oldValue);
                    this.OnNavigationPropertyChanged("DefinitionSetVersion");
                }
            }
        }
        [DataMember()]
        public TrackableCollection<Translation> Translations {
            get {
                if ((this._translations == null)) {
                    this._translations = new TrackableCollection<Translation>();
                    this._translations.CollectionChanged += FixupTranslations;
                }
                return this._translations;
            }
            set {
                if ((this._translations != value)) {
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((this._translations != null)) {
                        this._translations.CollectionChanged -= FixupTranslations;
                    }
                    this._translations = value;
                    if ((this._translations != null)) {
                        this._translations.CollectionChanged += FixupTranslations;
                    }
                    this.OnNavigationPropertyChanged("Translations");
                }
            }
        }
        protected virtual void OnPropertyChanged(string propertyName) {
            if (((this.ChangeTracker.State != ObjectState.Added) 
                        && (this.ChangeTracker.State != ObjectState.Deleted))) {
                this.ChangeTracker.State = ObjectState.Modified;
            }
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
            add {
                this._propertyChanged += value;
            }
            remove {
                this._propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        [DataMember()]
        public ObjectChangeTracker ChangeTracker {
            get {
                if ((this._changeTracker == null)) {
                    this._changeTracker = new ObjectChangeTracker();
                    this._changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return this._changeTracker;
            }
            set {
                if ((this._changeTracker != null)) {
                    this._changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                this._changeTracker = value;
                if ((this._changeTracker != null)) {
                    this._changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                this.ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing {
            get;
            private set;
        }
        
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context) {
            this.IsDeserializing = true;
        }
        
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context) {
            this.IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties() {
            this.DefinitionSetVersion = null;
            this.FixupDefinitionSetVersionKeys();
            this.Translations.Clear();
        }
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue) {
            if (this.IsDeserializing) {
                return;
            }
            if ((previousValue != null)
                        && previousValue.Inputs.Contains(this)) {
                previousValue.Inputs.Remove(this);
            }
            if ((this.DefinitionSetVersion != null)
                        && !this.DefinitionSetVersion.Inputs.Contains(this)) {
                this.DefinitionSetVersion.Inputs.Add(this);
            }
            if (this.ChangeTracker.ChangeTrackingEnabled) {
                if (this.ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                            && (this.ChangeTracker.OriginalValues["DefinitionSetVersion"] == this.DefinitionSetVersion)) {
                    this.ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else {
                    this.ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                if (((this.DefinitionSetVersion != null) 
                            && !this.DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled)) {
                    this.DefinitionSetVersion.StartTracking();
                }
                this.FixupDefinitionSetVersionKeys();
            }
        }
        private void FixupDefinitionSetVersionKeys() {
            if (this.ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id")) {
                if (((this.DefinitionSetVersion == null) 
                            || !object.Equals(this.ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], this.DefinitionSetVersion.Id))) {
                    this.ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", this.ChangeTracker.
                            ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                this.ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
        private void FixupTranslations(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (this.IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (Translation item in e.NewItems) {
                    if (!item.Input.Contains(this)) {
                        item.Input.Add(this);
                    }
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        if (!item.ChangeTracker.ChangeTrackingEnabled) {
                            item.StartTracking();
                        }
                        this.ChangeTracker.RecordAdditionToCollectionProperties("Translations", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (Translation item in e.OldItems) {
                    if (item.Input.Contains(this)) {
                        item.Input.Remove(this);
                    }
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        this.ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }
    }
}
