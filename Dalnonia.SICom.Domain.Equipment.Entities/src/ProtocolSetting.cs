/*
 * Describes one protocol setting table as a serializable, self-tracking entity. It holds naming
 * and display fields, row layout values, command names, eight per-language label slots, a link to
 * the owning DefinitionSetVersion and a collection of ProtocolSettingItem rows. Each primitive
 * setter marks the lazily created ChangeTracker Modified and raises PropertyChanged.
 * FixupDefinitionSetVersion moves this setting between the old and new version's ProtocolSettings,
 * and FixupProtocolSettingItems sets or clears each item's back-reference. Fixup is skipped during
 * deserialization, after which tracking starts, and NameTranslated picks a language column from
 * the current thread culture.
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
    /// A communication protocol setting table (DNP3, 103, 104...).
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(ProtocolSettingItem))]
    public class ProtocolSetting : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key. A tracked instance may change it only in the Added state; any other
        /// tracked state throws InvalidOperationException.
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
        /// Name is also the fallback text NameTranslated returns when no language column is chosen
        /// or the chosen one is null or empty.
        /// </summary>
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

        /// <summary>
        /// Position is a plain integer with no range check, and it is zero on a new instance.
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

        /// <summary>
        /// Guid is a value type compared by value. Nothing here generates one, so a new instance
        /// keeps the default until assigned.
        /// </summary>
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

        /// <summary>
        /// Nullable comparison means null to 5 or 5 to null counts as a change, while null to null
        /// does not.
        /// </summary>
        [DataMember]
        public Nullable<int> Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private Nullable<int> _type;

        [DataMember]
        public string SubType
        {
            get { return _subType; }
            set
            {
                if (_subType != value)
                {
                    _subType = value;
                    OnPropertyChanged("SubType");
                }
            }
        }
        private string _subType;

        [DataMember]
        public string Protocol
        {
            get { return _protocol; }
            set
            {
                if (_protocol != value)
                {
                    _protocol = value;
                    OnPropertyChanged("Protocol");
                }
            }
        }
        private string _protocol;

        /// <summary>
        /// Rows is a required integer, unlike the nullable RowsPerRequest and PositionOffset below.
        /// </summary>
        [DataMember]
        public int Rows
        {
            get { return _rows; }
            set
            {
                if (_rows != value)
                {
                    _rows = value;
                    OnPropertyChanged("Rows");
                }
            }
        }
        private int _rows;

        /// <summary>
        /// No relation to Rows is enforced. For example, RowsPerRequest 20 with Rows 8 is accepted
        /// as it stands.
        /// </summary>
        [DataMember]
        public Nullable<int> RowsPerRequest
        {
            get { return _rowsPerRequest; }
            set
            {
                if (_rowsPerRequest != value)
                {
                    _rowsPerRequest = value;
                    OnPropertyChanged("RowsPerRequest");
                }
            }
        }
        private Nullable<int> _rowsPerRequest;

        [DataMember]
        public Nullable<int> PositionOffset
        {
            get { return _positionOffset; }
            set
            {
                if (_positionOffset != value)
                {
                    _positionOffset = value;
                    OnPropertyChanged("PositionOffset");
                }
            }
        }
        private Nullable<int> _positionOffset;

        /// <summary>
        /// The data-contract member name is taken from the property name, so renaming this property
        /// changes the serialized shape.
        /// </summary>
        [DataMember]
        public Nullable<int> ModbusAdress
        {
            get { return _modbusAdress; }
            set
            {
                if (_modbusAdress != value)
                {
                    _modbusAdress = value;
                    OnPropertyChanged("ModbusAdress");
                }
            }
        }
        private Nullable<int> _modbusAdress;

        /// <summary>
        /// The four command name strings are stored as given. Nothing here checks that they are
        /// set.
        /// </summary>
        [DataMember]
        public string CommandIndexName
        {
            get { return _commandIndexName; }
            set
            {
                if (_commandIndexName != value)
                {
                    _commandIndexName = value;
                    OnPropertyChanged("CommandIndexName");
                }
            }
        }
        private string _commandIndexName;

        [DataMember]
        public string CommandNameRead
        {
            get { return _commandNameRead; }
            set
            {
                if (_commandNameRead != value)
                {
                    _commandNameRead = value;
                    OnPropertyChanged("CommandNameRead");
                }
            }
        }
        private string _commandNameRead;

        [DataMember]
        public string CommandNameWrite
        {
            get { return _commandNameWrite; }
            set
            {
                if (_commandNameWrite != value)
                {
                    _commandNameWrite = value;
                    OnPropertyChanged("CommandNameWrite");
                }
            }
        }
        private string _commandNameWrite;

        [DataMember]
        public string CommandConfirmConfigName
        {
            get { return _commandConfirmConfigName; }
            set
            {
                if (_commandConfirmConfigName != value)
                {
                    _commandConfirmConfigName = value;
                    OnPropertyChanged("CommandConfirmConfigName");
                }
            }
        }
        private string _commandConfirmConfigName;

        /// <summary>
        /// NameTranslated returns this column when the current culture name is exactly "es-ES".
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

        /// <summary>
        /// NameTranslated returns this column for the culture name "en-US".
        /// </summary>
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

        /// <summary>
        /// NameTranslated returns this column for the culture name "tr-TR".
        /// </summary>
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

        /// <summary>
        /// Reference comparison makes assigning the current version a no-op. Otherwise the field
        /// changes first, so FixupDefinitionSetVersion can compare the new value with
        /// previousValue.
        /// </summary>
        [DataMember]
        public DefinitionSetVersion DefinitionSetVersion
        {
            get { return _definitionSetVersion; }
            set
            {
                if (!ReferenceEquals(_definitionSetVersion, value))
                {
                    var previousValue = _definitionSetVersion;
                    _definitionSetVersion = value;
                    FixupDefinitionSetVersion(previousValue);
                    OnNavigationPropertyChanged("DefinitionSetVersion");
                }
            }
        }
        private DefinitionSetVersion _definitionSetVersion;

        /// <summary>
        /// The getter creates the collection on first read with FixupProtocolSettingItems attached.
        /// Item additions and removals then flow through that handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<ProtocolSettingItem> ProtocolSettingItems
        {
            get
            {
                if (_protocolSettingItems == null)
                {
                    _protocolSettingItems = new TrackableCollection<ProtocolSettingItem>();
                    _protocolSettingItems.CollectionChanged += FixupProtocolSettingItems;
                }
                return _protocolSettingItems;
            }
            set
            {
                if (!ReferenceEquals(_protocolSettingItems, value))
                {
                    // Replacing the collection is refused while tracking is on. Before that point,
                    // for example while building the object, a whole list may be assigned.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so only the
                    // current collection rewrites item links.
                    if (_protocolSettingItems != null)
                    {
                        _protocolSettingItems.CollectionChanged -= FixupProtocolSettingItems;
                    }
                    _protocolSettingItems = value;
                    if (_protocolSettingItems != null)
                    {
                        _protocolSettingItems.CollectionChanged += FixupProtocolSettingItems;
                    }
                    OnNavigationPropertyChanged("ProtocolSettingItems");
                }
            }
        }
        private TrackableCollection<ProtocolSettingItem> _protocolSettingItems;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// For example, changing Visible on an Unchanged setting makes it Modified, while an Added
        /// or Deleted setting keeps its state.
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
        /// Raises the event without touching State. Relationship changes are recorded by the fixup
        /// methods.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is reachable only through the INotifyPropertyChanged interface and is backed
        /// by a private delegate.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Lazily created, and the setter keeps the delete handler attached to whichever tracker is
        /// current.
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
        /// Before this setting is marked Deleted, its link to the definition set version and its
        /// items are cleared.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only during data-contract deserialization. Both fixup methods return early while it
        /// is true.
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
            // Enables tracking once the payload is fully read. After this, collection replacement
            // throws and key changes are guarded.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // The parent link is cleared before the items. The explicit key fixup still processes
            // a stored "DefinitionSetVersion.Id" when the link was already null or tracking is
            // off, because the setter's fixup would not reach it in those cases.
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
            ProtocolSettingItems.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // This setting is removed from the previous version's ProtocolSettings and added to
            // the new one's. The Contains checks prevent a duplicate entry.
            if (previousValue != null && previousValue.ProtocolSettings.Contains(this))
            {
                previousValue.ProtocolSettings.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.ProtocolSettings.Contains(this))
                {
                    DefinitionSetVersion.ProtocolSettings.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the link returns to the value stored as original (compared by reference), the
                // entry is removed, which cancels the change; otherwise previousValue is recorded.
                // For example, V1→V2 records V1, and V2→V1 then removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                    && (ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                // A linked version that is not yet tracked starts tracking, so changes made on it
                // are recorded as well.
                if (DefinitionSetVersion != null && !DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    DefinitionSetVersion.StartTracking();
                }
                FixupDefinitionSetVersionKeys();
            }
        }

        /// <summary>
        /// This resolves a pending "DefinitionSetVersion.Id" entry. For example, a stored 12 with
        /// the linked version's Id 12 is simply removed. A stored 12 with Id 15, or with no linked
        /// version, records 12 as an original value and then removes the entry.
        /// </summary>
        private void FixupDefinitionSetVersionKeys()
        {
            const string IdKeyName = "DefinitionSetVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (DefinitionSetVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        private void FixupProtocolSettingItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // Each new item is pointed at this setting. When tracking is on, an untracked item
                // starts tracking before the addition is recorded under "ProtocolSettingItems".
                foreach (ProtocolSettingItem item in e.NewItems)
                {
                    item.ProtocolSetting = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProtocolSettingItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProtocolSettingItem item in e.OldItems)
                {
                    // The item's link is cleared only if it still points here, so an item already
                    // moved to another setting keeps its new owner.
                    if (ReferenceEquals(item.ProtocolSetting, this))
                    {
                        item.ProtocolSetting = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProtocolSettingItems", item);
                    }
                }
            }
        }

        #endregion

        // field no mapped in the database
        public string NameTranslated
        {
            // The value is computed on every read from CurrentCulture.Name, not the UI culture,
            // and is matched exactly. A variant such as "es-MX" or the neutral name "es" therefore
            // falls to the default branch.
            get
            {
                string translated;
                switch (System.Threading.Thread.CurrentThread.CurrentCulture.Name)
                {
                    case "es-ES":
                        translated = Lang_01_Es_es;
                        break;
                    case "en-US":
                        translated = Lang_02_EN_us;
                        break;
                    case "tr-TR":
                        translated = Lang_03_TR_tr;
                        break;
                    // Any other culture name yields an empty string here, which makes the return
                    // fall back to Name.
                    default:
                        translated = string.Empty;
                        break;
                }
                // If the chosen column is null or empty, Name is returned instead. For example,
                // under "en-US" with Lang_02_EN_us empty, the result is Name.
                return string.IsNullOrEmpty(translated) ? Name : translated;
            }
        }
    }
}
