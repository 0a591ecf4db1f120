/*
 * Represents the link between one Structure and one FeatureValue as a serializable, change-tracked
 * entity with an integer key. Assigning either reference runs a fixup. For the structure, the
 * fixup moves this link from the old structure's FeatureValueInStructures to the new one's. For
 * both references, when tracking is on, it records original values and resolves pending key values
 * on the shared ObjectChangeTracker. The tracker is created on first access or assigned by the
 * serializer, and a move to Deleted clears both references. Fixups are skipped during data
 * contract deserialization, and tracking is switched on once the object is fully read.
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
    /// A feature value that a structure declares.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Structure))]
    [KnownType(typeof(FeatureValue))]
    public class FeatureValueInStructure : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key column: once tracking is on, the key may change only while the object is in the
        /// Added state, and otherwise the setter throws before the field is touched. Assigning the
        /// current value does nothing, so it never throws.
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

        /// <summary>
        /// The field is written before the fixup, so FixupStructure reads the new structure through
        /// the property and gets the old one as previousValue. Assigning the same reference returns
        /// at once, with no fixup and no event.
        /// </summary>
        [DataMember]
        public Structure Structure
        {
            get { return _structure; }
            set
            {
                if (!ReferenceEquals(_structure, value))
                {
                    var previousValue = _structure;
                    _structure = value;
                    FixupStructure(previousValue);
                    OnNavigationPropertyChanged("Structure");
                }
            }
        }
        private Structure _structure;

        /// <summary>
        /// Follows the same order as Structure: write the field, run the fixup with the old
        /// reference, then notify.
        /// </summary>
        [DataMember]
        public FeatureValue FeatureValue
        {
            get { return _featureValue; }
            set
            {
                if (!ReferenceEquals(_featureValue, value))
                {
                    var previousValue = _featureValue;
                    _featureValue = value;
                    FixupFeatureValue(previousValue);
                    OnNavigationPropertyChanged("FeatureValue");
                }
            }
        }
        private FeatureValue _featureValue;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Used for scalar properties. An Added or Deleted object keeps its state, so a new object
        /// stays an insert and a deleted one stays deleted, while any other state becomes Modified.
        /// This happens whether or not tracking is enabled.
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
        /// Reference changes only notify listeners and leave the state alone, because the fixup
        /// methods record them through OriginalValues instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implemented explicitly, so subscribers must reach the event through the
        /// INotifyPropertyChanged interface.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// The getter creates a tracker on first use. The setter, which the serializer also uses
        /// for this data member, moves the Deleted handler from the old tracker to the new one, so
        /// only the current tracker calls back into this object.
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
        /// On a move to Deleted, both references are dropped, which through FixupStructure also
        /// takes this link out of its structure's collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Runs before the serializer assigns members, so the navigation setters it calls skip
        /// their fixups, rebuild no collections and record no original values.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Runs after all members are read. Tracking is enabled only now, so values loaded by the
        /// serializer are not recorded as changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// The explicit key fixups cover two cases that the setters miss: a reference that was
        /// already null, where the setter returns early, and tracking being off, where the fixup
        /// skips its key step.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Structure = null;
            FixupStructureKeys();
            FeatureValue = null;
            FixupFeatureValueKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupStructure(Structure previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removing only when present and adding only when missing means a link appears at most
            // once in a structure's collection through this path.
            if (previousValue != null && previousValue.FeatureValueInStructures.Contains(this))
            {
                previousValue.FeatureValueInStructures.Remove(this);
            }

            if (Structure != null)
            {
                if (!Structure.FeatureValueInStructures.Contains(this))
                {
                    Structure.FeatureValueInStructures.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The comparison is by reference. If the recorded original is the new structure,
                // the change is undone and the entry is dropped. For example, A to B records A,
                // then B back to A finds A and removes the entry. Otherwise the previous structure
                // is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Structure")
                    && (ChangeTracker.OriginalValues["Structure"] == Structure))
                {
                    ChangeTracker.OriginalValues.Remove("Structure");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Structure", previousValue);
                }
                // A newly assigned structure whose tracker is off gets StartTracking, so a tracked
                // link never refers to an untracked structure through this setter.
                if (Structure != null && !Structure.ChangeTracker.ChangeTrackingEnabled)
                {
                    Structure.StartTracking();
                }
                FixupStructureKeys();
            }
        }

        /// <summary>
        /// ExtendedProperties may hold a pending value under "Structure.Id". If there is no
        /// structure, or its Id differs, that value is recorded as the original, and the entry is
        /// removed in every case. Example: pending 5 with a structure whose Id is 7 records 5,
        /// while pending 5 with Id 5 only removes the entry.
        /// </summary>
        private void FixupStructureKeys()
        {
            const string IdKeyName = "Structure.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (Structure == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], Structure.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// Unlike FixupStructure, this touches no collection on the feature value. It handles only
        /// the original value, tracking of the new feature value and the pending key.
        /// </summary>
        private void FixupFeatureValue(FeatureValue previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("FeatureValue")
                    && (ChangeTracker.OriginalValues["FeatureValue"] == FeatureValue))
                {
                    ChangeTracker.OriginalValues.Remove("FeatureValue");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FeatureValue", previousValue);
                }
                if (FeatureValue != null && !FeatureValue.ChangeTracker.ChangeTrackingEnabled)
                {
                    FeatureValue.StartTracking();
                }
                FixupFeatureValueKeys();
            }
        }

        private void FixupFeatureValueKeys()
        {
            // Same rule as for "Structure.Id": a differing or orphaned pending key becomes an
            // original value, then the entry is removed.
            const string IdKeyName = "FeatureValue.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (FeatureValue == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], FeatureValue.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
