/*
 * Holds a structure as a serializable entity: scalar fields, single references to a
 * DefinitionSetVersion, a ProductionEquipmentVersion and a FirmwareSetVersion, and collections of
 * FeatureValueInStructure and ModbusMapVersion items. Scalar setters raise PropertyChanged and
 * move the change tracker to Modified. Reference setters and collection change events run fixup
 * methods that keep inverse associations in step and record original values or collection changes
 * when tracking is on. DefinitionSetVersion and ProductionEquipmentVersion update the other side's
 * Structures list, FeatureValueInStructures sets each item's Structure, and FirmwareSetVersion and
 * ModbusMapVersions are only recorded. Fixups are skipped while deserializing, and tracking is
 * switched on afterwards. Moving to Deleted clears all five associations.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Specialized;
    using Dalnonia.SICom.Domain.Core.Entities;

    /// <summary>
    /// A structure: which definition set, firmware, Modbus map and feature values a model version uses.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(ProductionEquipmentVersion))]
    [KnownType(typeof(FeatureValueInStructure))]
    [KnownType(typeof(FirmwareSetVersion))]
    [KnownType(typeof(ModbusMapVersion))]
    public class Structure : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: a change is refused while tracking is on unless the entity is Added.
        /// Assigning the same value is a no-op and never throws.
        /// </summary>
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

        /// <summary>
        /// Plain string column. Value-equal assignments raise no event and leave the tracker state
        /// unchanged.
        /// </summary>
        [DataMember]
        public string Integrity
        {
            get { return _integrity; }
            set
            {
                if (_integrity != value)
                {
                    _integrity = value;
                    OnPropertyChanged("Integrity");
                }
            }
        }
        private string _integrity;

        /// <summary>
        /// A bool change always differs from the stored value, so each real flip marks the entity
        /// Modified unless it is Added or Deleted.
        /// </summary>
        [DataMember]
        public bool IsBase
        {
            get { return _isBase; }
            set
            {
                if (_isBase != value)
                {
                    _isBase = value;
                    OnPropertyChanged("IsBase");
                }
            }
        }
        private bool _isBase;

        [DataMember]
        public bool IsAllowGenName
        {
            get { return _isAllowGenName; }
            set
            {
                if (_isAllowGenName != value)
                {
                    _isAllowGenName = value;
                    OnPropertyChanged("IsAllowGenName");
                }
            }
        }
        private bool _isAllowGenName;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The new value is stored before the fixup, so FixupDefinitionSetVersion sees the old
        /// reference as its argument and the new one through the property.
        /// </summary>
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

        /// <summary>
        /// Same pattern as DefinitionSetVersion: reference comparison, store, fixup, then
        /// notification.
        /// </summary>
        [DataMember]
        public ProductionEquipmentVersion ProductionEquipmentVersion
        {
            get { return _productionEquipmentVersion; }
            set
            {
                if (!ReferenceEquals(_productionEquipmentVersion, value))
                {
                    var previousValue = _productionEquipmentVersion;
                    _productionEquipmentVersion = value;
                    FixupProductionEquipmentVersion(previousValue);
                    OnNavigationPropertyChanged("ProductionEquipmentVersion");
                }
            }
        }
        private ProductionEquipmentVersion _productionEquipmentVersion;

        /// <summary>
        /// Lazily created and hooked to FixupFeatureValueInStructures. Replacing the collection is
        /// allowed only while tracking is off, and the handler moves to the new instance. After a
        /// null is assigned, the next get creates an empty one.
        /// </summary>
        [DataMember]
        public TrackableCollection<FeatureValueInStructure> FeatureValueInStructures
        {
            get
            {
                if (_featureValueInStructures == null)
                {
                    _featureValueInStructures = new TrackableCollection<FeatureValueInStructure>();
                    _featureValueInStructures.CollectionChanged += FixupFeatureValueInStructures;
                }
                return _featureValueInStructures;
            }
            set
            {
                if (!ReferenceEquals(_featureValueInStructures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_featureValueInStructures != null)
                    {
                        _featureValueInStructures.CollectionChanged -= FixupFeatureValueInStructures;
                    }
                    _featureValueInStructures = value;
                    if (_featureValueInStructures != null)
                    {
                        _featureValueInStructures.CollectionChanged += FixupFeatureValueInStructures;
                    }
                    OnNavigationPropertyChanged("FeatureValueInStructures");
                }
            }
        }
        private TrackableCollection<FeatureValueInStructure> _featureValueInStructures;

        /// <summary>
        /// Unlike the other two references, its fixup does not touch any collection on
        /// FirmwareSetVersion; the change is only recorded in the tracker.
        /// </summary>
        [DataMember]
        public FirmwareSetVersion FirmwareSetVersion
        {
            get { return _firmwareSetVersion; }
            set
            {
                if (!ReferenceEquals(_firmwareSetVersion, value))
                {
                    var previousValue = _firmwareSetVersion;
                    _firmwareSetVersion = value;
                    FixupFirmwareSetVersion(previousValue);
                    OnNavigationPropertyChanged("FirmwareSetVersion");
                }
            }
        }
        private FirmwareSetVersion _firmwareSetVersion;

        /// <summary>
        /// Added or removed map versions get no back reference set by this class; the fixup only
        /// starts tracking on them and logs the change.
        /// </summary>
        [DataMember]
        public TrackableCollection<ModbusMapVersion> ModbusMapVersions
        {
            get
            {
                if (_modbusMapVersions == null)
                {
                    _modbusMapVersions = new TrackableCollection<ModbusMapVersion>();
                    _modbusMapVersions.CollectionChanged += FixupModbusMapVersions;
                }
                return _modbusMapVersions;
            }
            set
            {
                if (!ReferenceEquals(_modbusMapVersions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_modbusMapVersions != null)
                    {
                        _modbusMapVersions.CollectionChanged -= FixupModbusMapVersions;
                    }
                    _modbusMapVersions = value;
                    if (_modbusMapVersions != null)
                    {
                        _modbusMapVersions.CollectionChanged += FixupModbusMapVersions;
                    }
                    OnNavigationPropertyChanged("ModbusMapVersions");
                }
            }
        }
        private TrackableCollection<ModbusMapVersion> _modbusMapVersions;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Marks Modified only from states other than Added or Deleted, so a pending insert or
        /// delete is kept. Then raises the event.
        /// </summary>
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

        /// <summary>
        /// Reference and collection changes leave the tracker state as it is; they are recorded
        /// through OriginalValues or the collection logs.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface implementation, so the event is reachable only through
        /// INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Serialized with the entity. The setter unhooks the old tracker and hooks the new one, so
        /// HandleObjectStateChanging follows whichever tracker is current.
        /// </summary>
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

        /// <summary>
        /// On the move to Deleted, the structure is detached from every association before the
        /// state change completes.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// While this flag is set, every fixup returns at once, because the serializer fills both
        /// sides of each association from the stream.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Enabling tracking here makes the deserialized values the baseline for later changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each reference is set to null, which runs its fixup, and then its Keys method is called
        /// directly, because the fixups call it only when tracking is on. The two collections are
        /// then cleared, and their fixups handle whatever the collections report as removed.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            ProductionEquipmentVersion = null;
            FixupProductionEquipmentVersionKeys();
            FeatureValueInStructures.Clear();
            FirmwareSetVersion = null;
            FixupFirmwareSetVersionKeys();
            ModbusMapVersions.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Removes this structure from the old owner's Structures and adds it to the new owner's,
        /// with Contains checks so that nothing is removed twice or listed twice.
        /// </summary>
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Structures.Contains(this))
            {
                previousValue.Structures.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.Structures.Contains(this))
                {
                    DefinitionSetVersion.Structures.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original drops the entry, so the change is undone. Any
                // other change passes previousValue to RecordOriginalValue. Example: D1 to D2
                // records D1; D2 back to D1 removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                    && (ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                // A newly attached, untracked DefinitionSetVersion starts tracking so that the
                // related object is tracked too.
                if (DefinitionSetVersion != null && !DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    DefinitionSetVersion.StartTracking();
                }
                FixupDefinitionSetVersionKeys();
            }
        }

        /// <summary>
        /// "DefinitionSetVersion.Id" in ExtendedProperties carries a key without the object. A
        /// missing reference or a different Id records the stored key as the original. The entry is
        /// removed in both cases, so it is consulted once.
        /// </summary>
        private void FixupDefinitionSetVersionKeys()
        {
            const string IdKeyName = "DefinitionSetVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (DefinitionSetVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// Same steps as FixupDefinitionSetVersion, applied to
        /// ProductionEquipmentVersion.Structures and its original value.
        /// </summary>
        private void FixupProductionEquipmentVersion(ProductionEquipmentVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Structures.Contains(this))
            {
                previousValue.Structures.Remove(this);
            }

            if (ProductionEquipmentVersion != null)
            {
                if (!ProductionEquipmentVersion.Structures.Contains(this))
                {
                    ProductionEquipmentVersion.Structures.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProductionEquipmentVersion")
                    && (ChangeTracker.OriginalValues["ProductionEquipmentVersion"] == ProductionEquipmentVersion))
                {
                    ChangeTracker.OriginalValues.Remove("ProductionEquipmentVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipmentVersion", previousValue);
                }
                if (ProductionEquipmentVersion != null && !ProductionEquipmentVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProductionEquipmentVersion.StartTracking();
                }
                FixupProductionEquipmentVersionKeys();
            }
        }

        /// <summary>
        /// Example: stored key 3 with ProductionEquipmentVersion.Id 3 only removes the entry; with
        /// Id 4 it records 3 as the original first.
        /// </summary>
        private void FixupProductionEquipmentVersionKeys()
        {
            const string IdKeyName = "ProductionEquipmentVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (ProductionEquipmentVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], ProductionEquipmentVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// Added items are pointed at this structure through their own Structure setter. With
        /// tracking on, each item is made tracked and the addition is logged under
        /// "FeatureValueInStructures".
        /// </summary>
        private void FixupFeatureValueInStructures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (FeatureValueInStructure item in e.NewItems)
                {
                    item.Structure = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FeatureValueInStructures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (FeatureValueInStructure item in e.OldItems)
                {
                    // The reference is cleared only if it still points here, so an item that was
                    // already moved to another structure keeps its new owner.
                    if (ReferenceEquals(item.Structure, this))
                    {
                        item.Structure = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("FeatureValueInStructures", item);
                    }
                }
            }
        }

        /// <summary>
        /// Only tracking work is done here, with no inverse collection to update. Returning to the
        /// original value drops the entry; otherwise previousValue is recorded.
        /// </summary>
        private void FixupFirmwareSetVersion(FirmwareSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("FirmwareSetVersion")
                    && (ChangeTracker.OriginalValues["FirmwareSetVersion"] == FirmwareSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("FirmwareSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FirmwareSetVersion", previousValue);
                }
                if (FirmwareSetVersion != null && !FirmwareSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    FirmwareSetVersion.StartTracking();
                }
                FixupFirmwareSetVersionKeys();
            }
        }

        /// <summary>
        /// Same rule for "FirmwareSetVersion.Id": the stored key is recorded when it no longer
        /// matches, then removed.
        /// </summary>
        private void FixupFirmwareSetVersionKeys()
        {
            const string IdKeyName = "FirmwareSetVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (FirmwareSetVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], FirmwareSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// No back references are set on map versions. With tracking on, added items start
        /// tracking, and additions and removals are logged under "ModbusMapVersions". With tracking
        /// off, nothing is done.
        /// </summary>
        private void FixupModbusMapVersions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ModbusMapVersion item in e.NewItems)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ModbusMapVersions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ModbusMapVersion item in e.OldItems)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ModbusMapVersions", item);
                    }
                }
            }
        }

        #endregion
    }
}
