/*
 * Holds one numbered version of a Modbus map as a serializable, self-tracking entity: three
 * integer version parts, a creation date, a list of commands and a link back to its owning map.
 * Every primitive setter goes through OnPropertyChanged, which marks the lazily created
 * ChangeTracker as Modified and raises PropertyChanged. Fixup methods keep the two navigation
 * sides consistent. Adding or removing a command rewrites that command's back-reference, and
 * assigning ModbusMap moves this version from the old map's ModbusMapVersions collection to the
 * new one's. All fixups are skipped while data-contract deserialization runs, and tracking is
 * switched on only once it finishes.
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
    /// A version of a Modbus map.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ModbusMapCommand))]
    [KnownType(typeof(ModbusMap))]
    public class ModbusMapVersion : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key. Once tracking is on, it may change only while the state is Added, so a
        /// tracked Unchanged or Modified entity throws here. Assigning the value it already has is
        /// a no-op and never throws.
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
        /// LargerVersion, SmallVersion and FixVersion are independent integers with no range or
        /// ordering check. For example, moving from 2.3.1 to 2.4.1 raises one change, for
        /// SmallVersion only.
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
        /// DateTime inequality compares ticks only. A new value that differs only in Kind therefore
        /// counts as unchanged and raises nothing.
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

        /// <summary>
        /// The getter creates the collection on first read, so callers never see null. It
        /// subscribes FixupModbusMapCommands, so every add or remove keeps the commands'
        /// back-references in step.
        /// </summary>
        [DataMember]
        public TrackableCollection<ModbusMapCommand> ModbusMapCommands
        {
            get
            {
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
                    // The whole collection may be swapped only before tracking starts. After that,
                    // edits must go through the existing collection so the fixup can record them.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is removed from the old collection first, so later edits to that
                    // collection no longer touch this version.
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

        /// <summary>
        /// Reference comparison makes assigning the current map a no-op. Otherwise the field is
        /// updated before FixupModbusMap runs, so the fixup sees the new map in ModbusMap and the
        /// old one in previousValue.
        /// </summary>
        [DataMember]
        public ModbusMap ModbusMap
        {
            get { return _modbusMap; }
            set
            {
                if (!ReferenceEquals(_modbusMap, value))
                {
                    var previousValue = _modbusMap;
                    _modbusMap = value;
                    FixupModbusMap(previousValue);
                    OnNavigationPropertyChanged("ModbusMap");
                }
            }
        }
        private ModbusMap _modbusMap;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Any state other than Added or Deleted becomes Modified. For example, editing FixVersion
        /// on an Unchanged entity makes it Modified, while a new entity stays Added and a deleted
        /// one stays Deleted.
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
        /// Navigation changes raise the event but leave State alone. The fixup methods record those
        /// changes in the tracker instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is implemented explicitly, so subscribers must go through
        /// INotifyPropertyChanged. Both notification methods invoke the private backing delegate.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// The getter creates the tracker on first access with the state-change handler attached.
        /// The setter moves that handler from the old tracker to the new one, so a tracker supplied
        /// by deserialization or by a caller still triggers the cleanup on delete.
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
        /// When the tracker is about to mark this entity Deleted, its relationships are cleared
        /// first. The deleted version then leaves its map's collection and releases its commands.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// This is true only between the OnDeserializing and OnDeserialized callbacks. The fixup
        /// methods return early while it is set, so links arriving in the payload are taken as they
        /// stand.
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
            // Tracking is enabled after every deserialization. A received instance therefore
            // records changes at once, and its key and collection setters become guarded.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Commands are cleared first, then the map link. FixupModbusMapKeys is called explicitly
        /// because the ModbusMap setter skips its fixup when the map is already null, and the fixup
        /// skips the key step when tracking is off. Without this call, a stored map key would stay
        /// unprocessed.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ModbusMapCommands.Clear();
            ModbusMap = null;
            FixupModbusMapKeys();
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
                // Each added command is pointed at this version. When this version is tracked, an
                // untracked command starts tracking first, and then the addition is recorded under
                // "ModbusMapCommands".
                foreach (ModbusMapCommand item in e.NewItems)
                {
                    item.ModbusMapVersion = this;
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
                    // The back-reference is cleared only if it still points here, so a command
                    // already moved to another version keeps its new owner.
                    if (ReferenceEquals(item.ModbusMapVersion, this))
                    {
                        item.ModbusMapVersion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ModbusMapCommands", item);
                    }
                }
            }
        }

        private void FixupModbusMap(ModbusMap previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The version is detached from the previous map and then attached to the new one. The
            // Contains checks keep ModbusMapVersions free of duplicates.
            if (previousValue != null && previousValue.ModbusMapVersions.Contains(this))
            {
                previousValue.ModbusMapVersions.Remove(this);
            }

            if (ModbusMap != null)
            {
                if (!ModbusMap.ModbusMapVersions.Contains(this))
                {
                    ModbusMap.ModbusMapVersions.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the map back to the stored original drops the entry, which cancels the
                // change. The comparison is by reference. Otherwise previousValue is recorded. For
                // example, A→B records A, and a later B→A removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("ModbusMap")
                    && (ChangeTracker.OriginalValues["ModbusMap"] == ModbusMap))
                {
                    ChangeTracker.OriginalValues.Remove("ModbusMap");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ModbusMap", previousValue);
                }
                // A newly linked map that is not yet tracked starts tracking, so edits on either
                // end of the link are recorded.
                if (ModbusMap != null && !ModbusMap.ChangeTracker.ChangeTrackingEnabled)
                {
                    ModbusMap.StartTracking();
                }
                FixupModbusMapKeys();
            }
        }

        /// <summary>
        /// This processes a pending "ModbusMap.Id" entry in ExtendedProperties. If the map is gone
        /// or its Id differs, the stored value is recorded as an original value, and the entry is
        /// removed either way. For example, a stored 5 with map Id 7 records 5, while a stored 5
        /// with map Id 5 just removes the entry.
        /// </summary>
        private void FixupModbusMapKeys()
        {
            const string IdKeyName = "ModbusMap.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (ModbusMap == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], ModbusMap.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
