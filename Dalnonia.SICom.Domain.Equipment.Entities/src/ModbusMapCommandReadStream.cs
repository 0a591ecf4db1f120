/*
 * Describes one field of a Modbus map command's reply by a first byte position and an optional
 * last one. It links the field to the command it belongs to and to the operation that reads it.
 * Both links are single references whose setters store the new value, run a fixup with the
 * previous value and then raise PropertyChanged. The command fixup moves this field from the old
 * command's ModbusMapCommandReadStreams to the new one's, while the operation fixup only updates
 * tracking data. With tracking on, both fixups keep an original-value record that is dropped once
 * the reference returns to its starting value, and they clear a stored Id entry from the tracker's
 * ExtendedProperties.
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
    /// One field of the reply of a Modbus map command: its bytes and how they are read.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ModbusMapCommand))]
    [KnownType(typeof(ModbusMapOperation))]
    public class ModbusMapCommandReadStream : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Id is the key and may change under tracking only in the Added state; in any
                    // other tracked state this throws.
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
        public int FirstBytePosition
        {
            get { return _firstBytePosition; }
            set
            {
                // Any int is accepted: nothing here checks its range or compares it with
                // LastBytePosition.
                if (_firstBytePosition != value)
                {
                    _firstBytePosition = value;
                    OnPropertyChanged("FirstBytePosition");
                }
            }
        }
        private int _firstBytePosition;

        [DataMember]
        public Nullable<int> LastBytePosition
        {
            get { return _lastBytePosition; }
            set
            {
                // Lifted comparison on Nullable<int>: null equals null and differs from any
                // number, so clearing a set end position counts as a change.
                if (_lastBytePosition != value)
                {
                    _lastBytePosition = value;
                    OnPropertyChanged("LastBytePosition");
                }
            }
        }
        private Nullable<int> _lastBytePosition;

        #endregion

        #region Navigation Properties

        [DataMember]
        public ModbusMapCommand ModbusMapCommand
        {
            get { return _modbusMapCommand; }
            set
            {
                // Assigning the same command again does nothing: no fixup runs and no event is
                // raised.
                if (!ReferenceEquals(_modbusMapCommand, value))
                {
                    // The previous command is kept so the fixup can take this field out of its
                    // collection and record it as the original value.
                    var previousValue = _modbusMapCommand;
                    _modbusMapCommand = value;
                    FixupModbusMapCommand(previousValue);
                    OnNavigationPropertyChanged("ModbusMapCommand");
                }
            }
        }
        private ModbusMapCommand _modbusMapCommand;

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
        private ModbusMapOperation _modbusMapOperation;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are; any other state becomes Modified on a scalar
            // change.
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

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    // Built lazily with the Deleted handler attached. Id, OnPropertyChanged and
                    // both fixups read this property, so whichever runs first creates it.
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

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While set, both fixups return at once, so links read from the stream change no
            // collections and write no tracker records.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each reference is set to null through its setter, which runs the fixup. The key fixups
        /// are then called directly because a setter whose value is already null returns early.
        /// That early return would otherwise leave a stale Id entry in ExtendedProperties.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ModbusMapCommand = null;
            FixupModbusMapCommandKeys();
            ModbusMapOperation = null;
            FixupModbusMapOperationKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupModbusMapCommand(ModbusMapCommand previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removal from the old command comes first, then the add to the new one. The Contains
            // checks mean a call with both collections already in step changes nothing.
            if (previousValue != null && previousValue.ModbusMapCommandReadStreams.Contains(this))
            {
                previousValue.ModbusMapCommandReadStreams.Remove(this);
            }

            if (ModbusMapCommand != null)
            {
                if (!ModbusMapCommand.ModbusMapCommandReadStreams.Contains(this))
                {
                    ModbusMapCommand.ModbusMapCommandReadStreams.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: the link starts as A and is set to B; no entry exists, so A is recorded
                // as the original. Set back to A: the entry holds A, which matches the current
                // value, so the entry is removed and the link reads as unchanged. Set instead from
                // B to C: the entry A does not match C, so B is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("ModbusMapCommand")
                    && (ChangeTracker.OriginalValues["ModbusMapCommand"] == ModbusMapCommand))
                {
                    ChangeTracker.OriginalValues.Remove("ModbusMapCommand");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ModbusMapCommand", previousValue);
                }
                // A newly linked command that is not yet tracked is started through StartTracking,
                // since this field is tracked.
                if (ModbusMapCommand != null && !ModbusMapCommand.ChangeTracker.ChangeTrackingEnabled)
                {
                    ModbusMapCommand.StartTracking();
                }
                // Runs last, once the reference holds its new value, because the key check
                // compares the stored Id with the current command's Id.
                FixupModbusMapCommandKeys();
            }
        }

        private void FixupModbusMapCommandKeys()
        {
            const string IdKeyName = "ModbusMapCommand.Id";

            // An entry under this name holds a command Id. If the current command is null or has a
            // different Id, the stored Id is recorded as an original value, and the entry is
            // removed either way. Example: a stored 5 with a new command of Id 7 records 5; a
            // stored 5 with Id 5 records nothing. Equals compares boxed values, so only a stored
            // int equal to the Id counts as a match.
            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (ModbusMapCommand == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], ModbusMapCommand.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        private void FixupModbusMapOperation(ModbusMapOperation previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Unlike the command fixup, no collection on the operation is changed;
            // ModbusMapOperation keeps only a command list, so only tracking data is updated here.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ModbusMapOperation")
                    && (ChangeTracker.OriginalValues["ModbusMapOperation"] == ModbusMapOperation))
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
                // Same key check as for the command, made against the operation's Id under its own
                // entry name.
                FixupModbusMapOperationKeys();
            }
        }

        private void FixupModbusMapOperationKeys()
        {
            const string IdKeyName = "ModbusMapOperation.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (ModbusMapOperation == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], ModbusMapOperation.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
