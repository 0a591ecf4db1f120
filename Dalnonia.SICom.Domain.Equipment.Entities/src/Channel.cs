/*
 * Defines a Channel entity that stores its own values, tracks its changes and keeps its links to a
 * DefinitionSetVersion and to Translation items in step on both sides. Each primitive setter
 * compares the new value with the old one and, only on a real change, calls OnPropertyChanged,
 * which marks the change tracker Modified and raises PropertyChanged. Setting
 * DefinitionSetVersion, or changing the Translations collection, goes through fixup methods that
 * update the other side's Channels or Channel collection and record original values or collection
 * additions and removals in the ChangeTracker. During data contract deserialization the fixups are
 * skipped, and tracking is switched on once deserialization ends. NameTranslated picks the
 * translation for the current thread culture and falls back to Name.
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
    /// IsReference = true makes the serializer write shared objects once and refer back to them,
    /// which lets the Channel to DefinitionSetVersion and Channel to Translation cycles serialize;
    /// the KnownType entries name the related types the serializer meets in the navigation members.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(Translation))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class Channel : IObjectWithChangeTracker , INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key: once tracking is enabled, changing it throws unless the state is Added.
        /// Assigning the same value returns early, so a tracked Modified channel with Id 5 accepts
        /// Id = 5 silently but throws on Id = 6.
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
        /// String != compares text, so assigning equal text raises no notification and leaves the
        /// state alone; Name is also the fallback that NameTranslated returns.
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
        /// ColorA, ColorR, ColorG and ColorB each hold 0 to 255 and are set independently, so
        /// changing all four raises up to four notifications, each one passing through
        /// OnPropertyChanged.
        /// </summary>
        [DataMember]
        public byte ColorA
        {
            get { return _colorA; }
            set
            {
                if (_colorA != value)
                {
                    _colorA = value;
                    OnPropertyChanged("ColorA");
                }
            }
        }
        private byte _colorA;
    
        [DataMember]
        public byte ColorR
        {
            get { return _colorR; }
            set
            {
                if (_colorR != value)
                {
                    _colorR = value;
                    OnPropertyChanged("ColorR");
                }
            }
        }
        private byte _colorR;
    
        [DataMember]
        public byte ColorG
        {
            get { return _colorG; }
            set
            {
                if (_colorG != value)
                {
                    _colorG = value;
                    OnPropertyChanged("ColorG");
                }
            }
        }
        private byte _colorG;
    
        [DataMember]
        public byte ColorB
        {
            get { return _colorB; }
            set
            {
                if (_colorB != value)
                {
                    _colorB = value;
                    OnPropertyChanged("ColorB");
                }
            }
        }
        private byte _colorB;
    
        [DataMember]
        public string Type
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
        private string _type;
    
        /// <summary>
        /// The Lang_ columns are plain strings kept apart from the Translations collection;
        /// NameTranslated does not read them.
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
    
        /// <summary>
        /// The command name strings are only stored, compared and reported here; nothing else in
        /// this class reads them.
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
        public string CommandReadConfigName
        {
            get { return _commandReadConfigName; }
            set
            {
                if (_commandReadConfigName != value)
                {
                    _commandReadConfigName = value;
                    OnPropertyChanged("CommandReadConfigName");
                }
            }
        }
        private string _commandReadConfigName;
    
        [DataMember]
        public string CommandWriteConfigName
        {
            get { return _commandWriteConfigName; }
            set
            {
                if (_commandWriteConfigName != value)
                {
                    _commandWriteConfigName = value;
                    OnPropertyChanged("CommandWriteConfigName");
                }
            }
        }
        private string _commandWriteConfigName;
    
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
        /// Comparison on Nullable&lt;int&gt; is lifted: null equals null, but null and 0 differ, so
        /// changing null to 0 counts as a change and raises a notification.
        /// </summary>
        [DataMember]
        public Nullable<int> ModbusAddressConfig
        {
            get { return _modbusAddressConfig; }
            set
            {
                if (_modbusAddressConfig != value)
                {
                    _modbusAddressConfig = value;
                    OnPropertyChanged("ModbusAddressConfig");
                }
            }
        }
        private Nullable<int> _modbusAddressConfig;
    
        /// <summary>
        /// DefaultState and DefaultStateBit compare as nullable Guids, so clearing a value to null
        /// is a change, while assigning null again is not.
        /// </summary>
        [DataMember]
        public Nullable<global::System.Guid> DefaultState
        {
            get { return _defaultState; }
            set
            {
                if (_defaultState != value)
                {
                    _defaultState = value;
                    OnPropertyChanged("DefaultState");
                }
            }
        }
        private Nullable<global::System.Guid> _defaultState;
    
        [DataMember]
        public Nullable<global::System.Guid> DefaultStateBit
        {
            get { return _defaultStateBit; }
            set
            {
                if (_defaultStateBit != value)
                {
                    _defaultStateBit = value;
                    OnPropertyChanged("DefaultStateBit");
                }
            }
        }
        private Nullable<global::System.Guid> _defaultStateBit;
    
        /// <summary>
        /// The type is written as global::System.Guid so that it stays distinct from this property,
        /// which is itself named Guid.
        /// </summary>
        [DataMember]
        public Nullable<global::System.Guid> Guid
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
        private Nullable<global::System.Guid> _guid;
    
        [DataMember]
        public Nullable<int> Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged("Index");
                }
            }
        }
        private Nullable<int> _index;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The old reference is kept before assigning so FixupDefinitionSetVersion can detach this
        /// channel from the previous owner's Channels. Reference equality is used, so assigning the
        /// same instance does nothing. It notifies through OnNavigationPropertyChanged, which
        /// leaves the state alone; the fixup records the original value instead.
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
    
        [DataMember]
        public TrackableCollection<Translation> Translations
        {
            // Created on first read and wired to FixupTranslations, so items added even to a fresh
            // channel get the back-reference and tracking records.
            get
            {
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
                    // Replacing the whole collection while tracking is enabled is refused, because
                    // a swap raises no per-item events and so would record no additions or
                    // removals; only the contents may change then.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    // The handler is moved from the old collection to the new one, so later edits
                    // to a detached collection no longer touch this channel. Assigning null is
                    // allowed; the next read then creates an empty collection.
                    if (_translations != null)
                    {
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

        #endregion

        #region Methods calls OnXXXChanged() for Primitive and Navigation Properties

        /// <summary>
        /// Added and Deleted are kept as they are, since turning them into Modified would lose the
        /// pending insert or delete; any other state becomes Modified. This happens whether or not
        /// ChangeTrackingEnabled is set, and reading ChangeTracker creates a tracker if none
        /// exists.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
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
        /// Navigation changes only notify; their tracking is done by the fixup methods through
        /// recorded original values and collection records.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// The event is implemented explicitly, so handlers subscribe through an
        /// INotifyPropertyChanged reference, while the class raises the private backing event; the
        /// null check covers the case of no subscribers.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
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

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Marked DataMember so the tracking state travels with the entity. The getter creates a
        /// tracker on demand; the setter moves the state-changing handler from the old tracker to
        /// the new one, so only the current tracker can trigger ClearNavigationProperties. Setting
        /// null makes the next read create a fresh tracker.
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

        /// <summary>
        /// When the state is about to become Deleted, the links are cleared first, so the channel
        /// leaves its DefinitionSetVersion's Channels and all its Translations.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Methods invoked during deserialization.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Set before any member is filled in, so setters and collection events fired during
        /// deserialization skip the fixups and take the relationships exactly as serialized.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            this.IsDeserializing = true;
        }

        /// <summary>
        /// Once all members are filled, the flag is cleared and tracking turned on, so changes made
        /// to a deserialized channel from then on are recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            this.IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Clear the properties that represent relationships to other entities.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Assigning null goes through the setter, so the fixup removes this channel from the
            // old owner's Channels. The keys fixup is called again here because the setter only
            // calls it when tracking is enabled.
            this.DefinitionSetVersion = null;

            FixupDefinitionSetVersionKeys();
            Translations.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Returns at once during deserialization. The Contains checks stop a channel from being
        /// added twice or removed when absent, when the other side has already updated its
        /// collection.
        /// </summary>
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (this.IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Channels.Contains(this))
            {
                previousValue.Channels.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.Channels.Contains(this))
                {
                    DefinitionSetVersion.Channels.Add(this);
                }
            }

            // If the recorded original equals the current value, the change has been undone and
            // the entry is dropped; otherwise previousValue is recorded. Example: original A set
            // to B records A; setting it back to A finds A equal to the current value and removes
            // the entry. The == here compares references.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DefinitionSetVersion")
                    && ChangeTracker.OriginalValues["DefinitionSetVersion"] == DefinitionSetVersion)
                {
                    ChangeTracker.OriginalValues.Remove("DefinitionSetVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion", previousValue);
                }
                // Tracking is started on the new owner too, so its own changes are recorded
                // alongside this channel's.
                if (DefinitionSetVersion != null && !DefinitionSetVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    DefinitionSetVersion.StartTracking();
                }
                FixupDefinitionSetVersionKeys();
            }
        }

        /// <summary>
        /// A "DefinitionSetVersion.Id" value in ExtendedProperties is consumed once: if there is no
        /// current owner or object.Equals finds its Id different, the stored value is recorded as
        /// the original key; either way the entry is removed. Example: stored 7 with owner Id 7
        /// records nothing, stored 7 with owner Id 9 records 7.
        /// </summary>
        private void FixupDefinitionSetVersionKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id"))
            {
                if (DefinitionSetVersion == null
                    || !object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }

        /// <summary>
        /// Skipped during deserialization. Each Translation has its own Channel collection, so
        /// added items get this channel added to it and removed items have it taken out; the
        /// Contains checks stop duplicates. A replace event carries both NewItems and OldItems, so
        /// both loops run.
        /// </summary>
        private void FixupTranslations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Translation item in e.NewItems)
                {
                    if (!item.Channel.Contains(this))
                    {
                        item.Channel.Add(this);
                    }

                    // With tracking on, each new item starts tracking if it has not yet, and the
                    // addition is recorded under "Translations" so it can be replayed later.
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
                    if (item.Channel.Contains(this))
                    {
                        item.Channel.Remove(this);
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }

        #endregion


        // field no mapped in the database
        public string NameTranslated 
        {
            // Not a DataMember, so it is never serialized and is worked out on every read. With no
            // translations it returns Name without looking at the culture; reading Translations
            // creates the collection if it is missing.
            get 
            {
                if (this.Translations.Count == 0)
                {
                    return Name;
                }

                // Culture is compared to CurrentCulture.Name with ordinal, case-sensitive ==:
                // under "fr-FR" only a Culture of exactly "fr-FR" matches, not "fr" or "fr-fr".
                // When several match, the first in collection order wins.
                Translation translation = this.Translations
                    .Where(x => x.Language.Culture == System.Threading.Thread.CurrentThread.CurrentCulture.Name)
                    .FirstOrDefault();
                string Translated = translation != null ? translation.Translated : null;

                // A missing match, or a match whose Translated text is null or empty, falls back
                // to Name, so an untranslated entry never shows as blank.
                if (string.IsNullOrEmpty(Translated))
                {
                    return this.Name;
                }

                return Translated;

            }
        }
    }

}
