/*
 * Represents one group of measures as a change-tracked entity, tied to one
 * ProductionEquipmentVersion and owning a collection of Measure items. Setting either side of an
 * association runs a fixup method that keeps the opposite side consistent and records the change
 * in the shared ObjectChangeTracker. Scalar setters mark the entity Modified through
 * OnPropertyChanged, while navigation changes only raise PropertyChanged and are tracked as
 * original values or collection additions and removals. Fixups are skipped while the serializer is
 * rebuilding the graph, and tracking is switched on once deserialization completes.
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
    /// A group of measures read with one command.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProductionEquipmentVersion))]
    [KnownType(typeof(Measure))]
    public class MeasureGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key, so once tracking is enabled it may only change while the state is Added;
        /// an Unchanged or Modified entity throws instead. Setting the same value returns early and
        /// raises nothing.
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
        public string CommandName
        {
            get { return _commandName; }
            set
            {
                if (_commandName != value)
                {
                    _commandName = value;
                    OnPropertyChanged("CommandName");
                }
            }
        }
        private string _commandName;

        [DataMember]
        public int ModbusAddres
        {
            get { return _modbusAddres; }
            set
            {
                if (_modbusAddres != value)
                {
                    _modbusAddres = value;
                    OnPropertyChanged("ModbusAddres");
                }
            }
        }
        private int _modbusAddres;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The ReferenceEquals guard also ends re-entrant calls: when the fixup adds this group to
        /// the new version's MeasureGroups, any set back to the same instance returns at once. The
        /// field is assigned before FixupProductionEquipmentVersion runs, because the fixup reads
        /// the new value through the property and gets the old one as a parameter.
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

        [DataMember]
        public TrackableCollection<Measure> Measures
        {
            // Created on first read, with FixupMeasures attached, so callers never see null and
            // every change made through this collection is mirrored onto the items.
            get
            {
                if (_measures == null)
                {
                    _measures = new TrackableCollection<Measure>();
                    _measures.CollectionChanged += FixupMeasures;
                }
                return _measures;
            }
            set
            {
                if (!ReferenceEquals(_measures, value))
                {
                    // Replacing the whole collection would bypass the per-item addition and
                    // removal records, so it is only allowed while tracking is off, such as during
                    // graph construction. The handler is moved from the old collection to the new
                    // one so the old instance no longer drives fixups.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_measures != null)
                    {
                        _measures.CollectionChanged -= FixupMeasures;
                    }
                    _measures = value;
                    if (_measures != null)
                    {
                        _measures.CollectionChanged += FixupMeasures;
                    }
                    OnNavigationPropertyChanged("Measures");
                }
            }
        }
        private TrackableCollection<Measure> _measures;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Only scalar properties reach this method. An Unchanged or Modified entity becomes
        /// Modified, while Added and Deleted are kept, so editing a new row leaves it an insert.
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
        /// Navigation changes leave the state alone; they are captured instead by the original
        /// values and collection records kept in the fixup methods.
        /// </summary>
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

        /// <summary>
        /// Created lazily, so ChangeTracker is never null when read. Whichever tracker is attached,
        /// its ObjectStateChanging event is wired to this entity, and the setter unhooks the
        /// previous tracker so only the current one can clear the navigation properties.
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
        /// Moving to Deleted detaches the entity from its version and its measures, so the related
        /// entities stop referring to a deleted group.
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
        /// The serializer sets navigation properties and fills collections while this flag is true,
        /// which keeps the fixups from adding duplicates or recording changes for data that is only
        /// being loaded.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking starts only after the whole graph is in place, so the values just read become
        /// the baseline rather than recorded edits.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            ProductionEquipmentVersion = null;
            // Setting the reference to null runs the keys fixup only when tracking is enabled;
            // calling it here as well removes any stored foreign-key entry when tracking is off.
            FixupProductionEquipmentVersionKeys();
            Measures.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupProductionEquipmentVersion(ProductionEquipmentVersion previousValue)
        {
            // Returning here leaves both sides exactly as the serializer supplies them.
            if (IsDeserializing)
            {
                return;
            }

            // Removing from the old version first and checking Contains before adding keeps this
            // group in at most one version's MeasureGroups, with no duplicate entry.
            if (previousValue != null && previousValue.MeasureGroups.Contains(this))
            {
                previousValue.MeasureGroups.Remove(this);
            }

            if (ProductionEquipmentVersion != null)
            {
                if (!ProductionEquipmentVersion.MeasureGroups.Contains(this))
                {
                    ProductionEquipmentVersion.MeasureGroups.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its recorded original removes the record, since
                // nothing is left to save. Example: original version A, set to B records A; set
                // back to A, OriginalValues holds A, which equals the current value, so the entry
                // is dropped.
                if (ChangeTracker.OriginalValues.ContainsKey("ProductionEquipmentVersion")
                    && (ChangeTracker.OriginalValues["ProductionEquipmentVersion"] == ProductionEquipmentVersion))
                {
                    ChangeTracker.OriginalValues.Remove("ProductionEquipmentVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipmentVersion", previousValue);
                }
                // A newly attached version that is not yet tracked starts tracking, so later edits
                // on it are recorded too.
                if (ProductionEquipmentVersion != null && !ProductionEquipmentVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProductionEquipmentVersion.StartTracking();
                }
                FixupProductionEquipmentVersionKeys();
            }
        }

        /// <summary>
        /// An ExtendedProperties entry under this name holds a stored version Id. It is recorded as
        /// an original value only when it no longer matches the current reference, and it is
        /// removed in every case. Example: stored 5, new version Id 7 records 5; new version Id 5
        /// records nothing.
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

        private void FixupMeasures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Each added measure is pointed at this group; when this group is tracked, the item
            // starts tracking and the addition is recorded.
            if (e.NewItems != null)
            {
                foreach (Measure item in e.NewItems)
                {
                    item.MeasureGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Measures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Measure item in e.OldItems)
                {
                    // The back reference is cleared only if it still points here, so a measure
                    // already moved to another group keeps its new group.
                    if (ReferenceEquals(item.MeasureGroup, this))
                    {
                        item.MeasureGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Measures", item);
                    }
                }
            }
        }

        #endregion
    }
}
