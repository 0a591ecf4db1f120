/*
 * Holds the generation record of the definitions database: a key, an optional last generation
 * time, a status text and a version text, with no links to other entities. It follows the same
 * self-tracking pattern as the other entities here. Setters notify only on a real change, scalar
 * changes move the lazily created tracker to Modified unless it is Added or Deleted, and
 * deserialization ends by enabling tracking.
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
    /// Version record of the definitions database.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DataBase : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: with tracking on and the state anything but Added, a different value
        /// throws. An equal value is ignored before that check is reached.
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
        /// The nullable comparison is lifted. Null to null counts as equal and raises nothing,
        /// while null to a date, or a date to null, counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> LastGeneration
        {
            get { return _lastGeneration; }
            set
            {
                if (_lastGeneration != value)
                {
                    _lastGeneration = value;
                    OnPropertyChanged("LastGeneration");
                }
            }
        }
        private Nullable<System.DateTime> _lastGeneration;

        /// <summary>
        /// Strings compare by value, so assigning an equal text held in a different instance does
        /// not mark the entity Modified.
        /// </summary>
        [DataMember]
        public string Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private string _status;

        [DataMember]
        public string Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    _version = value;
                    OnPropertyChanged("Version");
                }
            }
        }
        private string _version;

        #endregion

        #region Navigation Properties

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Only scalar setters call this, so every change here can alter the tracked state, apart
        /// from an entity that is Added or Deleted.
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

        /// <summary>
        /// Implemented explicitly, so subscribers must attach through the INotifyPropertyChanged
        /// interface.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Created and hooked on first read if nothing has been assigned. A replacement tracker is
        /// hooked in place of the old one, so only the current tracker's state changes reach this
        /// entity.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Sets a flag that this class does not read itself; it stays protected for derived code.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Reading ChangeTracker creates a tracker if none was serialized, so every deserialized
        /// record ends with tracking enabled.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Left empty because the entity has no navigation properties, so a move to Deleted changes
        /// nothing else here.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }
}
