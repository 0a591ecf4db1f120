/*
 * Holds an IP range (Min, Max, Default) for one SettingItem, stored as long values, in a
 * serializable entity that tracks its own changes. Scalar setters go through OnPropertyChanged,
 * which marks the ChangeTracker as Modified unless the entity is Added or Deleted, then raises
 * PropertyChanged. Assigning SettingItem runs FixupSettingItem, which updates the SettingItem's
 * SettingItemRangeIp back-reference and records the previous reference while tracking is on.
 * Deserialization suspends the fixups through IsDeserializing and then enables tracking.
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
    /// IP address range of a setting item (addresses as numbers).
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(SettingItem))]
    public class SettingItemRangeIp : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property. While tracking is on and the state is anything but Added, a different
        /// value throws before anything is changed.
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
        /// The long type holds values above int.MaxValue (2147483647), such as 4294967295. The
        /// nullable != test treats two nulls as equal, so clearing a value that is already null
        /// raises nothing. The setters do not check that Min is no greater than Max, or that
        /// Default lies between them.
        /// </summary>
        [DataMember]
        public Nullable<long> Min
        {
            get { return _min; }
            set
            {
                if (_min != value)
                {
                    _min = value;
                    OnPropertyChanged("Min");
                }
            }
        }
        private Nullable<long> _min;

        [DataMember]
        public Nullable<long> Max
        {
            get { return _max; }
            set
            {
                if (_max != value)
                {
                    _max = value;
                    OnPropertyChanged("Max");
                }
            }
        }
        private Nullable<long> _max;

        [DataMember]
        public Nullable<long> Default
        {
            get { return _default; }
            set
            {
                if (_default != value)
                {
                    _default = value;
                    OnPropertyChanged("Default");
                }
            }
        }
        private Nullable<long> _default;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Stores the new reference before the fixup, so the fixup reads the new value from the
        /// property and the old one from previousValue. Assigning the same instance again is a
        /// no-op.
        /// </summary>
        [DataMember]
        public SettingItem SettingItem
        {
            get { return _settingItem; }
            set
            {
                if (!ReferenceEquals(_settingItem, value))
                {
                    var previousValue = _settingItem;
                    _settingItem = value;
                    FixupSettingItem(previousValue);
                    OnNavigationPropertyChanged("SettingItem");
                }
            }
        }
        private SettingItem _settingItem;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Leaves Added and Deleted alone, so editing a pending insert or delete does not turn it
        /// into an update.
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
        /// Created lazily and hooked to HandleObjectStateChanging. The setter moves that hook from
        /// the old tracker to the new one, and assigning null leaves a fresh tracker to be created
        /// on the next read.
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
        /// Moving to Deleted clears SettingItem through its setter, which also detaches the
        /// SettingItem's back-reference.
        /// </summary>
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

        /// <summary>
        /// Tracking starts only once every member is loaded, so the values set during
        /// deserialization are not recorded as changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            SettingItem = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// During deserialization this returns at once, because the stream restores both ends of
        /// the link itself.
        /// </summary>
        private void FixupSettingItem(SettingItem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The old SettingItem is cleared only if it still refers to this instance, and never
            // if it has since been given another range.
            if (previousValue != null && ReferenceEquals(previousValue.SettingItemRangeIp, this))
            {
                previousValue.SettingItemRangeIp = null;
            }

            if (SettingItem != null)
            {
                SettingItem.SettingItemRangeIp = this;
            }

            // If the stored original equals the current reference, the link is back to where it
            // started and the entry is removed. Otherwise previousValue is recorded as the
            // original.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItem")
                    && (ChangeTracker.OriginalValues["SettingItem"] == SettingItem))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingItem", previousValue);
                }
                // Tracking spreads to a linked SettingItem that is not yet tracked.
                if (SettingItem != null && !SettingItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItem.StartTracking();
                }
            }
        }

        #endregion
    }
}
