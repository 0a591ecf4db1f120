/*
 * Defines Setting, a serializable entity holding a name, per-language name texts, ordering and
 * Modbus-related values, and links to a DefinitionSetVersion, a SettingGroup, Translations and
 * SettingItems. Each scalar setter goes through OnPropertyChanged, which raises PropertyChanged
 * and moves the change tracker to Modified. Navigation setters and collection-change handlers run
 * Fixup methods that keep the other end of each link in step and, while tracking is on, record
 * original values and collection edits. During DataContract deserialization the fixups are
 * skipped, and tracking is switched on when deserialization ends. Moving the tracker to Deleted
 * clears every link.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using Dalnonia.SICom.Domain.Core.Entities;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the DataContract serializer keep object identity, so a Setting
    /// reached again through its parents or children is written once and not duplicated or looped
    /// over. The KnownType list names the related entity types that appear in the navigation
    /// properties.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(SettingItem))]
    [KnownType(typeof(SettingGroup))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]public class Setting : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the data members below. Each setter compares the new value with its
        /// field first, so assigning an equal value raises no event and leaves the tracker state
        /// unchanged.
        /// </summary>
        private int _id;
        private string _name;
        private string _description;
        private int _position;
        private int _criterion;
        private bool _main;
        private bool _general;
        private Nullable<Guid> _guid;
        private int _helper;
        private Nullable<int> _featurePosition;
        private Nullable<short> _modbusAdress;
        private string _modbusMapCommandNameRead;
        private string _lang_01_Es_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private Nullable<Guid> _guidMaster;
        private string _profileId;
        private Nullable<int> _type;
        
    
        #region Propiedad base de texto
    
        /// <summary>
        /// Nombre del parámetro traducido a partir del idioma selaccionado en la GUI
        /// </summary>
        public string NameTranslated
        {
            get
            {
                // The Translations getter creates an empty collection on first use, so Count never
                // meets a null. When no Translation entries exist, the name comes from the fixed
                // per-language fields instead.
                if (this.Translations.Count == 0)
                {
                    return this.SettingNameTranslated(Thread.CurrentThread.CurrentCulture.Name);
                }
                else
                {
                    // Matches the current thread culture name exactly, for example "en-US",
                    // against each Translation's Language.Culture and takes the first hit. The
                    // plain string comparison is case-sensitive, so "en-us" would not match.
                    var translation = this.Translations.Where(x => x.Language.Culture == Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
                    var translated = translation == null ? null : translation.Translated;
                    // A missing match and a match with a null or empty text both fall back to
                    // Name. Once any Translation exists, the Lang_ fields are not consulted at
                    // all.
                    return string.IsNullOrEmpty(translated) ? this.Name : translated;
                }
            }
        }
    
        /// <summary>
        /// Nombre del parámetro traducido a partir de la cultura indicada como argumento del método.
        /// </summary>
        public string SettingNameTranslated(string culture)
        {
            string translated = string.Empty;
            // Only three culture names are mapped. Any other culture, for example "fr-FR", hits
            // the default branch, leaves translated empty and ends with Name, even if the matching
            // Lang_ field holds text.
            switch (culture)
            {
                case "es-ES":
                    translated = this.Lang_01_Es_es;
                    break;
                case "en-US":
                    translated = this.Lang_02_EN_us;
                    break;
                case "tr-TR":
                    translated = this.Lang_03_TR_tr;
                    break;
                default:
                    break;
            }
            // A mapped culture whose field is null or empty also yields Name. For "tr-TR" with
            // Lang_03_TR_tr unset, the result is Name.
            return string.IsNullOrEmpty(translated) ? this.Name : translated;
        }
        #endregion
    
        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // The equality check comes before the key guard, so assigning the current Id again
                // never throws, even on a tracked entity.
                if (_id != value)
                {
                    // Id is the key. While tracking is enabled it may change only in the Added
                    // state, so a deserialized Unchanged or Modified Setting rejects a new Id.
                    if(ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
    
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Same pattern as every scalar setter here: compare, store, then
                // OnPropertyChanged, which marks the entity Modified unless it is Added or
                // Deleted.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
    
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
    
        [DataMember]
        public int Criterion
        {
            get { return _criterion; }
            set
            {
                if (_criterion != value)
                {
                    _criterion = value;
                    OnPropertyChanged("Criterion");
                }
            }
        }
    
        [DataMember]
        public bool Main
        {
            get { return _main; }
            set
            {
                if (_main != value)
                {
                    _main = value;
                    OnPropertyChanged("Main");
                }
            }
        }
    
        [DataMember]
        public bool General
        {
            get { return _general; }
            set
            {
                if (_general != value)
                {
                    _general = value;
                    OnPropertyChanged("General");
                }
            }
        }
    
        [DataMember]
        public Nullable<Guid> Guid
        {
            get { return _guid; }
            set
            {
                // The lifted comparison on Nullable<Guid> treats two nulls as equal and null
                // against a value as different, so clearing a set Guid counts as a change.
                if (_guid != value)
                {
                    _guid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }
    
        [DataMember]
        public int Helper
        {
            get { return _helper; }
            set
            {
                if (_helper != value)
                {
                    _helper = value;
                    OnPropertyChanged("Helper");
                }
            }
        }
    
        [DataMember]
        public Nullable<int> FeaturePosition
        {
            get { return _featurePosition; }
            set
            {
                if (_featurePosition != value)
                {
                    _featurePosition = value;
                    OnPropertyChanged("FeaturePosition");
                }
            }
        }
    
        [DataMember]
        public Nullable<short> ModbusAdress
        {
            get { return _modbusAdress; }
            set
            {
                // Nullable short, so a set value lies in -32768 to 32767. Null is a separate,
                // distinct state that the comparison tracks as a change.
                if (_modbusAdress != value)
                {
                    _modbusAdress = value;
                    OnPropertyChanged("ModbusAdress");
                }
            }
        }
    
        [DataMember]
        public string ModbusMapCommandNameRead
        {
            get { return _modbusMapCommandNameRead; }
            set
            {
                if (_modbusMapCommandNameRead != value)
                {
                    _modbusMapCommandNameRead = value;
                    OnPropertyChanged("ModbusMapCommandNameRead");
                }
            }
        }
    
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
    
        [DataMember]
        public Nullable<Guid> GuidMaster
        {
            get { return _guidMaster; }
            set
            {
                if (_guidMaster != value)
                {
                    _guidMaster = value;
                    OnPropertyChanged("GuidMaster");
                }
            }
        }
    
        [DataMember]
        public string ProfileId
        {
            get { return _profileId; }
            set
            {
                if (_profileId != value)
                {
                    _profileId = value;
                    OnPropertyChanged("ProfileId");
                }
            }
        }
    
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

        /// <summary>
        /// True for a setting whose items are read ahead of every table read (see the setting
        /// read requests of the engine); null or false otherwise.
        /// </summary>
        [DataMember]
        public Nullable<bool> IsReadAlone
        {
            get { return _isReadAlone; }
            set
            {
                // Compares nullable booleans, so null, false and true are three distinct values.
                // Moving from null to false raises a change.
                if (_isReadAlone != value)
                {
                    _isReadAlone = value;
                    OnPropertyChanged("IsReadAlone");
                }
            }
        }
        private Nullable<bool> _isReadAlone;

        #endregion
    
        #region Navigation Properties
    
        [DataMember]
        public DefinitionSetVersion DefinitionSetVersion
        {
            get { return _definitionSetVersion; }
            set
            {
                // Reference comparison, so only assigning a different instance triggers fixup,
                // even if two instances carry the same Id.
                if (!ReferenceEquals(_definitionSetVersion, value))
                {
                    var previousValue = _definitionSetVersion;
                    _definitionSetVersion = value;
                    // The field is stored before the fixup so FixupDefinitionSetVersion sees the
                    // new parent through the property. The old parent is passed in so this Setting
                    // can be removed from its Settings.
                    FixupDefinitionSetVersion(previousValue);
                    // Navigation changes raise PropertyChanged without touching the tracker state.
                    // Any state handling is left to the fixup.
                    OnNavigationPropertyChanged("DefinitionSetVersion");
                }
            }
        }
        private DefinitionSetVersion _definitionSetVersion;
    
        [DataMember]
        public TrackableCollection<Translation> Translations
        {
            get
            {
                // Lazy creation also subscribes FixupTranslations, so items added to the default
                // collection are linked back to this Setting.
                if (_translations == null)
                {
                    _translations = new TrackableCollection<Translation>();
                    _translations.CollectionChanged += FixupTranslations;
                }
                return _translations;
            }
            set
            {
                if (!ReferenceEquals(_translations, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because
                    // adding or removing items that way would bypass the per-item recording done
                    // in FixupTranslations.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_translations != null)
                    {
                        // Unsubscribing the old collection stops its later edits from touching
                        // this Setting. Items already inside the new collection get no fixup,
                        // since no CollectionChanged fires for them here.
                        _translations.CollectionChanged -= FixupTranslations;
                    }
                    _translations = value;
                    if (_translations != null)
                    {
                        _translations.CollectionChanged += FixupTranslations;
                    }
                    OnNavigationPropertyChanged("Translations");
                }
            }
        }
        private TrackableCollection<Translation> _translations;
    
        [DataMember]
        public TrackableCollection<SettingItem> SettingItems
        {
            get
            {
                // Lazy creation subscribes FixupSettingItems, so adding an item sets its Setting
                // back to this one.
                if (_settingItems == null)
                {
                    _settingItems = new TrackableCollection<SettingItem>();
                    _settingItems.CollectionChanged += FixupSettingItems;
                }
                return _settingItems;
            }
            set
            {
                if (!ReferenceEquals(_settingItems, value))
                {
                    // Same rule as Translations: the collection may be swapped only while tracking
                    // is off, for example during deserialization.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingItems != null)
                    {
                        _settingItems.CollectionChanged -= FixupSettingItems;
                    }
                    // Only the handler moves between collections. Items already in the assigned
                    // collection keep whatever Setting they had.
                    _settingItems = value;
                    if (_settingItems != null)
                    {
                        _settingItems.CollectionChanged += FixupSettingItems;
                    }
                    OnNavigationPropertyChanged("SettingItems");
                }
            }
        }
        private TrackableCollection<SettingItem> _settingItems;
    
        [DataMember]
        public SettingGroup SettingGroup
        {
            get { return _settingGroup; }
            set
            {
                if (!ReferenceEquals(_settingGroup, value))
                {
                    var previousValue = _settingGroup;
                    _settingGroup = value;
                    // Runs after the field is stored so the new group is visible to
                    // FixupSettingGroup, which also detaches this Setting from the previous group.
                    FixupSettingGroup(previousValue);
                    OnNavigationPropertyChanged("SettingGroup");
                }
            }
        }
        private SettingGroup _settingGroup;

        #endregion
    
        #region ChangeTracking
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created lazily, so reading State in OnPropertyChanged or ChangeTrackingEnabled
                // in a setter never meets a null tracker.
                if(_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // There is no equality check here. Assigning the same tracker unsubscribes and then
            // subscribes again, leaving exactly one subscription. A null assignment leaves none
            // until the getter creates a new tracker.
            set
            {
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
        private ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the move to Deleted matters. Links are dropped so parents and related entities
            // no longer list a Setting that is about to be removed.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are, because a new or removed entity must not
            // turn into Modified. Any other state, including Unchanged, becomes Modified on any
            // scalar change, whether tracking is enabled or not.
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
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
    
        /// <summary>
        /// The event is implemented explicitly, so subscribers must go through an
        /// INotifyPropertyChanged reference. Handlers are stored in the private _propertyChanged
        /// event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion
    
        #region Association Fixup
        
        /// <summary>
        /// Set only between the OnDeserializing and OnDeserialized callbacks. Every Fixup method
        /// returns early while it is true, so links arriving from the serializer are not added
        /// twice or recorded as changes.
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
            // Every Setting that comes out of deserialization is tracked. From then on, collection
            // setters throw and Id changes are refused unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Setting null runs FixupDefinitionSetVersion, which removes this Setting from the old
            // parent's Settings.
            DefinitionSetVersion = null;
            // Called directly as well, because the fixup reaches the key check only when tracking
            // is enabled. This makes sure a stashed parent Id is resolved in every case.
            FixupDefinitionSetVersionKeys();
            Translations.Clear();
            // Clearing goes through the collection, so removal fixups run as the collection
            // reports them.
            SettingItems.Clear();
            SettingGroup = null;
            FixupSettingGroupKeys();
        }

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check keeps a Remove from running when the old parent no longer lists
            // this Setting.
            if (previousValue != null && previousValue.Settings.Contains(this))
            {
                previousValue.Settings.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                // The Contains check keeps this Setting from being listed twice when the parent's
                // collection already holds it, for example when the link was set from the parent
                // side.
                if (!DefinitionSetVersion.Settings.Contains(this))
                {
                    DefinitionSetVersion.Settings.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // This is to handle the case when the principal end is the one that is set.
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion") 
                    && (ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion))
                {
                    ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                if (DefinitionSetVersion != null && !DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A tracked Setting pulls its new parent into tracking, so later edits made on
                    // the parent are recorded too.
                    DefinitionSetVersion.StartTracking();
                }
                
                FixupDefinitionSetVersionKeys();
            }
        }

        private void FixupDefinitionSetVersionKeys()
        {
        // ExtendedProperties may hold a stashed "DefinitionSetVersion.Id" key. That stash is
        // compared with the current parent and then discarded.
        if (ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id"))
            {
                // For example, a stash of 7 with a new parent whose Id is 9, or with no parent,
                // records 7 as the original key. A parent whose Id is 7 records nothing.
                if (DefinitionSetVersion == null || !object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                // Removed in every case, so a stashed key is turned into an original value at most
                // once.
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
    
        private void FixupSettingGroup(SettingGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Mirrors FixupDefinitionSetVersion for the group link: the Setting is detached from
            // the old group's Settings only if that group still lists it.
            if (previousValue != null && previousValue.Settings.Contains(this))
            {
                previousValue.Settings.Remove(this);
            }

            if (SettingGroup != null)
            {
                // The Contains check keeps this Setting from being added twice to the group when
                // the link is being set from the group's side.
                if (!SettingGroup.Settings.Contains(this))
                {
                    SettingGroup.Settings.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // This is to handle the case when the principal end is the one that is set.
                if (ChangeTracker.OriginalValues.ContainsKey("SettingGroup") 
                    && (ChangeTracker.OriginalValues["SettingGroup"] == SettingGroup))
                {
                    ChangeTracker.OriginalValues.Remove("SettingGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingGroup", previousValue);
                }
                if (SettingGroup != null && !SettingGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    // The new group starts tracking along with this Setting, so later changes made
                    // through the group are recorded.
                    SettingGroup.StartTracking();
                }
                
                FixupSettingGroupKeys();
            }
        }

        private void FixupSettingGroupKeys()
        {
        // Same handling as the version key: a stashed "SettingGroup.Id" becomes an original value
        // only when the group is now null or has a different Id, and is then removed.
        if (ChangeTracker.ExtendedProperties.ContainsKey("SettingGroup.Id"))
            {
                if (SettingGroup == null || !object.Equals(ChangeTracker.ExtendedProperties["SettingGroup.Id"], SettingGroup.Id))
                {
                    ChangeTracker.RecordOriginalValue("SettingGroup.Id", ChangeTracker.ExtendedProperties["SettingGroup.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingGroup.Id");
            }
        }
    
        private void FixupTranslations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // The link is many-to-many: each new Translation also gets this Setting in its own
                // Settings, and the Contains check prevents duplicates when the other side raised
                // the change.
                foreach (Translation item in e.NewItems)
                {
                    if (!item.Settings.Contains(this))
                    {
                        item.Settings.Add(this);
                    }

                    // Edits are recorded only while tracking is on. Untracked Translations start
                    // tracking first so they follow this Setting's tracking.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Translations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Translation item in e.OldItems)
                {
                    // Detaches only when the Translation still lists this Setting, so a removal
                    // that started on the Translation side does not run twice.
                    if (item.Settings.Contains(this))
                    {
                         item.Settings.Remove(this);
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }
    
        private void FixupSettingItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (SettingItem item in e.NewItems)
                {
                    // One-to-many: assigning item.Setting runs that item's own fixup, which may
                    // take it out of another Setting's SettingItems before it joins this one.
                    item.Setting = this;

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (SettingItem item in e.OldItems)
                {
                    // Clears the back reference only if the item still points here. An item
                    // already moved to another Setting keeps its new owner.
                    if (ReferenceEquals(item.Setting, this))
                    {
                        item.Setting = null;
                    }

                    // Removals are recorded even when the item's Setting was already changed
                    // elsewhere, so the tracker reflects every edit made to this collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItems", item);
                    }
                }
            }
        }

        #endregion
    
    }
}
