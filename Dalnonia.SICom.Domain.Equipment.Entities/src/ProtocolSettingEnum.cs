/*
 * Holds an enumeration record (key, name and Guid) together with two child collections, and keeps
 * it in step with a self-tracking change tracker and with the back references of its children.
 * Scalar setters raise PropertyChanged and mark the object Modified. Each child collection is
 * created on first read and wired to a fixup handler, which sets the child's back reference,
 * starts tracking on the child and records additions or removals in this object's tracker. During
 * data-contract deserialization the fixups are skipped, and tracking is switched on in
 * OnDeserialized. When the tracker moves to Deleted, both collections are cleared.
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
    /// An enumeration used by protocol setting items.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProtocolSettingItem))]
    [KnownType(typeof(ProtocolSettingEnumItem))]
    public class ProtocolSettingEnum : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key: once tracking is on, it may change only while the object is in the Added
        /// state, and any other state makes a different value throw; assigning the current value is
        /// a no-op and never throws, because equality is checked first.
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
                // String != compares the text ordinally, so assigning an equal string raises no
                // event and leaves the state alone.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;

        /// <summary>
        /// Unlike Id, Guid is not guarded by the tracker and can be changed in any state; it goes
        /// through OnPropertyChanged like Name.
        /// </summary>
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<ProtocolSettingItem> ProtocolSettingItems
        {
            get
            {
                // Created on first read so callers never see null; the fixup handler is attached
                // at creation, so even the first Add is fixed up.
                if (_protocolSettingItems == null)
                {
                    _protocolSettingItems = new TrackableCollection<ProtocolSettingItem>();
                    _protocolSettingItems.CollectionChanged += FixupProtocolSettingItems;
                }
                return _protocolSettingItems;
            }
            set
            {
                // Replacing the whole collection is allowed only while tracking is off; a tracked
                // object must be changed through Add and Remove so that each change reaches the
                // fixup handler and the tracker.
                if (!ReferenceEquals(_protocolSettingItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so edits to the
                    // old collection no longer touch this object.
                    if (_protocolSettingItems != null)
                    {
                        _protocolSettingItems.CollectionChanged -= FixupProtocolSettingItems;
                    }
                    _protocolSettingItems = value;
                    if (_protocolSettingItems != null)
                    {
                        _protocolSettingItems.CollectionChanged += FixupProtocolSettingItems;
                    }
                    // Only PropertyChanged is raised; replacing a collection does not mark the
                    // object Modified.
                    OnNavigationPropertyChanged("ProtocolSettingItems");
                }
            }
        }
        private TrackableCollection<ProtocolSettingItem> _protocolSettingItems;

        /// <summary>
        /// Same lazy creation and replacement rules as ProtocolSettingItems, wired to
        /// FixupProtocolSettingEnumItems.
        /// </summary>
        [DataMember]
        public TrackableCollection<ProtocolSettingEnumItem> ProtocolSettingEnumItems
        {
            get
            {
                if (_protocolSettingEnumItems == null)
                {
                    _protocolSettingEnumItems = new TrackableCollection<ProtocolSettingEnumItem>();
                    _protocolSettingEnumItems.CollectionChanged += FixupProtocolSettingEnumItems;
                }
                return _protocolSettingEnumItems;
            }
            set
            {
                if (!ReferenceEquals(_protocolSettingEnumItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_protocolSettingEnumItems != null)
                    {
                        _protocolSettingEnumItems.CollectionChanged -= FixupProtocolSettingEnumItems;
                    }
                    _protocolSettingEnumItems = value;
                    if (_protocolSettingEnumItems != null)
                    {
                        _protocolSettingEnumItems.CollectionChanged += FixupProtocolSettingEnumItems;
                    }
                    OnNavigationPropertyChanged("ProtocolSettingEnumItems");
                }
            }
        }
        private TrackableCollection<ProtocolSettingEnumItem> _protocolSettingEnumItems;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Scalar changes move the state to Modified from any state except Added and Deleted, which
        /// are kept. For example, renaming an object that is not Added or Deleted makes it Modified
        /// and then raises PropertyChanged with "Name".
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
        /// Navigation changes only notify listeners and leave the state alone, because collection
        /// edits are recorded through RecordAdditionToCollectionProperties and
        /// RecordRemovalFromCollectionProperties instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implemented explicitly over a private backing event, so subscribers must go through
        /// INotifyPropertyChanged.
        /// </summary>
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
        /// Runs as the tracker's state is about to change; moving to Deleted empties both child
        /// collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True between OnDeserializing and OnDeserialized; both fixup handlers check it and return
        /// at once while it is set.
        /// </summary>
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
            // Tracking is switched on only here, after every member has been read.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Empties the collections in place rather than replacing them, since the collection
        /// setters throw while tracking is on.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ProtocolSettingItems.Clear();
            ProtocolSettingEnumItems.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps each ProtocolSettingItem's back reference in step with this collection. When
        /// tracking is on, it also starts tracking on each added item that is not yet tracked and
        /// records every addition or removal under "ProtocolSettingItems".
        /// </summary>
        private void FixupProtocolSettingItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Skipped during deserialization, so filling the collection from data neither rewrites
            // back references nor records additions.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProtocolSettingItem item in e.NewItems)
                {
                    item.ProtocolSettingEnum = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProtocolSettingItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProtocolSettingItem item in e.OldItems)
                {
                    // The back reference is cleared only if it still points here, so an item that
                    // has already been given another parent keeps it.
                    if (ReferenceEquals(item.ProtocolSettingEnum, this))
                    {
                        item.ProtocolSettingEnum = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProtocolSettingItems", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as FixupProtocolSettingItems, applied to enum items and recorded under
        /// "ProtocolSettingEnumItems".
        /// </summary>
        private void FixupProtocolSettingEnumItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProtocolSettingEnumItem item in e.NewItems)
                {
                    // Assigning the back reference runs the item's own fixup, whose Contains check
                    // stops it from adding the item to this collection a second time.
                    item.ProtocolSettingEnum = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProtocolSettingEnumItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProtocolSettingEnumItem item in e.OldItems)
                {
                    // When an item is moved to another enumeration, its setter assigns the new
                    // parent first and only then removes it from this collection. This check
                    // therefore finds a different parent and leaves the new link intact.
                    if (ReferenceEquals(item.ProtocolSettingEnum, this))
                    {
                        item.ProtocolSettingEnum = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProtocolSettingEnumItems", item);
                    }
                }
            }
        }

        #endregion
    }
}
