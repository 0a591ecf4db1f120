/*
 * Holds one decoded value's byte range within a read reply together with the operation that
 * decodes it, and keeps a change record for both. Scalar setters go through OnPropertyChanged,
 * which marks the tracker Modified and raises PropertyChanged. The operation setter instead runs
 * FixupSiComModbusMapOperation, which records the replaced reference in the tracker's original
 * values and calls StartTracking on the new operation when its own tracking is off. The tracker is
 * created on demand, and its ObjectStateChanging event is wired so that a move to Deleted detaches
 * the operation. During deserialization IsDeserializing makes the fixup return early, and tracking
 * is switched on once the object is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Entities
{
    /// <summary>
    /// One value of a read reply: the bytes from FirstBytePosition to LastBytePosition of the data, decoded by the operation.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(SiComModbusMapOperation))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class SiComModbusMapCommandReadStream: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private int _firstBytePosition;
        private int _lastBytePosition;
        private SiComModbusMapOperation _siComModbusMapOperation;

        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Id is the key, so it may change only while tracking is off or the record is
                    // still Added; any other change throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
            
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
    
        [DataMember]
        public int FirstBytePosition
        {
            get { return _firstBytePosition; }
            set
            {
                // Assigning the value already held does nothing, so no event fires and an
                // Unchanged record stays Unchanged.
                if (_firstBytePosition != value)
                {
                    _firstBytePosition = value;
                    OnPropertyChanged("FirstBytePosition");
                }
            }
        }
    
        [DataMember]
        public int LastBytePosition
        {
            get { return _lastBytePosition; }
            set
            {
                if (_lastBytePosition != value)
                {
                    _lastBytePosition = value;
                    OnPropertyChanged("LastBytePosition");
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public SiComModbusMapOperation SiComModbusMapOperation
        {
            get { return _siComModbusMapOperation; }
            set
            {
                // Compared by reference, so assigning the same operation instance skips both the
                // fixup and the event.
                if (!ReferenceEquals(_siComModbusMapOperation, value))
                {
                    // The old reference must be captured before the field is overwritten, because
                    // the fixup records it as the original value.
                    var previousValue = _siComModbusMapOperation;
                    _siComModbusMapOperation = value;
                    FixupSiComModbusMapOperation(previousValue);
                    // Goes through the navigation variant, which leaves the tracker state alone;
                    // the change is kept as an original value rather than as a Modified state.
                    OnNavigationPropertyChanged("SiComModbusMapOperation");
                }
            }
        }

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted states are kept; any other state becomes Modified.
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // The state is set before the event is raised, so a handler that reads
            // ChangeTracker.State already sees Modified.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Declared explicitly, so subscribers reach it only through an INotifyPropertyChanged
        /// reference; both accessors forward to the private _propertyChanged.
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
                // Created lazily on the first read, including the read inside OnPropertyChanged,
                // and hooked up at once so that a Deleted transition on it clears the operation.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one; assigning null leaves
                // the field null, and the next read builds a fresh tracker.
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

        #endregion

        #region Association Fixup
    
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Runs before the serializer fills the members, so setters invoked while reading skip the
        /// fixup.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after the whole object is read; this goes through the getter,
            // so a tracker is created if none came in the stream.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Setting through the property runs the fixup, so with tracking on the detached
            // operation is recorded as the original. The key fixup then runs again because the
            // setter's fixup skips it while tracking is off.
            SiComModbusMapOperation = null;
            FixupSiComModbusMapOperationKeys();
        }
        
        private void FixupSiComModbusMapOperation(SiComModbusMapOperation previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting back the recorded original undoes the change: after A is replaced by B,
                // A is stored; assigning A again finds it and removes the entry, leaving no
                // recorded change.
                if (ChangeTracker.OriginalValues.ContainsKey("SiComModbusMapOperation")
                    && (ChangeTracker.OriginalValues["SiComModbusMapOperation"] == SiComModbusMapOperation))
                {
                    ChangeTracker.OriginalValues.Remove("SiComModbusMapOperation");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SiComModbusMapOperation", previousValue);
                }
                // A newly linked operation whose own tracking is off gets StartTracking called on
                // it before the key fixup runs.
                if (SiComModbusMapOperation != null && !SiComModbusMapOperation.ChangeTracker.ChangeTrackingEnabled)
                {
                    SiComModbusMapOperation.StartTracking();
                }
                FixupSiComModbusMapOperationKeys();
            }
        }
        
        private void FixupSiComModbusMapOperationKeys()
        {
            // A "SiComModbusMapOperation.Id" entry holds a key value kept apart from the object.
            // If no operation is set or its Id differs, that value is recorded as an original;
            // either way the entry is removed, so it counts once. With a stored 5, a new operation
            // with Id 7 records 5, while one with Id 5 records nothing.
            if (ChangeTracker.ExtendedProperties.ContainsKey("SiComModbusMapOperation.Id"))
            {
                if (SiComModbusMapOperation == null || !Equals(ChangeTracker.ExtendedProperties["SiComModbusMapOperation.Id"], SiComModbusMapOperation.Id))
                {
                    ChangeTracker.RecordOriginalValue("SiComModbusMapOperation.Id", ChangeTracker.ExtendedProperties["SiComModbusMapOperation.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SiComModbusMapOperation.Id");
            }
        }

        #endregion

    }
}
