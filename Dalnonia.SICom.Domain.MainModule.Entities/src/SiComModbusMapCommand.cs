/*
 * Holds a Modbus command keyed by Id. It has a name, a description, four nullable bytes for
 * register address and quantity, a nullable byte count, references to one function and one
 * operation, and a collection of read streams, and it tracks its own changes. Scalar setters mark
 * the record Modified through OnPropertyChanged. Reference setters store the new value, then run a
 * fixup that records or drops the original reference and settles any key held in
 * ExtendedProperties, then raise PropertyChanged. Read streams added or removed while tracking are
 * recorded. A move to Deleted clears all three associations, and deserialization turns tracking on
 * at its end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Entities
{
    /// <summary>
    /// A Modbus command of the main map, found by name: the register address and quantity, the function, the write operation and the streams a read reply is cut into.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(SiComModbusMapFunction))]
    [KnownType(typeof(SiComModbusMapOperation))]
    [KnownType(typeof(SiComModbusMapCommandReadStream))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class SiComModbusMapCommand: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private string _description;
        /// <summary>
        /// Address and quantity are stored as separate nullable bytes. Nothing here joins a high
        /// and low pair or requires both halves to be set.
        /// </summary>
        private byte? _addrHigh;
        private byte? _addrLow;
        private byte? _numHigh;
        private byte? _numLow;
        private Nullable<int> _numBytes;
        private SiComModbusMapFunction _siComModbusMapFunction;
        private SiComModbusMapOperation _siComModbusMapOperation;
        private TrackableCollection<SiComModbusMapCommandReadStream> _siComModbusMapCommandReadStreams;

        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Unchanged values return early, so reassigning the same Id never throws.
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
        public byte? AddrHigh
        {
            get { return _addrHigh; }
            set
            {
                // The byte? comparison is lifted, so null and 0 are different. Setting 0 on an
                // unset AddrHigh counts as a change and marks the record Modified, while null to
                // null does nothing.
                if (_addrHigh != value)
                {
                    _addrHigh = value;
                    OnPropertyChanged("AddrHigh");
                }
            }
        }
    
        [DataMember]
        public byte? AddrLow
        {
            get { return _addrLow; }
            set
            {
                if (_addrLow != value)
                {
                    _addrLow = value;
                    OnPropertyChanged("AddrLow");
                }
            }
        }
    
        [DataMember]
        public byte? NumHigh
        {
            get { return _numHigh; }
            set
            {
                if (_numHigh != value)
                {
                    _numHigh = value;
                    OnPropertyChanged("NumHigh");
                }
            }
        }
    
        [DataMember]
        public byte? NumLow
        {
            get { return _numLow; }
            set
            {
                if (_numLow != value)
                {
                    _numLow = value;
                    OnPropertyChanged("NumLow");
                }
            }
        }
    
        [DataMember]
        public Nullable<int> NumBytes
        {
            get { return _numBytes; }
            set
            {
                // Same lifted comparison as the byte fields: going from null to 0 is a change, and
                // going from 5 to 5 is not.
                if (_numBytes != value)
                {
                    _numBytes = value;
                    OnPropertyChanged("NumBytes");
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public SiComModbusMapFunction SiComModbusMapFunction
        {
            get { return _siComModbusMapFunction; }
            set
            {
                // The comparison is by reference. A different object with the same Id still counts
                // as a change and goes through the fixup.
                if (!ReferenceEquals(_siComModbusMapFunction, value))
                {
                    // The field is set before the fixup runs, because FixupSiComModbusMapFunction
                    // reads the new value through the property and receives the old one as its
                    // argument.
                    var previousValue = _siComModbusMapFunction;
                    _siComModbusMapFunction = value;
                    FixupSiComModbusMapFunction(previousValue);
                    OnNavigationPropertyChanged("SiComModbusMapFunction");
                }
            }
        }
    
        [DataMember]
        public SiComModbusMapOperation SiComModbusMapOperation
        {
            get { return _siComModbusMapOperation; }
            set
            {
                // Same order as the function setter: store the value, fix up with the previous
                // value, then notify.
                if (!ReferenceEquals(_siComModbusMapOperation, value))
                {
                    var previousValue = _siComModbusMapOperation;
                    _siComModbusMapOperation = value;
                    FixupSiComModbusMapOperation(previousValue);
                    OnNavigationPropertyChanged("SiComModbusMapOperation");
                }
            }
        }
    
        [DataMember]
        public TrackableCollection<SiComModbusMapCommandReadStream> SiComModbusMapCommandReadStreams
        {
            get
            {
                // The collection is created on first read with its fixup handler attached.
                if (_siComModbusMapCommandReadStreams == null)
                {
                    _siComModbusMapCommandReadStreams = new TrackableCollection<SiComModbusMapCommandReadStream>();
                    _siComModbusMapCommandReadStreams.CollectionChanged += FixupSiComModbusMapCommandReadStreams;
                }
                return _siComModbusMapCommandReadStreams;
            }
            set
            {
                if (!ReferenceEquals(_siComModbusMapCommandReadStreams, value))
                {
                    // While tracking, items must be added to or removed from the existing
                    // collection so each change is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves to the new collection, so events from the old one stop
                    // reaching this command. Null is allowed, and the getter later rebuilds an
                    // empty collection.
                    if (_siComModbusMapCommandReadStreams != null)
                    {
                        _siComModbusMapCommandReadStreams.CollectionChanged -= FixupSiComModbusMapCommandReadStreams;
                    }
                    _siComModbusMapCommandReadStreams = value;
                    if (_siComModbusMapCommandReadStreams != null)
                    {
                        _siComModbusMapCommandReadStreams.CollectionChanged += FixupSiComModbusMapCommandReadStreams;
                    }
                    OnNavigationPropertyChanged("SiComModbusMapCommandReadStreams");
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
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            // Reference changes raise PropertyChanged without marking the record Modified. The
            // fixups record them on the tracker instead.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so subscribers must go through an INotifyPropertyChanged
        /// reference.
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
                // Built lazily, so the setters and fixups can use ChangeTracker without a null
                // check.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The state handler moves with the tracker, so only the current tracker can
                // trigger ClearNavigationProperties.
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
            // Only the move to Deleted matters. It detaches the read streams, the function and the
            // operation.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Association Fixup
    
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
            // Tracking turns on only once the whole graph has been read. The fixups skipped while
            // IsDeserializing was true therefore never record the rebuilt references as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Reading the collection property creates it if needed, so Clear never meets null.
            SiComModbusMapCommandReadStreams.Clear();
            SiComModbusMapFunction = null;
            // The key fixup is called directly because the setter does nothing when the reference
            // is already null, and its fixup does nothing while tracking is off. A key waiting in
            // ExtendedProperties still has to be settled in both cases.
            FixupSiComModbusMapFunctionKeys();
            SiComModbusMapOperation = null;
            FixupSiComModbusMapOperationKeys();
        }
        
        private void FixupSiComModbusMapFunction(SiComModbusMapFunction previousValue)
        {
            // While deserializing, references are restored as they were, so nothing is recorded.
            if (IsDeserializing)
            {
                return;
            }
        
            // With tracking off, a reference change is stored but leaves no original value and no
            // key handling behind.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference matches the recorded original, the change has been undone
                // and the entry is dropped; otherwise the previous reference is recorded. Example:
                // function A is replaced by B, so A is recorded. Setting A again then finds A
                // stored and removes the entry, leaving no function change.
                if (ChangeTracker.OriginalValues.ContainsKey("SiComModbusMapFunction")
                    && (ChangeTracker.OriginalValues["SiComModbusMapFunction"] == SiComModbusMapFunction))
                {
                    ChangeTracker.OriginalValues.Remove("SiComModbusMapFunction");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SiComModbusMapFunction", previousValue);
                }
                // A newly attached function that is not yet tracked starts tracking, so the
                // related objects are tracked together.
                if (SiComModbusMapFunction != null && !SiComModbusMapFunction.ChangeTracker.ChangeTrackingEnabled)
                {
                    SiComModbusMapFunction.StartTracking();
                }
                FixupSiComModbusMapFunctionKeys();
            }
        }
        
        private void FixupSiComModbusMapFunctionKeys()
        {
            // ExtendedProperties may hold the function's Id as a key value stored without the
            // object. Example: it holds 7. If the current function has Id 7, nothing is recorded;
            // if its Id is 9 or the reference is null, 7 becomes the original value. The entry is
            // then removed either way, so each stored key is handled once.
            if (ChangeTracker.ExtendedProperties.ContainsKey("SiComModbusMapFunction.Id"))
            {
                // Static Equals compares the stored boxed value with the boxed int Id. A stored
                // value of a different numeric type never matches, even when the numbers are
                // equal.
                if (SiComModbusMapFunction == null || !Equals(ChangeTracker.ExtendedProperties["SiComModbusMapFunction.Id"], SiComModbusMapFunction.Id))
                {
                    ChangeTracker.RecordOriginalValue("SiComModbusMapFunction.Id", ChangeTracker.ExtendedProperties["SiComModbusMapFunction.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SiComModbusMapFunction.Id");
            }
        }
        
        private void FixupSiComModbusMapOperation(SiComModbusMapOperation previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same record-or-drop rule as for the function reference: an undone change removes
                // the entry, and any other change records the previous operation.
                if (ChangeTracker.OriginalValues.ContainsKey("SiComModbusMapOperation")
                    && (ChangeTracker.OriginalValues["SiComModbusMapOperation"] == SiComModbusMapOperation))
                {
                    ChangeTracker.OriginalValues.Remove("SiComModbusMapOperation");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SiComModbusMapOperation", previousValue);
                }
                if (SiComModbusMapOperation != null && !SiComModbusMapOperation.ChangeTracker.ChangeTrackingEnabled)
                {
                    SiComModbusMapOperation.StartTracking();
                }
                FixupSiComModbusMapOperationKeys();
            }
        }
        
        private void FixupSiComModbusMapOperationKeys()
        {
            // Same handling as FixupSiComModbusMapFunctionKeys, applied to the operation's Id.
            if (ChangeTracker.ExtendedProperties.ContainsKey("SiComModbusMapOperation.Id"))
            {
                if (SiComModbusMapOperation == null || !Equals(ChangeTracker.ExtendedProperties["SiComModbusMapOperation.Id"], SiComModbusMapOperation.Id))
                {
                    ChangeTracker.RecordOriginalValue("SiComModbusMapOperation.Id", ChangeTracker.ExtendedProperties["SiComModbusMapOperation.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SiComModbusMapOperation.Id");
            }
        }
        
        private void FixupSiComModbusMapCommandReadStreams(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Deserialization fills the collection without recording any additions.
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                // No back-reference is set on added read streams. Only tracking is started and the
                // addition recorded.
                foreach (SiComModbusMapCommandReadStream item in e.NewItems)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked stream starts tracking before its addition is recorded, so
                        // the change covers a tracked object.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SiComModbusMapCommandReadStreams", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (SiComModbusMapCommandReadStream item in e.OldItems)
                {
                    // Removals are recorded only while tracking is on. The removed stream itself
                    // is left unchanged.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SiComModbusMapCommandReadStreams", item);
                    }
                }
            }
        }

        #endregion

    }
}
