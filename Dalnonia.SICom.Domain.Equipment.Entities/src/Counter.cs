using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [GeneratedCode("TT", "v1")]
    public partial class Counter : IObjectWithChangeTracker, INotifyPropertyChanged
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
        public string Key
        {
            get { return _key; }
            set
            {
                if (_key != value)
                {
                    _key = value;
                    OnPropertyChanged("Key");
                }
            }
        }
        private string _key;

        [DataMember]
        public Nullable<short> ModbusAdress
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
        private Nullable<short> _modbusAdress;

        [DataMember]
        public int SizeType
        {
            get { return _sizeType; }
            set
            {
                if (_sizeType != value)
                {
                    _sizeType = value;
                    OnPropertyChanged("SizeType");
                }
            }
        }
        private int _sizeType;

        [DataMember]
        public string CommandReadName
        {
            get { return _commandReadName; }
            set
            {
                if (_commandReadName != value)
                {
                    _commandReadName = value;
                    OnPropertyChanged("CommandReadName");
                }
            }
        }
        private string _commandReadName;

        [DataMember]
        public string CommandWriteName
        {
            get { return _commandWriteName; }
            set
            {
                if (_commandWriteName != value)
                {
                    _commandWriteName = value;
                    OnPropertyChanged("CommandWriteName");
                }
            }
        }
        private string _commandWriteName;

        [DataMember]
        public Nullable<int> Decimal
        {
            get { return _decimal; }
            set
            {
                if (_decimal != value)
                {
                    _decimal = value;
                    OnPropertyChanged("Decimal");
                }
            }
        }
        private Nullable<int> _decimal;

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public CounterUnit CounterUnit
        {
            get { return _counterUnit; }
            set
            {
                if (!ReferenceEquals(_counterUnit, value))
                {
                    CounterUnit previousValue = _counterUnit;
                    _counterUnit = value;
                    FixupCounterUnit(previousValue);
                    OnNavigationPropertyChanged("CounterUnit");
                }
            }
        }
        private CounterUnit _counterUnit;

        [DataMember]
        public DefinitionSetVersion DefinitionSetVersion
        {
            get { return _definitionSetVersion; }
            set
            {
                if (!ReferenceEquals(_definitionSetVersion, value))
                {
                    DefinitionSetVersion previousValue = _definitionSetVersion;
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
        public CounterGroup CounterGroup
        {
            get { return _counterGroup; }
            set
            {
                if (!ReferenceEquals(_counterGroup, value))
                {
                    CounterGroup previousValue = _counterGroup;
                    _counterGroup = value;
                    FixupCounterGroup(previousValue);
                    OnNavigationPropertyChanged("CounterGroup");
                }
            }
        }
        private CounterGroup _counterGroup;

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

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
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
            CounterUnit = null;
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            Translations.Clear();
            CounterGroup = null;
            FixupCounterGroupKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupCounterUnit(CounterUnit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && ReferenceEquals(previousValue.Counter, this))
            {
                previousValue.Counter = null;
            }

            if (CounterUnit != null)
            {
                CounterUnit.Counter = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("CounterUnit")
                    && (ChangeTracker.OriginalValues["CounterUnit"] == CounterUnit))
                {
                    ChangeTracker.OriginalValues.Remove("CounterUnit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CounterUnit", previousValue);
                }
                if (CounterUnit != null && !CounterUnit.ChangeTracker.ChangeTrackingEnabled)
                {
                    CounterUnit.StartTracking();
                }
            }
        }

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Counters.Contains(this))
            {
                previousValue.Counters.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.Counters.Contains(this))
                {
                    DefinitionSetVersion.Counters.Add(this);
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

        private void FixupCounterGroup(CounterGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Counters.Contains(this))
            {
                previousValue.Counters.Remove(this);
            }

            if (CounterGroup != null)
            {
                if (!CounterGroup.Counters.Contains(this))
                {
                    CounterGroup.Counters.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("CounterGroup")
                    && (ChangeTracker.OriginalValues["CounterGroup"] == CounterGroup))
                {
                    ChangeTracker.OriginalValues.Remove("CounterGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CounterGroup", previousValue);
                }
                if (CounterGroup != null && !CounterGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    CounterGroup.StartTracking();
                }
                FixupCounterGroupKeys();
            }
        }

        private void FixupCounterGroupKeys()
        {
            const string idKeyName = "CounterGroup.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(idKeyName))
            {
                if (CounterGroup == null ||
                    !Equals(ChangeTracker.ExtendedProperties[idKeyName], CounterGroup.Id))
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
                    if (!item.Counter.Contains(this))
                    {
                        item.Counter.Add(this);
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
                    if (item.Counter.Contains(this))
                    {
                        item.Counter.Remove(this);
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
