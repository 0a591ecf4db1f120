using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using Dalnonia.SICom.Domain.Core.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Equipment.Entities.DefinitionSetVersion))]
    [KnownType(typeof(Equipment.Entities.HMIButtonGroup))]
    [System.CodeDom.Compiler.GeneratedCode("TT", "v1")]
    public class HMIButton : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Simple Properties
        // Calculated Translated
        public string NameTranslated { get { return this.HMIButtonNameTranslated(System.Threading.Thread.CurrentThread.CurrentCulture.Name); } }

        public string HMIButtonNameTranslated(string culture)
        {
            string localeddescription;
            switch (culture)
            {
                case "es-ES":  // Spanish
                    localeddescription = Lang_01_Es_es; 
                    break;
                case "en-US":  // English
                    localeddescription = Lang_02_EN_us;
                    break;
                case "tr-TR":  // Turkish
                    localeddescription = Lang_03_TR_tr;
                    break;
                default:
                    localeddescription = string.Empty;
                    break;
            }
            if (string.IsNullOrEmpty(localeddescription)) return this.Name; // Si no hay traduccion al lenguaje seleccionado usamos el de por defecto que el name
            return localeddescription;
        }    
        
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
        public System.Guid Guid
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
        private System.Guid _guid;
    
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
        public string Image
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    _image = value;
                    OnPropertyChanged("Image");
                }
            }
        }
        private string _image;
    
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
        public string CommandIndexName
        {
            get { return _commandIndexName; }
            set
            {
                if (_commandIndexName != value)
                {
                    _commandIndexName = value;
                    OnPropertyChanged("CommandIndexName");
                }
            }
        }
        private string _commandIndexName;
    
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
        public Nullable<int> ModbusAddressConfig
        {
            get { return _modbusAddressConfig; }
            set
            {
                if (_modbusAddressConfig != value)
                {
                    _modbusAddressConfig = value;
                    OnPropertyChanged("ModbusAddressConfig");
                }
            }
        }
        private Nullable<int> _modbusAddressConfig;
    
        [DataMember]
        public Nullable<System.Guid> DefaultManeuver
        {
            get { return _defaultManeuver; }
            set
            {
                if (_defaultManeuver != value)
                {
                    _defaultManeuver = value;
                    OnPropertyChanged("DefaultManeuver");
                }
            }
        }
        private Nullable<System.Guid> _defaultManeuver;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public Equipment.Entities.DefinitionSetVersion DefinitionSetVersion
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
        private Equipment.Entities.DefinitionSetVersion _definitionSetVersion;
    
        [DataMember]
        public Equipment.Entities.HMIButtonGroup HMIButtonGroup
        {
            get { return _hMIButtonGroup; }
            set
            {
                if (!ReferenceEquals(_hMIButtonGroup, value))
                {
                    var previousValue = _hMIButtonGroup;
                    _hMIButtonGroup = value;
                    FixupHMIButtonGroup(previousValue);
                    OnNavigationPropertyChanged("HMIButtonGroup");
                }
            }
        }
        private Equipment.Entities.HMIButtonGroup _hMIButtonGroup;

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
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            HMIButtonGroup = null;
            FixupHMIButtonGroupKeys();
        }

        #endregion
        #region Association Fixup
    
        private void FixupDefinitionSetVersion(Equipment.Entities.DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.HMIButtons.Contains(this))
            {
                previousValue.HMIButtons.Remove(this);
            }
            
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.HMIButtons.Contains(this))
                {
                    DefinitionSetVersion.HMIButtons.Add(this);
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
                if (DefinitionSetVersion == null || !DefinitionSetVersion.Id.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]))
                {
                   ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
    
        private void FixupHMIButtonGroup(Equipment.Entities.HMIButtonGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.HMIButtons.Contains(this))
            {
                previousValue.HMIButtons.Remove(this);
            }
            
            if (HMIButtonGroup != null)
            {
                if (!HMIButtonGroup.HMIButtons.Contains(this))
                {
                    HMIButtonGroup.HMIButtons.Add(this);
                }
            }
              
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("HMIButtonGroup")
                    && (ChangeTracker.OriginalValues["HMIButtonGroup"] == HMIButtonGroup))
                {
                    ChangeTracker.OriginalValues.Remove("HMIButtonGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("HMIButtonGroup", previousValue);
                }
                if (HMIButtonGroup != null && !HMIButtonGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    HMIButtonGroup.StartTracking();
                }
                FixupHMIButtonGroupKeys();
            }
        }
    
        private void FixupHMIButtonGroupKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("HMIButtonGroup.Id"))
            {
                if (HMIButtonGroup == null || !HMIButtonGroup.Id.Equals(ChangeTracker.ExtendedProperties["HMIButtonGroup.Id"]))
                {
                   ChangeTracker.RecordOriginalValue("HMIButtonGroup.Id", ChangeTracker.ExtendedProperties["HMIButtonGroup.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("HMIButtonGroup.Id");
            }
     
        }

        #endregion
    
    }
}
