/*
 * Holds one Modbus map command: an Id key, Name and Description, nullable byte pairs
 * AddrHigh/AddrLow and NumHigh/NumLow, nullable NumBytes, Timeout, SleepPostRTU and SleepPostTCP,
 * and links to a function, an operation, a version and a collection of read streams. Scalar
 * setters raise PropertyChanged and move the tracker to Modified. Reference setters and collection
 * events run fixup methods that keep the other end's ModbusMapCommands collection in step and
 * record original values while tracking is on. Fixup is skipped during data-contract
 * deserialization, and tracking is switched on once that finishes. Moving the tracker to Deleted
 * clears every navigation link.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Dalnonia.SICom.Domain.Core.Entities;
    
    /// <summary>
    /// IsReference=true makes the DataContractSerializer keep object identity, so the two-way links
    /// between a command and the collections that hold it serialize as references rather than
    /// recursing. The KnownType list covers the types reachable through the navigation properties.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(ModbusMapCommandReadStream))]
    [KnownType(typeof(ModbusMapFunction))]
    [KnownType(typeof(ModbusMapOperation))]
    [KnownType(typeof(ModbusMapVersion))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class ModbusMapCommand : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        private int _id;
        [DataMember]
        public int Id
        {
            get { return _id; }
            // Comparing first means assigning the current value does nothing: it raises no event
            // and runs no key check.
            set
            {
                if (_id != value)
                {
                    // The key may only change while tracking is off or the entity is Added. For
                    // example, a tracked Unchanged command with Id 5 throws on Id = 6, but an
                    // Added one accepts it.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere does
                // not mark the entity Modified.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _description;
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
        private byte? _addrHigh;
        [DataMember]
        public byte? AddrHigh
        {
            get { return _addrHigh; }
            set
            {
                // Lifted comparison on byte?: null and 0 count as different, so going from null to
                // 0 raises a change, while null to null does not.
                if (_addrHigh != value)
                {
                    _addrHigh = value;
                    OnPropertyChanged("AddrHigh");
                }
            }
        }
        private byte? _addrLow;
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
        private byte? _numHigh;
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
        private byte? _numLow;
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
        private Nullable<int> _numBytes;
        [DataMember]
        public Nullable<int> NumBytes
        {
            get { return _numBytes; }
            set
            {
                // Nullable<int> is compared the same way as the byte? fields: a null to 0 change
                // counts as a change.
                if (_numBytes != value)
                {
                    _numBytes = value;
                    OnPropertyChanged("NumBytes");
                }
            }
        }
        private Nullable<int> _timeout;
        [DataMember]
        public Nullable<int> Timeout
        {
            get { return _timeout; }
            set
            {
                if (_timeout != value)
                {
                    _timeout = value;
                    OnPropertyChanged("Timeout");
                }
            }
        }
        private Nullable<int> _sleepPostRTU;
        [DataMember]
        public Nullable<int> SleepPostRTU
        {
            get { return _sleepPostRTU; }
            set
            {
                if (_sleepPostRTU != value)
                {
                    _sleepPostRTU = value;
                    OnPropertyChanged("SleepPostRTU");
                }
            }
        }
        private Nullable<int> _sleepPostTCP;
        [DataMember]
        public Nullable<int> SleepPostTCP
        {
            get { return _sleepPostTCP; }
            set
            {
                if (_sleepPostTCP != value)
                {
                    _sleepPostTCP = value;
                    OnPropertyChanged("SleepPostTCP");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Created lazily on first read, and the getter attaches the fixup handler then, so every
        /// add or remove through the property is seen by FixupModbusMapCommandReadStreams.
        /// </summary>
        private TrackableCollection<ModbusMapCommandReadStream> _modbusMapCommandReadStreams;
        [DataMember]
        public TrackableCollection<ModbusMapCommandReadStream> ModbusMapCommandReadStreams
        {
            get
            {
                if (_modbusMapCommandReadStreams == null)
                {
                    _modbusMapCommandReadStreams = new TrackableCollection<ModbusMapCommandReadStream>();
                    _modbusMapCommandReadStreams.CollectionChanged += FixupModbusMapCommandReadStreams;
                }
                return _modbusMapCommandReadStreams;
            }
            set
            {
                if (!ReferenceEquals(_modbusMapCommandReadStreams, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because
                    // fixup records only individual adds and removes.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_modbusMapCommandReadStreams != null)
                    {
                        // The handler moves from the old collection to the new one, so only the
                        // collection currently assigned drives fixup. Items already inside an
                        // assigned collection raise no CollectionChanged event and get no fixup.
                        _modbusMapCommandReadStreams.CollectionChanged -= FixupModbusMapCommandReadStreams;
                    }
                    _modbusMapCommandReadStreams = value;
                    if (_modbusMapCommandReadStreams != null)
                    {
                        _modbusMapCommandReadStreams.CollectionChanged += FixupModbusMapCommandReadStreams;
                    }
                    // This raises the event through OnNavigationPropertyChanged, so swapping the
                    // collection leaves the tracker state as it is.
                    OnNavigationPropertyChanged("ModbusMapCommandReadStreams");
                }
            }
        }
        private ModbusMapFunction _modbusMapFunction;
        [DataMember]
        public ModbusMapFunction ModbusMapFunction
        {
            get { return _modbusMapFunction; }
            set
            {
                if (!ReferenceEquals(_modbusMapFunction, value))
                {
                    // The old reference is kept so the fixup can take this command out of the
                    // previous function's collection after the field is overwritten.
                    var previousValue = _modbusMapFunction;
                    _modbusMapFunction = value;
                    FixupModbusMapFunction(previousValue);
                    OnNavigationPropertyChanged("ModbusMapFunction");
                }
            }
        }
        private ModbusMapOperation _modbusMapOperation;
        [DataMember]
        public ModbusMapOperation ModbusMapOperation
        {
            get { return _modbusMapOperation; }
            set
            {
                if (!ReferenceEquals(_modbusMapOperation, value))
                {
                    var previousValue = _modbusMapOperation;
                    _modbusMapOperation = value;
                    FixupModbusMapOperation(previousValue);
                    OnNavigationPropertyChanged("ModbusMapOperation");
                }
            }
        }
        private ModbusMapVersion _modbusMapVersion;
        [DataMember]
        public ModbusMapVersion ModbusMapVersion
        {
            get { return _modbusMapVersion; }
            set
            {
                if (!ReferenceEquals(_modbusMapVersion, value))
                {
                    var previousValue = _modbusMapVersion;
                    _modbusMapVersion = value;
                    FixupModbusMapVersion(previousValue);
                    OnNavigationPropertyChanged("ModbusMapVersion");
                }
            }
        }

        #endregion
        #region ChangeTracking
    
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Only Unchanged or Modified entities become Modified. Added stays Added and Deleted stays
        /// Deleted, so one edit cannot turn a pending insert or delete into an update.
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
        /// Link changes do not alter State. They show up instead through OriginalValues and the
        /// collection addition and removal records made in the fixup methods.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is implemented explicitly, so subscribers must go through an
        /// INotifyPropertyChanged reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        /// <summary>
        /// The backing event is not a DataMember, so a deserialized copy starts with no
        /// subscribers.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion
    
        private ObjectChangeTracker _changeTracker;
        [DataMember]
        public ObjectChangeTracker ChangeTracker 
        {
            // Any read creates the tracker, including the reads inside the Id setter and the
            // fixups, so those calls never see null. A new tracker is hooked to
            // HandleObjectStateChanging at once.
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
                // Swapping trackers moves the state-change subscription, so only the current
                // tracker can trigger the Deleted clean-up.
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
            // Only the move to Deleted reacts. Detaching every link then removes this command from
            // the collections of its function, operation, version and read streams.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #region Deserialization Fixup
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. Every fixup method
        /// returns early while it is set, so the serializer can fill both ends of a link without
        /// fixup adding or recording anything.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts right after a graph is read, so edits made after deserialization are
            // recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
    
        protected virtual void ClearNavigationProperties()
        {
            // The collection is cleared first, which runs its CollectionChanged fixup while this
            // command's other links are still set.
            ModbusMapCommandReadStreams.Clear();
            this.ModbusMapFunction = null;
            // The key fixup runs separately because setting an already-null reference is a no-op
            // that never reaches the fixup, and the fixup only touches keys while tracking is on.
            // A pending "ModbusMapFunction.Id" entry is therefore always settled here.
            FixupModbusMapFunctionKeys();
            this.ModbusMapOperation = null;
            FixupModbusMapOperationKeys();
            this.ModbusMapVersion = null;
            FixupModbusMapVersionKeys();
        }

        #endregion
    
        #region Association Fixup
    
        private void FixupModbusMapFunction(ModbusMapFunction previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check means an old function that no longer lists this command is left
            // untouched.
            if (previousValue != null && previousValue.ModbusMapCommands.Contains(this))
            {
                previousValue.ModbusMapCommands.Remove(this);
            }
    
            if (ModbusMapFunction != null)
            {
                // The Contains guard stops duplicates. If adding to the parent's collection makes
                // the parent assign this property back, the ReferenceEquals check in the setter
                // turns that into a no-op instead of a loop.
                if (!ModbusMapFunction.ModbusMapCommands.Contains(this))
                {
                    ModbusMapFunction.ModbusMapCommands.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A change that returns to the recorded original drops the record. For example,
                // moving from function A to B records A; moving back to A finds A stored and equal
                // to the current value, so the entry is removed. This uses == on object, so it is
                // reference equality.
                if (ChangeTracker.OriginalValues.ContainsKey("ModbusMapFunction")
                    && ChangeTracker.OriginalValues["ModbusMapFunction"] == ModbusMapFunction)
                {
                    ChangeTracker.OriginalValues.Remove("ModbusMapFunction");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapFunction", previousValue);
                }
                // The newly linked function is given StartTracking when its tracker is not
                // enabled, so edits to it are recorded along with this command's.
                if (ModbusMapFunction != null && !ModbusMapFunction.ChangeTracker.ChangeTrackingEnabled)
                {
                    ModbusMapFunction.StartTracking();
                }
                FixupModbusMapFunctionKeys();
            }
        }
    
        private void FixupModbusMapFunctionKeys()
        {
            // ExtendedProperties may hold a foreign-key value under "ModbusMapFunction.Id". If the
            // link is now null or points to a function with a different Id, that stored key is
            // recorded as the original value. In every case the entry is then removed. For
            // example, stored 3 and new function Id 7 records 3; stored 3 and new Id 3 records
            // nothing.
            if (ChangeTracker.ExtendedProperties.ContainsKey("ModbusMapFunction.Id"))
            {
                // Object.Equals compares the boxed stored value with Id by value. A reference
                // comparison here would always report a difference.
                if (ModbusMapFunction == null || !Object.Equals(ChangeTracker.ExtendedProperties["ModbusMapFunction.Id"], ModbusMapFunction.Id))
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapFunction.Id", ChangeTracker.ExtendedProperties["ModbusMapFunction.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ModbusMapFunction.Id");
            }
        }
    
        /// <summary>
        /// Same steps as FixupModbusMapFunction, using the operation's ModbusMapCommands collection
        /// and the "ModbusMapOperation" keys.
        /// </summary>
        private void FixupModbusMapOperation(ModbusMapOperation previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ModbusMapCommands.Contains(this))
            {
                previousValue.ModbusMapCommands.Remove(this);
            }
    
            if (ModbusMapOperation != null)
            {
                if (!ModbusMapOperation.ModbusMapCommands.Contains(this))
                {
                    ModbusMapOperation.ModbusMapCommands.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ModbusMapOperation")
                    && ChangeTracker.OriginalValues["ModbusMapOperation"] == ModbusMapOperation)
                {
                    ChangeTracker.OriginalValues.Remove("ModbusMapOperation");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapOperation", previousValue);
                }
                if (ModbusMapOperation != null && !ModbusMapOperation.ChangeTracker.ChangeTrackingEnabled)
                {
                    ModbusMapOperation.StartTracking();
                }
                FixupModbusMapOperationKeys();
            }
        }
    
        /// <summary>
        /// Same key handling as FixupModbusMapFunctionKeys, for the "ModbusMapOperation.Id" entry.
        /// </summary>
        private void FixupModbusMapOperationKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ModbusMapOperation.Id"))
            {
                if (ModbusMapOperation == null || !Object.Equals(ChangeTracker.ExtendedProperties["ModbusMapOperation.Id"], ModbusMapOperation.Id))
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapOperation.Id", ChangeTracker.ExtendedProperties["ModbusMapOperation.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ModbusMapOperation.Id");
            }
        }
    
        /// <summary>
        /// Same steps as FixupModbusMapFunction, using the version's ModbusMapCommands collection
        /// and the "ModbusMapVersion" keys.
        /// </summary>
        private void FixupModbusMapVersion(ModbusMapVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ModbusMapCommands.Contains(this))
            {
                previousValue.ModbusMapCommands.Remove(this);
            }
    
            if (ModbusMapVersion != null)
            {
                if (!ModbusMapVersion.ModbusMapCommands.Contains(this))
                {
                    ModbusMapVersion.ModbusMapCommands.Add(this);
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ModbusMapVersion")
                    && ChangeTracker.OriginalValues["ModbusMapVersion"] == ModbusMapVersion)
                {
                    ChangeTracker.OriginalValues.Remove("ModbusMapVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapVersion", previousValue);
                }
                if (ModbusMapVersion != null && !ModbusMapVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    ModbusMapVersion.StartTracking();
                }
                FixupModbusMapVersionKeys();
            }
        }
    
        /// <summary>
        /// Same key handling as FixupModbusMapFunctionKeys, for the "ModbusMapVersion.Id" entry.
        /// </summary>
        private void FixupModbusMapVersionKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ModbusMapVersion.Id"))
            {
                if (ModbusMapVersion == null || !Object.Equals(ChangeTracker.ExtendedProperties["ModbusMapVersion.Id"], ModbusMapVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapVersion.Id", ChangeTracker.ExtendedProperties["ModbusMapVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ModbusMapVersion.Id");
            }
        }
    
        /// <summary>
        /// Keeps each read stream's ModbusMapCommand reference in step with membership in this
        /// collection. It handles added and removed items in one event, so a replace updates both
        /// sides.
        /// </summary>
        private void FixupModbusMapCommandReadStreams(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ModbusMapCommandReadStream item in e.NewItems)
                {
                    // This points the new item at this command through the item's own setter.
                    // Additions are recorded only while this command is tracking, and the item is
                    // given StartTracking first if its tracker is off.
                    item.ModbusMapCommand = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ModbusMapCommandReadStreams", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ModbusMapCommandReadStream item in e.OldItems)
                {
                    // A removed item is unlinked only if it still points here. An item that has
                    // already been moved to another command keeps its new owner.
                    if (ReferenceEquals(item.ModbusMapCommand, this))
                    {
                        item.ModbusMapCommand = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded only while tracking, matching how additions are
                        // recorded above.
                        ChangeTracker.RecordRemovalFromCollectionProperties("ModbusMapCommandReadStreams", item);
                    }
                }
            }
        }

        #endregion

    }
}
