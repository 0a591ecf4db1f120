using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(State))]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(EquipmentEventUnit))]
    [KnownType(typeof(EquipmentEventAssociation))]
    [GeneratedCode("TT", "v1")]
    public class EquipmentEvent: IObjectWithChangeTracker, INotifyPropertyChanged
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
        public short EventId
        {
            get { return _eventId; }
            set
            {
                if (_eventId != value)
                {
                    _eventId = value;
                    OnPropertyChanged("EventId");
                }
            }
        }
        private short _eventId;
    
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
        public Nullable<global::System.Guid> GuidMaster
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
        private Nullable<global::System.Guid> _guidMaster;
    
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

        #endregion
        #region Translation 
        public string NameTranlated
        {
            get
            {
                if (Translations.Count == 0)
                {
                    return EquipmentEventNameTranslated(Thread.CurrentThread.CurrentCulture.Name);
                }
                var translation = Translations.Where(x => x.Language.Culture == Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
                string translated = translation == null ? null : translation.Translated;
                return string.IsNullOrEmpty(translated) ? Name : translated;
            }
        }
        public string EquipmentEventNameTranslated(string culture)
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
            return string.IsNullOrEmpty(translated) ? Name : translated;
        }

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public State State
        {
            get { return _state; }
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
        public EquipmentEventUnit EquipmentEventUnit
        {
            get { return _equipmentEventUnit; }
            set
            {
                if (!ReferenceEquals(_equipmentEventUnit, value))
                {
                    var previousValue = _equipmentEventUnit;
                    _equipmentEventUnit = value;
                    FixupEquipmentEventUnit(previousValue);
                    OnNavigationPropertyChanged("EquipmentEventUnit");
                }
            }
        }
        private EquipmentEventUnit _equipmentEventUnit;
    
        [DataMember]
        public EquipmentEventAssociation EquipmentEventAssociation
        {
            get { return _equipmentEventAssociation; }
            set
            {
                if (!ReferenceEquals(_equipmentEventAssociation, value))
                {
                    var previousValue = _equipmentEventAssociation;
                    _equipmentEventAssociation = value;
                    FixupEquipmentEventAssociation(previousValue);
                    OnNavigationPropertyChanged("EquipmentEventAssociation");
                }
            }
        }
        private EquipmentEventAssociation _equipmentEventAssociation;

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
            State = null;
            FixupStateKeys();
            Translations.Clear();
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            EquipmentEventUnit = null;
            EquipmentEventAssociation = null;
        }

        #endregion
        #region Association Fixup
        private void FixupState(State previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.EquipmentEvents.Contains(this))
            {
                previousValue.EquipmentEvents.Remove(this);
            }
        
            if (State != null)
            {
                if (!State.EquipmentEvents.Contains(this))
                {
                    State.EquipmentEvents.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("State")
                    && ChangeTracker.OriginalValues["State"] == State)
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
    
        private void FixupStateKeys()
        {
            if(ChangeTracker.ExtendedProperties.ContainsKey("State.Id"))
            {
                if (State == null || !object.Equals(ChangeTracker.ExtendedProperties["State.Id"], State.Id))
                {
                    ChangeTracker.RecordOriginalValue("State.Id", ChangeTracker.ExtendedProperties["State.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("State.Id");
            }
        }

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.EquipmentEvents.Contains(this))
            {
                previousValue.EquipmentEvents.Remove(this);
            }
        
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.EquipmentEvents.Contains(this))
                {
                    DefinitionSetVersion.EquipmentEvents.Add(this);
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

        private void FixupEquipmentEventUnit(EquipmentEventUnit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && ReferenceEquals(previousValue.EquipmentEvent, this))
            {
                previousValue.EquipmentEvent = null;
            }
        
            if (EquipmentEventUnit != null)
            {
                EquipmentEventUnit.EquipmentEvent = this;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EquipmentEventUnit")
                    && ChangeTracker.OriginalValues["EquipmentEventUnit"] == EquipmentEventUnit)
                {
                    ChangeTracker.OriginalValues.Remove("EquipmentEventUnit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EquipmentEventUnit", previousValue);
                }
                if (EquipmentEventUnit != null && !EquipmentEventUnit.ChangeTracker.ChangeTrackingEnabled)
                {
                    EquipmentEventUnit.StartTracking();
                }
            }
        }
    
        private void FixupEquipmentEventAssociation(EquipmentEventAssociation previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && ReferenceEquals(previousValue.EquipmentEvent, this))
            {
                previousValue.EquipmentEvent = null;
            }
        
            if (EquipmentEventAssociation != null)
            {
                EquipmentEventAssociation.EquipmentEvent = this;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EquipmentEventAssociation")
                    && ChangeTracker.OriginalValues["EquipmentEventAssociation"] == EquipmentEventAssociation)
                {
                    ChangeTracker.OriginalValues.Remove("EquipmentEventAssociation");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EquipmentEventAssociation", previousValue);
                }
                if (EquipmentEventAssociation != null && !EquipmentEventAssociation.ChangeTracker.ChangeTrackingEnabled)
                {
                    EquipmentEventAssociation.StartTracking();
                }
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
                    if (!item.EquipmentEvents.Contains(this))
                    {
                        item.EquipmentEvents.Add(this);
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
                    if (item.EquipmentEvents.Contains(this))
                    {
                        item.EquipmentEvents.Remove(this);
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
