/*
 * Holds a named firmware combination with a CheckVsRelay flag and a single reference to the
 * FirmwareSetVersion it belongs to, as a serializable, change-tracked entity. Assigning that
 * reference moves this combination from the old version's FirmareCombinations to the new one's.
 * When tracking is on, the assignment also records the old reference and settles any pending
 * "FirmwareSetVersion.Id" value on the ObjectChangeTracker. A move to Deleted drops the reference.
 * Fixups are skipped during deserialization, and tracking starts once the object is fully read.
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
    /// A combination of firmware versions known to a firmware set version.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(FirmwareSetVersion))]
    public class FirmwareCombination : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key column: with tracking on, it may change only in the Added state, and otherwise the
        /// setter throws before writing.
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

        /// <summary>
        /// A flag change counts as a scalar change, so a tracked, unchanged combination becomes
        /// Modified.
        /// </summary>
        [DataMember]
        public bool CheckVsRelay
        {
            get { return _checkVsRelay; }
            set
            {
                if (_checkVsRelay != value)
                {
                    _checkVsRelay = value;
                    OnPropertyChanged("CheckVsRelay");
                }
            }
        }
        private bool _checkVsRelay;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The field is set before the fixup, which reads the new version through the property and
        /// gets the old one as previousValue. Assigning the same reference returns at once.
        /// </summary>
        [DataMember]
        public FirmwareSetVersion FirmwareSetVersion
        {
            get { return _firmwareSetVersion; }
            set
            {
                if (!ReferenceEquals(_firmwareSetVersion, value))
                {
                    var previousValue = _firmwareSetVersion;
                    _firmwareSetVersion = value;
                    FixupFirmwareSetVersion(previousValue);
                    OnNavigationPropertyChanged("FirmwareSetVersion");
                }
            }
        }
        private FirmwareSetVersion _firmwareSetVersion;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Added and Deleted states are kept, and anything else becomes Modified.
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
        /// The getter creates and subscribes a tracker lazily. The setter, also used by the
        /// serializer for this data member, moves the Deleted handler to the new tracker.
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
        /// Deleting drops the reference, which through the fixup removes this combination from its
        /// version's collection.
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
        /// While this is set, the serializer's assignment of FirmwareSetVersion skips the fixup, so
        /// no collection is changed and no original value is recorded.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking is switched on only after loading, so loaded values are not seen as edits.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// The explicit key fixup still runs when the reference was already null or tracking is
        /// off, two cases in which the setter does not reach it.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            FirmwareSetVersion = null;
            FixupFirmwareSetVersionKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupFirmwareSetVersion(FirmwareSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removing only when present and adding only when missing keeps the combination in at
            // most one version's collection through this path, and never twice in the same one.
            if (previousValue != null && previousValue.FirmareCombinations.Contains(this))
            {
                previousValue.FirmareCombinations.Remove(this);
            }

            if (FirmwareSetVersion != null)
            {
                if (!FirmwareSetVersion.FirmareCombinations.Contains(this))
                {
                    FirmwareSetVersion.FirmareCombinations.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Compared by reference: going from A to B records A, and going back to A finds A
                // and removes the entry. Any other change passes the previous version to
                // RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("FirmwareSetVersion")
                    && (ChangeTracker.OriginalValues["FirmwareSetVersion"] == FirmwareSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("FirmwareSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FirmwareSetVersion", previousValue);
                }
                // A newly assigned version whose tracker is off is started, so a tracked
                // combination does not refer to an untracked version.
                if (FirmwareSetVersion != null && !FirmwareSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    FirmwareSetVersion.StartTracking();
                }
                FixupFirmwareSetVersionKeys();
            }
        }

        /// <summary>
        /// A pending key under "FirmwareSetVersion.Id" that differs from the current version's Id,
        /// or has no version, becomes an original value. Example: pending 3 with Id 4 records 3.
        /// The entry is removed either way.
        /// </summary>
        private void FixupFirmwareSetVersionKeys()
        {
            const string IdKeyName = "FirmwareSetVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (FirmwareSetVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], FirmwareSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
