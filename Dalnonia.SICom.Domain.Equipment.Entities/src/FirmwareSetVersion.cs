/*
 * Keeps one version of a firmware set as a self-tracking entity: three integer version parts and a
 * creation date, a many-to-many link to Firmware, a list of FirmwareCombination items and a single
 * FirmwareSet owner. Scalar setters raise PropertyChanged and mark the ChangeTracker Modified.
 * Navigation setters and collection CollectionChanged handlers run fixup methods that write the
 * matching link on the other entity and, while tracking is enabled, record additions, removals and
 * original values. Fixups pause between the deserialization callbacks, tracking starts when
 * deserialization ends, and a change to the Deleted state clears every link.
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
    /// A version of a firmware set.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Firmware))]
    [KnownType(typeof(FirmwareCombination))]
    [KnownType(typeof(FirmwareSet))]
    public class FirmwareSetVersion : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: once tracking is on, it can change only while the state is Added,
        /// otherwise the setter throws; assigning the current value does nothing and raises
        /// nothing, so it never throws.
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
        /// One of three integer version parts alongside SmallVersion and FixVersion; none is
        /// range-checked, and each setter raises a change only when the value differs, which
        /// through OnPropertyChanged also moves an Unchanged entity to Modified.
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

        /// <summary>
        /// Compared with DateTime equality, which looks at ticks and ignores Kind, so the same
        /// ticks with a different Kind raise no change; nothing here fills this in automatically.
        /// </summary>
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

        [DataMember]
        public TrackableCollection<Firmware> Firmwares
        {
            get
            {
                // Created lazily and subscribed to FixupFirmwares at once, so the getter never
                // returns null and every later add or remove is mirrored onto the Firmware side.
                if (_firmwares == null)
                {
                    _firmwares = new TrackableCollection<Firmware>();
                    _firmwares.CollectionChanged += FixupFirmwares;
                }
                return _firmwares;
            }
            set
            {
                // Swapping the whole collection is allowed only with tracking off; the old
                // collection is unhooked so its later changes no longer reach this entity, items
                // already in the new collection are not fixed up by the swap, and null makes the
                // next read create an empty collection.
                if (!ReferenceEquals(_firmwares, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_firmwares != null)
                    {
                        _firmwares.CollectionChanged -= FixupFirmwares;
                    }
                    _firmwares = value;
                    if (_firmwares != null)
                    {
                        _firmwares.CollectionChanged += FixupFirmwares;
                    }
                    OnNavigationPropertyChanged("Firmwares");
                }
            }
        }
        private TrackableCollection<Firmware> _firmwares;

        [DataMember]
        public TrackableCollection<FirmwareCombination> FirmareCombinations
        {
            get
            {
                // Same lazy pattern as Firmwares, but each combination holds a single back
                // reference through its FirmwareSetVersion property instead of a collection.
                if (_firmareCombinations == null)
                {
                    _firmareCombinations = new TrackableCollection<FirmwareCombination>();
                    _firmareCombinations.CollectionChanged += FixupFirmareCombinations;
                }
                return _firmareCombinations;
            }
            set
            {
                if (!ReferenceEquals(_firmareCombinations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_firmareCombinations != null)
                    {
                        _firmareCombinations.CollectionChanged -= FixupFirmareCombinations;
                    }
                    _firmareCombinations = value;
                    if (_firmareCombinations != null)
                    {
                        _firmareCombinations.CollectionChanged += FixupFirmareCombinations;
                    }
                    OnNavigationPropertyChanged("FirmareCombinations");
                }
            }
        }
        private TrackableCollection<FirmwareCombination> _firmareCombinations;

        [DataMember]
        public FirmwareSet FirmwareSet
        {
            get { return _firmwareSet; }
            set
            {
                if (!ReferenceEquals(_firmwareSet, value))
                {
                    // The old value is kept so FixupFirmwareSet can take this version out of the
                    // previous set's FirmwareSetVersions; the ReferenceEquals check makes
                    // reassigning the same instance a no-op.
                    var previousValue = _firmwareSet;
                    _firmwareSet = value;
                    FixupFirmwareSet(previousValue);
                    OnNavigationPropertyChanged("FirmwareSet");
                }
            }
        }
        private FirmwareSet _firmwareSet;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted stay as they are, while Unchanged or Modified become Modified;
            // e.g. an Unchanged entity whose FixVersion goes from 2 to 3 ends up Modified, while a
            // new Added one stays Added.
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
        /// Navigation changes only notify and leave the state alone; the fixup methods record them
        /// as collection or original-value entries instead.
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

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created on first access, so this never yields null; the setter moves the
            // state-change subscription from the old tracker to the new one, so a tracker supplied
            // by deserialization or by a caller still clears links on Deleted.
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
            // Entering Deleted detaches this version from its firmwares, combinations and set
            // through ClearNavigationProperties; other state changes are ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// IsDeserializing stays true from this callback until OnDeserializedMethod; every fixup
        /// handler returns early meanwhile, so the serializer filling collections and references
        /// writes no back links and records no changes.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is turned on only after the flag is cleared, so a deserialized entity
            // starts tracked, and from then on an Id change throws unless the state is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Firmwares.Clear();
            FirmareCombinations.Clear();
            // Setting FirmwareSet to null runs FixupFirmwareSet, which removes this version from
            // the old set's FirmwareSetVersions.
            FirmwareSet = null;
            // Called here as well because FixupFirmwareSet reaches it only while tracking is
            // enabled; with no set, any leftover stored key is recorded as an original value and
            // dropped.
            FixupFirmwareSetKeys();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Mirrors the many-to-many link: each added Firmware gets this version in its
        /// FirmwareSetVersions and each removed one loses it; the Contains checks avoid adding a
        /// duplicate or removing an absent entry.
        /// </summary>
        private void FixupFirmwares(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Firmware item in e.NewItems)
                {
                    if (!item.FirmwareSetVersions.Contains(this))
                    {
                        item.FirmwareSetVersions.Add(this);
                    }
                    // With tracking on, an untracked item has StartTracking called first, then the
                    // addition is recorded under the name "Firmwares".
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Firmwares", item);
                    }
                }
            }

            // A Replace notification carries both NewItems and OldItems, so both blocks can run
            // for one event; removals are recorded only while tracking is on.
            if (e.OldItems != null)
            {
                foreach (Firmware item in e.OldItems)
                {
                    if (item.FirmwareSetVersions.Contains(this))
                    {
                        item.FirmwareSetVersions.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Firmwares", item);
                    }
                }
            }
        }

        private void FixupFirmareCombinations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (FirmwareCombination item in e.NewItems)
                {
                    // Assigning item.FirmwareSetVersion points the combination's single back
                    // reference at this version, even if it pointed at another one before.
                    item.FirmwareSetVersion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FirmareCombinations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (FirmwareCombination item in e.OldItems)
                {
                    // The back reference is cleared only if it still points here, so a combination
                    // already moved to another version keeps its new link.
                    if (ReferenceEquals(item.FirmwareSetVersion, this))
                    {
                        item.FirmwareSetVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("FirmareCombinations", item);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the field holds the new value: removes this version from the previous set's
        /// list, adds it to the new set's list if missing, and while tracking records the original
        /// value, starts tracking the new set and settles the stored key.
        /// </summary>
        private void FixupFirmwareSet(FirmwareSet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.FirmwareSetVersions.Contains(this))
            {
                previousValue.FirmwareSetVersions.Remove(this);
            }

            if (FirmwareSet != null)
            {
                if (!FirmwareSet.FirmwareSetVersions.Contains(this))
                {
                    FirmwareSet.FirmwareSetVersions.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its recorded original cancels the change: loaded
                // with set A, assigning B records A as original, then assigning A again finds the
                // stored value equal to the current one and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("FirmwareSet")
                    && (ChangeTracker.OriginalValues["FirmwareSet"] == FirmwareSet))
                {
                    ChangeTracker.OriginalValues.Remove("FirmwareSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FirmwareSet", previousValue);
                }
                if (FirmwareSet != null && !FirmwareSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    FirmwareSet.StartTracking();
                }
                FixupFirmwareSetKeys();
            }
        }

        /// <summary>
        /// Settles a "FirmwareSet.Id" value kept in ExtendedProperties: with no set now, or a set
        /// whose Id differs, the stored value is recorded as an original value, and the entry is
        /// removed either way so it is handled once. E.g. stored 7 and new set Id 9 records 7; new
        /// set Id 7 only drops it.
        /// </summary>
        private void FixupFirmwareSetKeys()
        {
            const string IdKeyName = "FirmwareSet.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (FirmwareSet == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], FirmwareSet.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
