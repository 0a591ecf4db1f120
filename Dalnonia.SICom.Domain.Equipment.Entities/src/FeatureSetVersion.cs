/*
 * Holds one version of a feature set as a change-tracked data-contract entity: three version
 * numbers, a creation date, two child collections and a parent FeatureSet reference. Scalar
 * setters go through OnPropertyChanged, which moves the tracker to Modified. Navigation setters
 * and collection events go through fixup methods that keep the other side of each relation
 * pointing back here and, while tracking is enabled, record additions, removals and original
 * values in the entity's ObjectChangeTracker. During deserialization the three fixup handlers
 * return early, and OnDeserializedMethod then switches tracking on. A tracker state change to
 * Deleted empties all navigation properties.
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
    /// A version of a feature set.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProductionEquipmentVersion))]
    [KnownType(typeof(Feature))]
    [KnownType(typeof(FeatureSet))]
    public class FeatureSetVersion : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Part of the key: once tracking is enabled, only an Added entity may change it. For
        /// example, a tracked Unchanged entity with Id 5 throws on being set to 6, while an
        /// untracked or Added one takes the new value and goes through OnPropertyChanged.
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

        /// <summary>
        /// Like the other scalar properties, writing the same value does nothing. A different value
        /// goes through OnPropertyChanged, so setting LargerVersion from 2 to 3 on an Unchanged
        /// entity leaves it Modified.
        /// </summary>
        [DataMember]
        public int LargerVersion
        {
            get { return _largerVersion; }
            set
            {
                if (_largerVersion != value)
                {
                    _largerVersion = value;
                    OnPropertyChanged("LargerVersion");
                }
            }
        }
        private int _largerVersion;

        [DataMember]
        public int SmallVersion
        {
            get { return _smallVersion; }
            set
            {
                if (_smallVersion != value)
                {
                    _smallVersion = value;
                    OnPropertyChanged("SmallVersion");
                }
            }
        }
        private int _smallVersion;

        [DataMember]
        public int FixVersion
        {
            get { return _fixVersion; }
            set
            {
                if (_fixVersion != value)
                {
                    _fixVersion = value;
                    OnPropertyChanged("FixVersion");
                }
            }
        }
        private int _fixVersion;

        [DataMember]
        public System.DateTime CreationDate
        {
            get { return _creationDate; }
            set
            {
                if (_creationDate != value)
                {
                    _creationDate = value;
                    OnPropertyChanged("CreationDate");
                }
            }
        }
        private System.DateTime _creationDate;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Created on first read with FixupProductionEquipmentVersions attached, so changes to the
        /// collection reach that handler; reading the property never returns null.
        /// </summary>
        [DataMember]
        public TrackableCollection<ProductionEquipmentVersion> ProductionEquipmentVersions
        {
            get
            {
                if (_productionEquipmentVersions == null)
                {
                    _productionEquipmentVersions = new TrackableCollection<ProductionEquipmentVersion>();
                    _productionEquipmentVersions.CollectionChanged += FixupProductionEquipmentVersions;
                }
                return _productionEquipmentVersions;
            }
            // Replacing the whole collection is allowed only while tracking is off. The handler
            // moves from the old collection to the new one, and items already inside the new
            // collection raise no change event, so no fixup runs for them. Assigning null is
            // accepted, and the next read then creates an empty collection.
            set
            {
                if (!ReferenceEquals(_productionEquipmentVersions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_productionEquipmentVersions != null)
                    {
                        _productionEquipmentVersions.CollectionChanged -= FixupProductionEquipmentVersions;
                    }
                    _productionEquipmentVersions = value;
                    if (_productionEquipmentVersions != null)
                    {
                        _productionEquipmentVersions.CollectionChanged += FixupProductionEquipmentVersions;
                    }
                    OnNavigationPropertyChanged("ProductionEquipmentVersions");
                }
            }
        }
        private TrackableCollection<ProductionEquipmentVersion> _productionEquipmentVersions;

        [DataMember]
        public TrackableCollection<Feature> Features
        {
            get
            {
                if (_features == null)
                {
                    _features = new TrackableCollection<Feature>();
                    _features.CollectionChanged += FixupFeatures;
                }
                return _features;
            }
            set
            {
                if (!ReferenceEquals(_features, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_features != null)
                    {
                        _features.CollectionChanged -= FixupFeatures;
                    }
                    _features = value;
                    if (_features != null)
                    {
                        _features.CollectionChanged += FixupFeatures;
                    }
                    OnNavigationPropertyChanged("Features");
                }
            }
        }
        private TrackableCollection<Feature> _features;

        /// <summary>
        /// Parent reference; the field is written before FixupFeatureSet runs, so the fixup reads
        /// the new parent through the property and gets the old one as its argument.
        /// </summary>
        [DataMember]
        public FeatureSet FeatureSet
        {
            get { return _featureSet; }
            set
            {
                if (!ReferenceEquals(_featureSet, value))
                {
                    var previousValue = _featureSet;
                    _featureSet = value;
                    FixupFeatureSet(previousValue);
                    OnNavigationPropertyChanged("FeatureSet");
                }
            }
        }
        private FeatureSet _featureSet;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Used by scalar setters: any state other than Added or Deleted becomes Modified, so an
        /// Added entity stays Added and a Deleted one stays Deleted; listeners are then told the
        /// property name.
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
        /// Navigation changes only notify listeners and leave the state alone; their tracking is
        /// done by the fixup methods.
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
        /// Created lazily with the state-changing handler attached. The setter detaches the handler
        /// from the previous tracker and attaches it to the new one, so only the current tracker's
        /// Deleted transition clears this entity's relations.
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
        /// A move to Deleted empties both collections and drops the parent reference through
        /// ClearNavigationProperties.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True between the serializer's OnDeserializing and OnDeserialized callbacks; while it is
        /// set, the three fixup handlers return at once, so members filled in by the serializer are
        /// not linked back or recorded as changes.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Clears the flag and enables tracking, so fixups on later edits record additions,
        /// removals and original values.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Setting FeatureSet to null runs FixupFeatureSet, which calls FixupFeatureSetKeys itself
        /// when tracking is on; the explicit call afterwards also covers the untracked case.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ProductionEquipmentVersions.Clear();
            Features.Clear();
            FeatureSet = null;
            FixupFeatureSetKeys();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Handler for ProductionEquipmentVersions changes; it keeps each child's FeatureSetVersion
        /// in step with membership and, while tracking is on, records the change under that
        /// collection's name.
        /// </summary>
        private void FixupProductionEquipmentVersions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProductionEquipmentVersion item in e.NewItems)
                {
                    // Pointing the child back here keeps both sides of the relation consistent
                    // when only the collection was edited.
                    item.FeatureSetVersion = this;
                    // An untracked child gets StartTracking before the addition is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProductionEquipmentVersions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProductionEquipmentVersion item in e.OldItems)
                {
                    // The child's reference is cleared only if it still points here; a child that
                    // has already been given another FeatureSetVersion keeps it.
                    if (ReferenceEquals(item.FeatureSetVersion, this))
                    {
                        item.FeatureSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProductionEquipmentVersions", item);
                    }
                }
            }
        }

        private void FixupFeatures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Feature item in e.NewItems)
                {
                    item.FeatureSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Features", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Feature item in e.OldItems)
                {
                    if (ReferenceEquals(item.FeatureSetVersion, this))
                    {
                        item.FeatureSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Features", item);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the parent's FeatureSetVersions in step with this reference: this entity leaves
        /// the old parent's collection and joins the new one, with the Contains checks preventing a
        /// double add or the removal of an absent entry.
        /// </summary>
        private void FixupFeatureSet(FeatureSet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.FeatureSetVersions.Contains(this))
            {
                previousValue.FeatureSetVersions.Remove(this);
            }

            if (FeatureSet != null)
            {
                if (!FeatureSet.FeatureSetVersions.Contains(this))
                {
                    FeatureSet.FeatureSetVersions.Add(this);
                }
            }

            // Original-value bookkeeping: if the stored original is the new parent, the change has
            // been undone and the entry is dropped; otherwise previousValue is recorded. For
            // example, A to B asks the tracker to record A, and a later change from B back to A
            // finds A stored and removes the entry.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("FeatureSet")
                    && (ChangeTracker.OriginalValues["FeatureSet"] == FeatureSet))
                {
                    ChangeTracker.OriginalValues.Remove("FeatureSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FeatureSet", previousValue);
                }
                // A newly attached parent that is not yet tracked starts tracking, and then any
                // stored foreign key is reconciled.
                if (FeatureSet != null && !FeatureSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    FeatureSet.StartTracking();
                }
                FixupFeatureSetKeys();
            }
        }

        /// <summary>
        /// Reconciles a raw parent key kept in the tracker's ExtendedProperties under
        /// "FeatureSet.Id" with the current parent, then always removes it. With 7 stored and a
        /// parent of Id 9, or with no parent, 7 is recorded as the original "FeatureSet.Id"; with a
        /// parent of Id 7 the entry is just dropped.
        /// </summary>
        private void FixupFeatureSetKeys()
        {
            const string IdKeyName = "FeatureSet.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (FeatureSet == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], FeatureSet.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
