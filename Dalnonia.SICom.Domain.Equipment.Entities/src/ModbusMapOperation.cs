/*
 * Holds one way of reading or writing field bytes: an integer Operation code, a Read flag, a name
 * and a description. It also holds the list of map commands that use it and keeps each command's
 * ModbusMapOperation reference in step with that list. Scalar setters mark the entity Modified
 * unless it is Added or Deleted and raise PropertyChanged. List changes go through
 * FixupModbusMapCommands, which sets or clears the back-reference and records them while tracking
 * is on. The fixup is skipped during deserialization, tracking starts when deserialization ends,
 * and a move to Deleted empties the list. The nested Operations enum names a set of Operation
 * codes.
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
    /// How the bytes of a field are read or written (0 string, 1 int, 2 float...).
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ModbusMapCommand))]
    public class ModbusMapOperation : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // Id is the key: under tracking it may change only in the Added state, and any
                    // other state throws.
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
        public int Operation
        {
            get { return _operation; }
            set
            {
                // Stored as a plain int, so any value is accepted here, whether or not Operations
                // names it.
                if (_operation != value)
                {
                    _operation = value;
                    OnPropertyChanged("Operation");
                }
            }
        }
        private int _operation;

        [DataMember]
        public bool Read
        {
            get { return _read; }
            set
            {
                // A plain flag; changing it marks the operation Modified like any other scalar.
                if (_read != value)
                {
                    _read = value;
                    OnPropertyChanged("Read");
                }
            }
        }
        private bool _read;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<ModbusMapCommand> ModbusMapCommands
        {
            get
            {
                // Built on first read with the fixup handler attached, so commands added to a
                // fresh list get their back-reference.
                if (_modbusMapCommands == null)
                {
                    _modbusMapCommands = new TrackableCollection<ModbusMapCommand>();
                    _modbusMapCommands.CollectionChanged += FixupModbusMapCommands;
                }
                return _modbusMapCommands;
            }
            set
            {
                if (!ReferenceEquals(_modbusMapCommands, value))
                {
                    // Replacing the whole list under tracking would skip the per-item records, so
                    // it throws.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_modbusMapCommands != null)
                    {
                        _modbusMapCommands.CollectionChanged -= FixupModbusMapCommands;
                    }
                    _modbusMapCommands = value;
                    if (_modbusMapCommands != null)
                    {
                        _modbusMapCommands.CollectionChanged += FixupModbusMapCommands;
                    }
                    OnNavigationPropertyChanged("ModbusMapCommands");
                }
            }
        }
        private TrackableCollection<ModbusMapCommand> _modbusMapCommands;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // An edit leaves an Added or Deleted operation in that state; any other state becomes
            // Modified.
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
                    // Created lazily with the Deleted handler wired in; the first scalar set
                    // creates it through OnPropertyChanged.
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
            // While set, FixupModbusMapCommands returns at once, so loading the list sets no
            // back-references and records nothing.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Clearing the flag before enabling tracking leaves every deserialized operation
            // tracked.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            ModbusMapCommands.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupModbusMapCommands(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ModbusMapCommand item in e.NewItems)
                {
                    // Each new command is pointed at this operation. If this operation is tracked,
                    // an untracked command is started before the addition is recorded.
                    item.ModbusMapOperation = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ModbusMapCommands", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ModbusMapCommand item in e.OldItems)
                {
                    // Cleared only if the command still names this operation, so a command moved
                    // elsewhere keeps its new operation.
                    if (ReferenceEquals(item.ModbusMapOperation, this))
                    {
                        item.ModbusMapOperation = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ModbusMapCommands", item);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Operation codes of the fields written into a configuration image (values of Operation).
        /// </summary>
        public enum Operations
        {
            /// <summary>
            /// The explicit values are the codes held in Operation. Casting an Operation value to
            /// this enum gives a named member only for the codes listed here; any other int, such
            /// as 7, yields an unnamed value rather than an error.
            /// </summary>
            ASCIIZ = 0,
            S32 = 1,
            S16 = 3,
            Q = 4,
            U8 = 5,
            U32 = 8
        }
    }
}
