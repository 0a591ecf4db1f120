/*
 * Holds a firmware record with scalar fields and a many-to-many link to FirmwareSetVersion
 * objects, as a serializable, change-tracked entity. Adding or removing items in
 * FirmwareSetVersions raises CollectionChanged. The handler then puts this firmware into, or takes
 * it out of, each item's Firmwares collection. When tracking is on, the handler also starts
 * tracking added items and records each addition or removal. Scalar setters mark the object
 * Modified unless it is Added or Deleted. Fixups are skipped while deserializing, tracking is
 * enabled when deserialization completes, and a move to Deleted clears the collection.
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
    /// A firmware version of one of the relay processors.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(FirmwareSetVersion))]
    public class Firmware : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key column: once tracking is on, the key can change only in the Added state, and any
        /// other state makes the setter throw.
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
        /// Strings are compared by value, so assigning equal text fires no event and does not mark
        /// the object Modified.
        /// </summary>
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
        /// Any distinct integer is stored, including zero or negative values, because no range is
        /// checked here.
        /// </summary>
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
        public string InternalVersion
        {
            get { return _internalVersion; }
            set
            {
                if (_internalVersion != value)
                {
                    _internalVersion = value;
                    OnPropertyChanged("InternalVersion");
                }
            }
        }
        private string _internalVersion;

        [DataMember]
        public bool IsVector
        {
            get { return _isVector; }
            set
            {
                if (_isVector != value)
                {
                    _isVector = value;
                    OnPropertyChanged("IsVector");
                }
            }
        }
        private bool _isVector;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Created lazily with the fixup handler attached, so items added through the getter are
        /// fixed up without any setter call. Replacing the whole collection is allowed only while
        /// tracking is off. The handler moves from the old collection to the new one, but items
        /// already in the new collection raise no change and are not fixed up.
        /// </summary>
        [DataMember]
        public TrackableCollection<FirmwareSetVersion> FirmwareSetVersions
        {
            get
            {
                if (_firmwareSetVersions == null)
                {
                    _firmwareSetVersions = new TrackableCollection<FirmwareSetVersion>();
                    _firmwareSetVersions.CollectionChanged += FixupFirmwareSetVersions;
                }
                return _firmwareSetVersions;
            }
            set
            {
                if (!ReferenceEquals(_firmwareSetVersions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_firmwareSetVersions != null)
                    {
                        _firmwareSetVersions.CollectionChanged -= FixupFirmwareSetVersions;
                    }
                    _firmwareSetVersions = value;
                    if (_firmwareSetVersions != null)
                    {
                        _firmwareSetVersions.CollectionChanged += FixupFirmwareSetVersions;
                    }
                    OnNavigationPropertyChanged("FirmwareSetVersions");
                }
            }
        }
        private TrackableCollection<FirmwareSetVersion> _firmwareSetVersions;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// An Added or Deleted firmware keeps its state, and any other state turns Modified even
        /// when tracking is off.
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
        /// Replacing the collection only notifies listeners, because membership changes are
        /// recorded per item by the collection handler.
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
        /// The getter creates and subscribes a tracker on first use. The setter unsubscribes the
        /// old tracker before subscribing the new one, so a replaced tracker stops calling back.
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
        /// On a move to Deleted the collection is cleared, and updating the versions is left to the
        /// collection handler for whatever items it reports removed.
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
        /// While this is set, collection changes made by the serializer skip the fixup handler.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking is enabled only after the collection and scalars are loaded, so loading is not
        /// recorded as additions.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            FirmwareSetVersions.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Handles NewItems and then OldItems, so a replacement that reports both updates the added
        /// and the removed version.
        /// </summary>
        private void FixupFirmwareSetVersions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (FirmwareSetVersion item in e.NewItems)
                {
                    // Adds only when missing, so handling the same version twice leaves one entry
                    // in its Firmwares.
                    if (!item.Firmwares.Contains(this))
                    {
                        item.Firmwares.Add(this);
                    }
                    // With tracking on, an untracked version is started before the addition is
                    // recorded, so the recorded item is itself tracked.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FirmwareSetVersions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (FirmwareSetVersion item in e.OldItems)
                {
                    // Removed versions are not started on tracking, and only the removal from this
                    // side is recorded.
                    if (item.Firmwares.Contains(this))
                    {
                        item.Firmwares.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("FirmwareSetVersions", item);
                    }
                }
            }
        }

        #endregion
    }
}
