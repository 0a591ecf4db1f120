/*
 * Holds one value of an enumeration: several int, bool, Guid and string values plus a single link
 * to its parent ProtocolSettingEnum. Each scalar setter raises PropertyChanged and marks the
 * object Modified. Setting the parent runs a fixup that moves this item between the parents'
 * ProtocolSettingEnumItems collections, passes the old parent to RecordOriginalValue and starts
 * tracking on the new parent. A parent id may also be held in the tracker's ExtendedProperties
 * under "ProtocolSettingEnum.Id"; it is consumed when the parent changes under tracking or when
 * the item is deleted. Fixups are skipped during deserialization, and moving to Deleted detaches
 * the item from its parent.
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
    /// One value of a protocol setting enumeration.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProtocolSettingEnum))]
    public class ProtocolSettingEnumItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key: after tracking starts, a different value is accepted only in the Added
        /// state and throws otherwise; assigning the current value does nothing.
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
                // String != compares the text ordinally, so an equal string raises no event and
                // does not mark the object Modified.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;

        /// <summary>
        /// Position, Value and Visible compare by value, so assigning the current value raises
        /// nothing and leaves the state alone.
        /// </summary>
        [DataMember]
        public int Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
        private int _position;

        [DataMember]
        public int Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }
        private int _value;

        [DataMember]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged("Visible");
                }
            }
        }
        private bool _visible;

        [DataMember]
        public System.Guid Guid
        {
            get { return _guid; }
            set
            {
                if (_guid != value)
                {
                    _guid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }
        private System.Guid _guid;

        [DataMember]
        public Nullable<System.Guid> EnumChild
        {
            get { return _enumChild; }
            set
            {
                // Nullable != treats two nulls as equal and null as unequal to any Guid, so null
                // to a Guid, or a Guid to null, raises a change, while null to null does not.
                if (_enumChild != value)
                {
                    _enumChild = value;
                    OnPropertyChanged("EnumChild");
                }
            }
        }
        private Nullable<System.Guid> _enumChild;

        [DataMember]
        public Nullable<System.Guid> EnumChildDefault
        {
            get { return _enumChildDefault; }
            set
            {
                // Same nullable comparison rules as EnumChild.
                if (_enumChildDefault != value)
                {
                    _enumChildDefault = value;
                    OnPropertyChanged("EnumChildDefault");
                }
            }
        }
        private Nullable<System.Guid> _enumChildDefault;

        /// <summary>
        /// The string properties below share one pattern: an ordinal text comparison, then
        /// OnPropertyChanged with the property's own name, which must match the property for
        /// listeners to refresh the right value.
        /// </summary>
        [DataMember]
        public string Lang_01_Es_es
        {
            get { return _lang_01_Es_es; }
            set
            {
                if (_lang_01_Es_es != value)
                {
                    _lang_01_Es_es = value;
                    OnPropertyChanged("Lang_01_Es_es");
                }
            }
        }
        private string _lang_01_Es_es;

        [DataMember]
        public string Lang_02_EN_us
        {
            get { return _lang_02_EN_us; }
            set
            {
                if (_lang_02_EN_us != value)
                {
                    _lang_02_EN_us = value;
                    OnPropertyChanged("Lang_02_EN_us");
                }
            }
        }
        private string _lang_02_EN_us;

        [DataMember]
        public string Lang_03_TR_tr
        {
            get { return _lang_03_TR_tr; }
            set
            {
                if (_lang_03_TR_tr != value)
                {
                    _lang_03_TR_tr = value;
                    OnPropertyChanged("Lang_03_TR_tr");
                }
            }
        }
        private string _lang_03_TR_tr;

        [DataMember]
        public string Lang_04_FR_fr
        {
            get { return _lang_04_FR_fr; }
            set
            {
                if (_lang_04_FR_fr != value)
                {
                    _lang_04_FR_fr = value;
                    OnPropertyChanged("Lang_04_FR_fr");
                }
            }
        }
        private string _lang_04_FR_fr;

        [DataMember]
        public string Lang_05_DE_de
        {
            get { return _lang_05_DE_de; }
            set
            {
                if (_lang_05_DE_de != value)
                {
                    _lang_05_DE_de = value;
                    OnPropertyChanged("Lang_05_DE_de");
                }
            }
        }
        private string _lang_05_DE_de;

        [DataMember]
        public string Lang_06_PT_pt
        {
            get { return _lang_06_PT_pt; }
            set
            {
                if (_lang_06_PT_pt != value)
                {
                    _lang_06_PT_pt = value;
                    OnPropertyChanged("Lang_06_PT_pt");
                }
            }
        }
        private string _lang_06_PT_pt;

        [DataMember]
        public string Lang_07_Reserved
        {
            get { return _lang_07_Reserved; }
            set
            {
                if (_lang_07_Reserved != value)
                {
                    _lang_07_Reserved = value;
                    OnPropertyChanged("Lang_07_Reserved");
                }
            }
        }
        private string _lang_07_Reserved;

        [DataMember]
        public string Lang_08_Reserved
        {
            get { return _lang_08_Reserved; }
            set
            {
                if (_lang_08_Reserved != value)
                {
                    _lang_08_Reserved = value;
                    OnPropertyChanged("Lang_08_Reserved");
                }
            }
        }
        private string _lang_08_Reserved;

        #endregion

        #region Navigation Properties

        [DataMember]
        public ProtocolSettingEnum ProtocolSettingEnum
        {
            get { return _protocolSettingEnum; }
            set
            {
                // The field is assigned before the fixup runs. So when the fixup removes this item
                // from the old parent's collection, that parent's handler finds the item already
                // pointing elsewhere and does not null the new link.
                if (!ReferenceEquals(_protocolSettingEnum, value))
                {
                    var previousValue = _protocolSettingEnum;
                    _protocolSettingEnum = value;
                    FixupProtocolSettingEnum(previousValue);
                    // Only PropertyChanged is raised; the change to the parent is recorded by the
                    // fixup, not by marking the object Modified.
                    OnNavigationPropertyChanged("ProtocolSettingEnum");
                }
            }
        }
        private ProtocolSettingEnum _protocolSettingEnum;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Any state except Added and Deleted becomes Modified, and those two are kept; for
        /// example, changing Value on an Unchanged item makes it Modified before PropertyChanged is
        /// raised with "Value".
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
        /// Reading creates a tracker if there is none; assigning one moves the state-change hook to
        /// the new tracker, and assigning null makes the next read create a fresh one.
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
            // Moving to Deleted detaches the item from its parent and settles any stored parent
            // id.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only between OnDeserializing and OnDeserialized; FixupProtocolSettingEnum returns at
        /// once while it is true.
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
            IsDeserializing = false;
            // Tracking is switched on only here, after every member has been read.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Detaching goes through the setter, so the parent's collection loses this item too. The
        /// key step is called explicitly because the fixup reaches it only when tracking is on.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ProtocolSettingEnum = null;
            FixupProtocolSettingEnumKeys();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps both ends of the link and the tracker in step. Example: moving from parent A to
        /// parent B removes this item from A.ProtocolSettingEnumItems, adds it to B's collection,
        /// passes A to RecordOriginalValue, starts tracking on B if needed, and then settles the
        /// stored parent id.
        /// </summary>
        private void FixupProtocolSettingEnum(ProtocolSettingEnum previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks stop the two sides from adding or removing each other twice when
            // one side's fixup sets off the other's.
            if (previousValue != null && previousValue.ProtocolSettingEnumItems.Contains(this))
            {
                previousValue.ProtocolSettingEnumItems.Remove(this);
            }

            if (ProtocolSettingEnum != null)
            {
                if (!ProtocolSettingEnum.ProtocolSettingEnumItems.Contains(this))
                {
                    ProtocolSettingEnum.ProtocolSettingEnumItems.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original equals the new parent, the link is back where it started,
                // so the entry is dropped instead of recording a change. For example, with A
                // stored, moving from B back to A removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("ProtocolSettingEnum")
                    && (ChangeTracker.OriginalValues["ProtocolSettingEnum"] == ProtocolSettingEnum))
                {
                    ChangeTracker.OriginalValues.Remove("ProtocolSettingEnum");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSettingEnum", previousValue);
                }
                if (ProtocolSettingEnum != null && !ProtocolSettingEnum.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProtocolSettingEnum.StartTracking();
                }
                FixupProtocolSettingEnumKeys();
            }
        }

        /// <summary>
        /// Consumes a parent id held in the tracker's ExtendedProperties under
        /// "ProtocolSettingEnum.Id"; if no such entry exists, nothing happens.
        /// </summary>
        private void FixupProtocolSettingEnumKeys()
        {
            const string IdKeyName = "ProtocolSettingEnum.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                // Static Equals compares the boxed values. With a stored 5 and a new parent whose
                // Id is 7, or with no parent, 5 is recorded as the original id; if the parent's Id
                // is 5, nothing is recorded.
                if (ProtocolSettingEnum == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], ProtocolSettingEnum.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                // Removed in every case, so a stored id is handled only once.
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
