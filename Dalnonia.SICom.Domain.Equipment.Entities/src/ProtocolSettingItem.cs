using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProtocolSetting))]
    [KnownType(typeof(ProtocolSettingEnum))]
    [KnownType(typeof(ProtocolSettingItemDefault))]
    [GeneratedCode("TT", "v1")]
    public class ProtocolSettingItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private bool _visible;
        private Guid _guid;
        private string _description;
        private int _position;
        private int _positionStream;
        private int _type;
        private long? _maxIntSigned;
        private long? _minIntSigned;
        private long? _maxIntUnSigned;
        private long? _minIntUnSigned;
        private int? _intBytes;
        private bool _enumChild;
        private bool _enumNullable;
        private string _enumEntity;
        private bool _isEnumRel;
        private string _enumEntityRelation;
        private string _enumEntityRelationPositions;
        private string _entityKeyField;
        private ProtocolSetting _protocolSetting;
        private ProtocolSettingEnum _protocolSettingEnum;
        private TrackableCollection<ProtocolSettingItemDefault> _protocolSettingItemDefaults;

        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (ChangeTracker.State != ObjectState.Added)
                        {
                            throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                        }
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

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

        [DataMember]
        public Guid Guid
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

        [DataMember]
        public int PositionStream
        {
            get { return _positionStream; }
            set
            {
                if (_positionStream != value)
                {
                    _positionStream = value;
                    OnPropertyChanged("PositionStream");
                }
            }
        }

        [DataMember]
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        [DataMember]
        public long? MaxIntSigned
        {
            get { return _maxIntSigned; }
            set
            {
                if (_maxIntSigned != value)
                {
                    _maxIntSigned = value;
                    OnPropertyChanged("MaxIntSigned");
                }
            }
        }

        [DataMember]
        public long? MinIntSigned
        {
            get { return _minIntSigned; }
            set
            {
                if (_minIntSigned != value)
                {
                    _minIntSigned = value;
                    OnPropertyChanged("MinIntSigned");
                }
            }
        }

        [DataMember]
        public long? MaxIntUnSigned
        {
            get { return _maxIntUnSigned; }
            set
            {
                if (_maxIntUnSigned != value)
                {
                    _maxIntUnSigned = value;
                    OnPropertyChanged("MaxIntUnSigned");
                }
            }
        }

        [DataMember]
        public long? MinIntUnSigned
        {
            get { return _minIntUnSigned; }
            set
            {
                if (_minIntUnSigned != value)
                {
                    _minIntUnSigned = value;
                    OnPropertyChanged("MinIntUnSigned");
                }
            }
        }

        [DataMember]
        public int? IntBytes
        {
            get { return _intBytes; }
            set
            {
                if (_intBytes != value)
                {
                    _intBytes = value;
                    OnPropertyChanged("IntBytes");
                }
            }
        }

        [DataMember]
        public bool EnumChild
        {
            get { return _enumChild; }
            set
            {
                if (_enumChild != value)
                {
                    _enumChild = value;
                    OnPropertyChanged("EnumChild");
                }
            }
        }

        [DataMember]
        public bool EnumNullable
        {
            get { return _enumNullable; }
            set
            {
                if (_enumNullable != value)
                {
                    _enumNullable = value;
                    OnPropertyChanged("EnumNullable");
                }
            }
        }

        [DataMember]
        public string EnumEntity
        {
            get { return _enumEntity; }
            set
            {
                if (_enumEntity != value)
                {
                    _enumEntity = value;
                    OnPropertyChanged("EnumEntity");
                }
            }
        }

        [DataMember]
        public bool IsEnumRel
        {
            get { return _isEnumRel; }
            set
            {
                if (_isEnumRel != value)
                {
                    _isEnumRel = value;
                    OnPropertyChanged("IsEnumRel");
                }
            }
        }

        [DataMember]
        public string EnumEntityRelation
        {
            get { return _enumEntityRelation; }
            set
            {
                if (_enumEntityRelation != value)
                {
                    _enumEntityRelation = value;
                    OnPropertyChanged("EnumEntityRelation");
                }
            }
        }

        [DataMember]
        public string EnumEntityRelationPositions
        {
            get { return _enumEntityRelationPositions; }
            set
            {
                if (_enumEntityRelationPositions != value)
                {
                    _enumEntityRelationPositions = value;
                    OnPropertyChanged("EnumEntityRelationPositions");
                }
            }
        }

        [DataMember]
        public string EntityKeyField
        {
            get { return _entityKeyField; }
            set
            {
                if (_entityKeyField != value)
                {
                    _entityKeyField = value;
                    OnPropertyChanged("EntityKeyField");
                }
            }
        }

        [DataMember]
        public ProtocolSetting ProtocolSetting
        {
            get { return _protocolSetting; }
            set
            {
                if (!ReferenceEquals(_protocolSetting, value))
                {
                    var previousValue = _protocolSetting;
                    _protocolSetting = value;
                    FixupProtocolSetting(previousValue);
                    OnNavigationPropertyChanged("ProtocolSetting");
                }
            }
        }

        [DataMember]
        public ProtocolSettingEnum ProtocolSettingEnum
        {
            get { return _protocolSettingEnum; }
            set
            {
                if (!ReferenceEquals(_protocolSettingEnum, value))
                {
                    var previousValue = _protocolSettingEnum;
                    _protocolSettingEnum = value;
                    FixupProtocolSettingEnum(previousValue);
                    OnNavigationPropertyChanged("ProtocolSettingEnum");
                }
            }
        }

        [DataMember]
        public TrackableCollection<ProtocolSettingItemDefault> ProtocolSettingItemDefaults
        {
            get
            {
                if (_protocolSettingItemDefaults == null)
                {
                    _protocolSettingItemDefaults = new TrackableCollection<ProtocolSettingItemDefault>();
                    _protocolSettingItemDefaults.CollectionChanged += FixupProtocolSettingItemDefaults;
                }
                return _protocolSettingItemDefaults;
            }
            set
            {
                if (!ReferenceEquals(_protocolSettingItemDefaults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    if (_protocolSettingItemDefaults != null)
                    {
                        _protocolSettingItemDefaults.CollectionChanged -= FixupProtocolSettingItemDefaults;
                    }
                    _protocolSettingItemDefaults = value;
                    if (_protocolSettingItemDefaults != null)
                    {
                        _protocolSettingItemDefaults.CollectionChanged += FixupProtocolSettingItemDefaults;
                    }
                    OnNavigationPropertyChanged("ProtocolSettingItemDefaults");
                }
            }
        }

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

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; }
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
            ProtocolSetting = null;
            FixupProtocolSettingKeys();
            ProtocolSettingEnum = null;
            FixupProtocolSettingEnumKeys();
            ProtocolSettingItemDefaults.Clear();
        }
        private void FixupProtocolSetting(ProtocolSetting previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ProtocolSettingItems.Contains(this))
            {
                previousValue.ProtocolSettingItems.Remove(this);
            }

            if (ProtocolSetting != null)
            {
                if (!ProtocolSetting.ProtocolSettingItems.Contains(this))
                {
                    ProtocolSetting.ProtocolSettingItems.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProtocolSetting")
                    && (ChangeTracker.OriginalValues["ProtocolSetting"] == ProtocolSetting))
                {
                    ChangeTracker.OriginalValues.Remove("ProtocolSetting");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSetting", previousValue);
                }
                if (ProtocolSetting != null && !ProtocolSetting.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProtocolSetting.StartTracking();
                }

                FixupProtocolSettingKeys();
            }
        }
        private void FixupProtocolSettingKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ProtocolSetting.Id"))
            {
                if (ProtocolSetting == null || !object.Equals(ChangeTracker.ExtendedProperties["ProtocolSetting.Id"], ProtocolSetting.Id))
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSetting.Id", ChangeTracker.ExtendedProperties["ProtocolSetting.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ProtocolSetting.Id");
            }
        }

        private void FixupProtocolSettingEnum(ProtocolSettingEnum previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ProtocolSettingItems.Contains(this))
            {
                previousValue.ProtocolSettingItems.Remove(this);
            }

            if (ProtocolSettingEnum != null)
            {
                if (!ProtocolSettingEnum.ProtocolSettingItems.Contains(this))
                {
                    ProtocolSettingEnum.ProtocolSettingItems.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProtocolSettingEnum")
                    && (ChangeTracker.OriginalValues["ProtocolSettingEnum"] == ProtocolSettingEnum))
                {
                    ChangeTracker.OriginalValues.Remove("ProtocolSettingEnum");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSettingEnum", previousValue);
                }
                if (ProtocolSettingEnum != null && !ProtocolSettingEnum.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProtocolSettingEnum.StartTracking();
                }

                FixupProtocolSettingEnumKeys();
            }
        }
        private void FixupProtocolSettingEnumKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ProtocolSettingEnum.Id"))
            {
                if (ProtocolSettingEnum == null || !object.Equals(ChangeTracker.ExtendedProperties["ProtocolSettingEnum.Id"], ProtocolSettingEnum.Id))
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSettingEnum.Id", ChangeTracker.ExtendedProperties["ProtocolSettingEnum.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ProtocolSettingEnum.Id");
            }
        }

        private void FixupProtocolSettingItemDefaults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProtocolSettingItemDefault item in e.NewItems)
                {
                    item.ProtocolSettingItem = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProtocolSettingItemDefaults", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProtocolSettingItemDefault item in e.OldItems)
                {
                    if (ReferenceEquals(item.ProtocolSettingItem, this))
                    {
                        item.ProtocolSettingItem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProtocolSettingItemDefaults", item);
                    }
                }
            }
        }

        #endregion
    }
}
