using System;
using System.ComponentModel;
using System.Linq;
using Dalnonia.SICom.Domain.Core.Entities;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;


namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [DataContract(IsReference=true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(ConfigurationItem))]
    [GeneratedCode("TT", "v1")]
    public class ConfigurationItemVisibility : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        private int _id;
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
    
        private string _name;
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
    
        private string _description;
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
    
        private string _lang_01_Es_es;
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
    
        private string _lang_02_EN_us;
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
    
        private string _lang_03_TR_tr;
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
    
        private string _lang_04_FR_fr;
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
    
        private string _lang_05_DE_de;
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
    
        private string _lang_06_PT_pt;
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
    
        private string _lang_07_Reserved;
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
    
        private string _lang_08_Reserved;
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
    
        #endregion

        #region Navigation Properties
    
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
    
        private ConfigurationItem _configurationItem;
        [DataMember]
        public ConfigurationItem ConfigurationItem
        {
            get { return _configurationItem; }
            set
            {
                if (!ReferenceEquals(_configurationItem, value))
                {
                    var previousValue = _configurationItem;
                    _configurationItem = value;
                    FixupConfigurationItem(previousValue);
                    OnNavigationPropertyChanged("ConfigurationItem");
                }
            }
        }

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
            ConfigurationItem = null;
            FixupConfigurationItemKeys();
        }

        #endregion

        #region Association Fixup
    
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ConfigurationItemVisibilities.Contains(this))
            {
                previousValue.ConfigurationItemVisibilities.Remove(this);
            }
    
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.ConfigurationItemVisibilities.Contains(this))
                {
                    DefinitionSetVersion.ConfigurationItemVisibilities.Add(this);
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
                if ((DefinitionSetVersion == null) || (!object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id)))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
    
        private void FixupConfigurationItem(ConfigurationItem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ConfigurationItemVisibilities.Contains(this))
            {
                previousValue.ConfigurationItemVisibilities.Remove(this);
            }
    
            if (ConfigurationItem != null)
            {
                if (!ConfigurationItem.ConfigurationItemVisibilities.Contains(this))
                {
                    ConfigurationItem.ConfigurationItemVisibilities.Add(this);
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ConfigurationItem")
                    && (ChangeTracker.OriginalValues["ConfigurationItem"] == ConfigurationItem))
                {
                    ChangeTracker.OriginalValues.Remove("ConfigurationItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ConfigurationItem", previousValue);
                }
                if (ConfigurationItem != null && !ConfigurationItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    ConfigurationItem.StartTracking();   
                }
    
                FixupConfigurationItemKeys();
            }
        }

        private void FixupConfigurationItemKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ConfigurationItem.Id"))
            {
                if ((ConfigurationItem == null) || (!object.Equals(ChangeTracker.ExtendedProperties["ConfigurationItem.Id"], ConfigurationItem.Id)))
                {
                    ChangeTracker.RecordOriginalValue("ConfigurationItem.Id", ChangeTracker.ExtendedProperties["ConfigurationItem.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ConfigurationItem.Id");
            }
        }

        #endregion
    
    }
}
