/*
 * Holds one pairing between two LogicGate references, named LogicGate and SubOperation, under a
 * key Id, and records its own edits in a change tracker that lives with the object. The Id setter
 * marks the object Modified and raises PropertyChanged. The reference setters instead pass the old
 * value to a fixup that logs original values in the tracker and starts tracking on the newly
 * linked gate. While data-contract deserialization runs the fixups are skipped, and once it ends
 * tracking is switched on. Moving the tracker to the Deleted state clears both references.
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
    /// A sub-operation (SubOperation) that a logic gate (LogicGate) cannot be combined with.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(LogicGate))]
    public class LogicGateMistached : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// The key can change freely before tracking starts or while the object is Added. On a
        /// tracked object in any other state, a different value throws. Assigning the same value
        /// does nothing.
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public LogicGate LogicGate
        {
            get { return _logicGate; }
            set
            {
                // This is a reference comparison, so assigning an equal but distinct gate instance
                // still counts as a change and runs the fixup.
                if (!ReferenceEquals(_logicGate, value))
                {
                    var previousValue = _logicGate;
                    _logicGate = value;
                    // The fixup runs after the field is updated because it compares the recorded
                    // original against the current LogicGate.
                    FixupLogicGate(previousValue);
                    OnNavigationPropertyChanged("LogicGate");
                }
            }
        }
        private LogicGate _logicGate;

        [DataMember]
        public LogicGate SubOperation
        {
            get { return _subOperation; }
            set
            {
                if (!ReferenceEquals(_subOperation, value))
                {
                    var previousValue = _subOperation;
                    _subOperation = value;
                    FixupSubOperation(previousValue);
                    OnNavigationPropertyChanged("SubOperation");
                }
            }
        }
        private LogicGate _subOperation;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// An Unchanged or Modified object becomes Modified. Added and Deleted objects keep their
        /// state, so a pending insert or delete is not turned into an update.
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
        /// Navigation changes raise the event without touching State; their effect on the tracker
        /// comes only from the fixup methods.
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

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first read and hooked to HandleObjectStateChanging, so
                // code that reads ChangeTracker, including the setters above, never gets null.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooking before replacing keeps a discarded tracker from clearing this object's
                // references when that tracker is later marked Deleted.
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
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after all members are read, so values set by the deserializer
            // are not logged as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            LogicGate = null;
            // This is called explicitly because the setter's fixup only reconciles keys when
            // tracking is enabled, while a pending LogicGate.Id entry must be dropped either way.
            FixupLogicGateKeys();
            SubOperation = null;
            FixupSubOperationKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupLogicGate(LogicGate previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the recorded original, the edit has been undone and
                // the entry is removed; otherwise the previous value is recorded. Example: with
                // original G1, setting G2 records G1, and setting G1 again removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("LogicGate")
                    && (ChangeTracker.OriginalValues["LogicGate"] == LogicGate))
                {
                    ChangeTracker.OriginalValues.Remove("LogicGate");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("LogicGate", previousValue);
                }
                if (LogicGate != null && !LogicGate.ChangeTracker.ChangeTrackingEnabled)
                {
                    LogicGate.StartTracking();
                }
                FixupLogicGateKeys();
            }
        }

        private void FixupLogicGateKeys()
        {
            const string IdKeyName = "LogicGate.Id";

            // A pending "LogicGate.Id" entry in ExtendedProperties holds a key carried without the
            // object. Example: an entry of 5 with LogicGate.Id 7, or with LogicGate null, records
            // 5 as the original. An entry of 5 with Id 5 records nothing. In every case the entry
            // is then removed.
            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (LogicGate == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], LogicGate.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        private void FixupSubOperation(LogicGate previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The same round-trip rule as for LogicGate applies, under the key "SubOperation".
                if (ChangeTracker.OriginalValues.ContainsKey("SubOperation")
                    && (ChangeTracker.OriginalValues["SubOperation"] == SubOperation))
                {
                    ChangeTracker.OriginalValues.Remove("SubOperation");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SubOperation", previousValue);
                }
                if (SubOperation != null && !SubOperation.ChangeTracker.ChangeTrackingEnabled)
                {
                    SubOperation.StartTracking();
                }
                FixupSubOperationKeys();
            }
        }

        private void FixupSubOperationKeys()
        {
            const string IdKeyName = "SubOperation.Id";

            // This works the same as the LogicGate key fixup, using the "SubOperation.Id" entry
            // and SubOperation.Id.
            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (SubOperation == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], SubOperation.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
