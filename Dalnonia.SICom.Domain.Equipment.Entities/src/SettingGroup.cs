/*
 * Defines a serializable, self-tracking setting group that holds a name, a description, a position
 * and up to eight per-language strings, and belongs to one ProductionEquipmentVersion while owning
 * a collection of Setting items. Property setters raise change notification and move the
 * ChangeTracker to Modified. Navigation setters and collection events run fixup methods that keep
 * both sides of each association pointing at each other and record original values while tracking
 * is on. During deserialization the IsDeserializing flag suppresses those fixups. Tracking is
 * switched on once the object has been rebuilt, and moving to the Deleted state detaches the group
 * from all related objects.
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
    /// A group of settings.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProductionEquipmentVersion))]
    [KnownType(typeof(Setting))]
    public class SettingGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key, so once tracking is on it may only change while the object is still
        /// Added; an Unchanged or Modified group throws instead of silently re-keying a row.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Reading ChangeTracker here creates the tracker on first use, so this check
                    // never meets a null tracker.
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

        /// <summary>
        /// The language strings are plain columns; NameTranslated reads only the first three of
        /// them, chosen by the current thread culture.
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

        /// <summary>
        /// Many-to-one link to the owning version; assigning it also updates the version's
        /// SettingGroups collection through FixupProductionEquipmentVersion.
        /// </summary>
        [DataMember]
        public ProductionEquipmentVersion ProductionEquipmentVersion
        {
            get { return _productionEquipmentVersion; }
            set
            {
                if (!ReferenceEquals(_productionEquipmentVersion, value))
                {
                    var previousValue = _productionEquipmentVersion;
                    // The field is written before the fixup runs, so if the fixup leads back into
                    // this setter with the same object, the ReferenceEquals check turns that call
                    // into a no-op instead of a loop.
                    _productionEquipmentVersion = value;
                    FixupProductionEquipmentVersion(previousValue);
                    OnNavigationPropertyChanged("ProductionEquipmentVersion");
                }
            }
        }
        private ProductionEquipmentVersion _productionEquipmentVersion;

        [DataMember]
        public TrackableCollection<Setting> Settings
        {
            get
            {
                // The collection is created lazily and wired to FixupSettings at once, so items
                // added through the getter are always fixed up.
                if (_settings == null)
                {
                    _settings = new TrackableCollection<Setting>();
                    _settings.CollectionChanged += FixupSettings;
                }
                return _settings;
            }
            set
            {
                if (!ReferenceEquals(_settings, value))
                {
                    // Swapping the whole collection while tracking is on would bypass the per-item
                    // addition and removal records, so it is refused; only an untracked group may
                    // be given a new collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_settings != null)
                    {
                        // Unhook the old collection first so it no longer drives fixups for this
                        // group after it is replaced.
                        _settings.CollectionChanged -= FixupSettings;
                    }
                    _settings = value;
                    if (_settings != null)
                    {
                        _settings.CollectionChanged += FixupSettings;
                    }
                    OnNavigationPropertyChanged("Settings");
                }
            }
        }
        private TrackableCollection<Setting> _settings;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Scalar changes mark the object Modified unless it is Added (still an insert) or Deleted
        /// (a delete must stay a delete); listeners are notified either way.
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
        /// Reference and collection changes are tracked through original values and collection
        /// records, so this only notifies and leaves the state untouched.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is exposed only through the interface; the private backing event is raised by
        /// the two notify methods above.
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
                // The tracker is created on first access and immediately subscribed, so the
                // Deleted handler is in place before any state change can happen.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // A tracker supplied from outside, for example by deserialization, is subscribed
                // in place of the old one so that exactly one tracker drives
                // HandleObjectStateChanging.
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
        /// Entering Deleted cuts every association, so the group leaves its version's collection
        /// and its settings lose their back reference.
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
        /// While this flag is true the fixup methods return at once, because the serialized graph
        /// already carries both ends of each link.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts only after the whole object is read, so setters run during
            // deserialization record nothing.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Setting the reference to null runs FixupProductionEquipmentVersion, which removes
            // this group from the old version's SettingGroups.
            ProductionEquipmentVersion = null;
            // The fixup only reconciles the stored foreign key while tracking is on, so it is
            // called here as well to cover an untracked group.
            FixupProductionEquipmentVersionKeys();
            // Clearing goes through the collection, so FixupSettings handles whatever removal
            // event the collection raises for the settings.
            Settings.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps the two-way link consistent: this group is removed from the previous version's
        /// SettingGroups and added once to the new one's, after which the change is recorded for
        /// the tracker.
        /// </summary>
        private void FixupProductionEquipmentVersion(ProductionEquipmentVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks stop a group from being removed twice or listed twice when the
            // other side has already done its part.
            if (previousValue != null && previousValue.SettingGroups.Contains(this))
            {
                previousValue.SettingGroups.Remove(this);
            }

            if (ProductionEquipmentVersion != null)
            {
                if (!ProductionEquipmentVersion.SettingGroups.Contains(this))
                {
                    ProductionEquipmentVersion.SettingGroups.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going from A to B records A as the original; setting A again finds the stored
                // original equal to the current value and drops the record, so a round trip leaves
                // nothing to persist.
                if (ChangeTracker.OriginalValues.ContainsKey("ProductionEquipmentVersion")
                    && (ChangeTracker.OriginalValues["ProductionEquipmentVersion"] == ProductionEquipmentVersion))
                {
                    ChangeTracker.OriginalValues.Remove("ProductionEquipmentVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipmentVersion", previousValue);
                }
                // A newly attached version is brought into tracking so that changes on both ends
                // of the link are captured.
                if (ProductionEquipmentVersion != null && !ProductionEquipmentVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProductionEquipmentVersion.StartTracking();
                }
                FixupProductionEquipmentVersionKeys();
            }
        }

        /// <summary>
        /// Reconciles the foreign key stored in ExtendedProperties under the name
        /// ProductionEquipmentVersion.Id with the current reference.
        /// </summary>
        private void FixupProductionEquipmentVersionKeys()
        {
            const string IdKeyName = "ProductionEquipmentVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                // If the reference is gone or now carries another Id, the stored key is kept as
                // the original value, e.g. stored 7 and new version Id 9 records 7.
                if (ProductionEquipmentVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], ProductionEquipmentVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                // The entry is removed in every case, so a stored key is reconciled at most once
                // and cannot go stale later.
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// Runs on every change of Settings and points each added setting at this group, records it
        /// while tracking is on, and detaches removed ones.
        /// </summary>
        private void FixupSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Setting item in e.NewItems)
                {
                    // Assigning SettingGroup sets the setting's side of the link, so adding to
                    // this collection is enough to attach a setting.
                    item.SettingGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Settings", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Setting item in e.OldItems)
                {
                    // A removed setting is detached only if it still points here; one already
                    // moved to another group keeps its new owner.
                    if (ReferenceEquals(item.SettingGroup, this))
                    {
                        item.SettingGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Settings", item);
                    }
                }
            }
        }

        #endregion

        // field no mapped in the database
        public string NameTranslated
        {
            get
            {
                string translated;
                // Only the exact names es-ES, en-US and tr-TR are matched, so es-MX or fr-FR fall
                // to the default branch.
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
                    default:
                        translated = string.Empty;
                        break;
                }
                // A null or empty translation falls back to Name; for example, under de-DE the
                // result is Name even when Lang_05_DE_de holds text.
                return string.IsNullOrEmpty(translated) ? Name : translated;
            }
        }
    }
}
