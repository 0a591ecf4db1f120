/*
 * A change-tracked data-contract entity for one item of an enumerated setting, with a key, name,
 * numeric values, fixed per-language name columns and navigation links to a parent SettingEnum and
 * to collections of translations, rules and configuration sub items. Each scalar setter raises a
 * change notification and, through OnPropertyChanged, moves the tracker to Modified unless the
 * entity is Added or Deleted. Navigation setters and collection events run the Fixup methods,
 * which keep the other side of each association pointing back at this item and, while tracking is
 * enabled, record original values and collection additions and removals in the
 * ObjectChangeTracker. Fixups are skipped while IsDeserializing is set, tracking is turned on once
 * deserialization finishes, and a transition to Deleted clears every navigation property.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dalnonia.SICom.Domain.Core.Entities;
    using System.Threading;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer write each instance once and refer to it
    /// afterwards, so the two-way links between this item, its parent and its children can be
    /// serialized without looping; the KnownType list names the related types that appear in the
    /// graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(SettingEnum))]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(SettingItemEnum))]
    [KnownType(typeof(SettingItemEnumRule))]
    [KnownType(typeof(ConfigurationAtomSubItem))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class SettingEnumItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is treated as the key, so after tracking starts it may only change while the entity
        /// is still Added; for example, on a tracked Unchanged item with Id 5, assigning 6 throws,
        /// while assigning 5 again does nothing because the equality check runs first.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // When tracking is disabled the key can be changed freely, which is the case
                    // for a freshly constructed item before StartTracking or deserialization.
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
                // The inequality check keeps a same-value assignment from raising PropertyChanged
                // or marking the entity Modified; the other scalar setters follow the same rule.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
     
        [DataMember]
        public int? Value
        {
            get { return _value; }
            set
            {
                // The lifted comparison on int? treats null and null as equal and null and 3 as
                // different, so clearing an already null Value is a no-op while clearing 3 raises
                // the change.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }
        private Nullable<int> _value;
    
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
        public Nullable<int> CurveItemToken
        {
            get { return _curveItemToken; }
            set
            {
                if (_curveItemToken != value)
                {
                    _curveItemToken = value;
                    OnPropertyChanged("CurveItemToken");
                }
            }
        }
        private Nullable<int> _curveItemToken;
    
       
    
        /// <summary>
        /// Decimal equality ignores scale, so replacing 1.0m with 1.00m is seen as no change and
        /// neither notifies nor marks the entity Modified, and the stored scale stays 1.0m.
        /// </summary>
        [DataMember]
          public Nullable<decimal> ItemValue
        {
            get { return _itemValue; }
            set
            {
                if (_itemValue != value)
                {
                    _itemValue = value;
                    OnPropertyChanged("ItemValue");
                }
            }
        }
        private Nullable<decimal> _itemValue;
    
        /// <summary>
        /// Picks the display name for the current thread culture from one of two sources: when the
        /// Translations collection is empty, the fixed Lang_ columns via
        /// SettingEnumItemNameTranslated; otherwise only the Translation rows, falling back to
        /// Name. For example, with culture tr-TR and a single es-ES translation row, the result is
        /// Name even if Lang_03_TR_tr is filled. Reading Translations here creates the collection
        /// if it did not exist.
        /// </summary>
        public string NameTranlated
        {
            get
            {
                if( Translations.Count==0)
                    return SettingEnumItemNameTranslated(Thread.CurrentThread.CurrentCulture.Name);

                // The culture match is an exact string comparison against the current culture
                // name, and if several rows share that culture the first in collection order wins.
                Translation translation = Translations.Where(x => x.Language.Culture==Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
                string name = translation == null ? null : translation.Translated;
                // A missing row or a null or empty translated text both fall back to Name.
                if (string.IsNullOrEmpty(name))
                    return Name;
                return name;
            }
        }

        /// <summary>
        /// Maps an exact culture name to one fixed column: es-ES to Lang_01_Es_es, en-US to
        /// Lang_02_EN_us, tr-TR to Lang_03_TR_tr; any other string, including a different casing
        /// such as en-us, gives an empty name and so returns Name.
        /// </summary>
        public string SettingEnumItemNameTranslated(string culture)
        {
            string name;
            switch (culture)
            {
                case "es-ES":
                     name = Lang_01_Es_es;
                    break;
                case "en-US":
                    name = Lang_02_EN_us;
                    break;
                case "tr-TR":
                    name = Lang_03_TR_tr;
                    break;
                default:
                    name = string.Empty;
                    break;
            }

            // A null or empty column value returns Name, so the result is null only when Name is
            // null too.
            if (string.IsNullOrEmpty(name))
                return Name;
            return name;
        }
        /// <summary>
        /// The Lang_ columns are plain serialized strings whose setters mark the entity Modified
        /// like any other scalar.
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
    
        /// <summary>
        /// Within this class, the French, German and Portuguese columns are stored, serialized and
        /// change-tracked but are never read by SettingEnumItemNameTranslated.
        /// </summary>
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
        /// Nullable Guid compared with the lifted operator, so null to null is no change while null
        /// to a value raises GuidMaster.
        /// </summary>
        [DataMember]
        public Nullable<System.Guid> GuidMaster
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
        private Nullable<System.Guid> _guidMaster;

        /// <summary>
        /// Not a DataMember, so the data contract serializer leaves it out, and it has no change
        /// notification or tracking; it stays null until assigned, including after deserialization.
        /// </summary>
        public List<SettingItemEnumRule1> Rules { get; set; }

         #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Uses reference comparison, keeps the previous parent for FixupSettingEnum, and reports
        /// through OnNavigationPropertyChanged, which does not change the tracker State; change
        /// recording for this link happens in the fixup.
        /// </summary>
        [DataMember]
        public SettingEnum SettingEnum
        {
            get { return _settingEnum; }
            set
            {
                if (!ReferenceEquals(_settingEnum, value))
                {
                    // The previous parent is needed so the fixup can remove this item from its
                    // SettingEnumItems collection.
                    var previousValue = _settingEnum;
                    _settingEnum = value;
                    FixupSettingEnum(previousValue);
                    OnNavigationPropertyChanged("SettingEnum");
                }
            }
        }
        private SettingEnum _settingEnum;
    
        /// <summary>
        /// Many-to-many link: the fixup keeps this item inside each translation's own
        /// SettingEnumItems collection. The getter creates an empty collection with its handler on
        /// first read, so it never returns null unless null was assigned.
        /// </summary>
        [DataMember]
        public TrackableCollection<Translation> Translations
        {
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
                    // Swapping the whole collection records no additions or removals, so it is
                    // only allowed while tracking is off; with tracking on, callers must add and
                    // remove items on the existing collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // Detaching the handler from the old collection stops later edits to it from
                    // running fixups against this item.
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
    
        /// <summary>
        /// One-to-many children whose SettingEnumItem back-reference is set and cleared by
        /// FixupSettingItemEnums; lazy creation and setter rules match Translations.
        /// </summary>
        [DataMember]
        public TrackableCollection<SettingItemEnum> SettingItemEnums
        {
            get
            {
                if (_settingItemEnums == null)
                {
                    _settingItemEnums = new TrackableCollection<SettingItemEnum>();
                    _settingItemEnums.CollectionChanged += FixupSettingItemEnums;
                }
                return _settingItemEnums;
            }
            set
            {
                if (!ReferenceEquals(_settingItemEnums, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingItemEnums != null)
                    {
                        _settingItemEnums.CollectionChanged -= FixupSettingItemEnums;
                    }
                    _settingItemEnums = value;
                    if (_settingItemEnums != null)
                    {
                        _settingItemEnums.CollectionChanged += FixupSettingItemEnums;
                    }
                    OnNavigationPropertyChanged("SettingItemEnums");
                }
            }
        }
        private TrackableCollection<SettingItemEnum> _settingItemEnums;
    
        /// <summary>
        /// One-to-many rule children handled by FixupSettingItemEnumRules with the same lazy
        /// creation and setter rules.
        /// </summary>
        [DataMember]
        public TrackableCollection<SettingItemEnumRule> SettingItemEnumRules
        {
            get
            {
                if (_settingItemEnumRules == null)
                {
                    _settingItemEnumRules = new TrackableCollection<SettingItemEnumRule>();
                    _settingItemEnumRules.CollectionChanged += FixupSettingItemEnumRules;
                }
                return _settingItemEnumRules;
            }
            set
            {
                if (!ReferenceEquals(_settingItemEnumRules, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingItemEnumRules != null)
                    {
                        _settingItemEnumRules.CollectionChanged -= FixupSettingItemEnumRules;
                    }
                    _settingItemEnumRules = value;
                    if (_settingItemEnumRules != null)
                    {
                        _settingItemEnumRules.CollectionChanged += FixupSettingItemEnumRules;
                    }
                    OnNavigationPropertyChanged("SettingItemEnumRules");
                }
            }
        }
        private TrackableCollection<SettingItemEnumRule> _settingItemEnumRules;
    
        /// <summary>
        /// Besides the usual fixup handler, each sub item's HandleCascadeDelete is subscribed to
        /// this entity's ObjectStateChanging event, so a state change of this item reaches its sub
        /// items.
        /// </summary>
        [DataMember]
        public TrackableCollection<ConfigurationAtomSubItem> ConfigurationAtomSubItems
        {
            get
            {
                if (_configurationAtomSubItems == null)
                {
                    _configurationAtomSubItems = new TrackableCollection<ConfigurationAtomSubItem>();
                    _configurationAtomSubItems.CollectionChanged += FixupConfigurationAtomSubItems;
                }
                return _configurationAtomSubItems;
            }
            set
            {
                if (!ReferenceEquals(_configurationAtomSubItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The old items lose their subscription to this tracker and the new items gain
                    // one, so only members of the current collection receive this item's state
                    // changes.
                    if (_configurationAtomSubItems != null)
                    {
                        _configurationAtomSubItems.CollectionChanged -= FixupConfigurationAtomSubItems;
                        foreach (var item in _configurationAtomSubItems)
                        {
                            this.ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _configurationAtomSubItems = value;
                    if (_configurationAtomSubItems != null)
                    {
                        _configurationAtomSubItems.CollectionChanged += FixupConfigurationAtomSubItems;
                        foreach (var item in _configurationAtomSubItems)
                        {
                            this.ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("ConfigurationAtomSubItems");
                }
            }
        }
        private TrackableCollection<ConfigurationAtomSubItem> _configurationAtomSubItems;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted are kept so a new or removed entity is not downgraded; Unchanged or
        /// Modified becomes Modified. The State is assigned whether or not ChangeTrackingEnabled is
        /// set, and reading ChangeTracker here creates it if needed.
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
        /// Navigation changes only notify listeners; they do not alter State, since the fixup
        /// methods record them as original values or collection changes instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Implemented explicitly, so listeners subscribe through an INotifyPropertyChanged
        /// reference; both notification helpers raise the same private event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Created on first read with HandleObjectStateChanging attached; the setter moves that
        /// handler from the old tracker to the new one. As a DataMember, the tracker and its
        /// recorded changes travel with the serialized entity.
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
        
        /// <summary>
        /// A transition to Deleted clears all navigation properties, which through the fixups
        /// detaches this item from its parent and its related collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// Set by the serialization callbacks; while true every fixup returns immediately, so
        /// members filled in by the deserializer do not trigger back-reference changes or recorded
        /// changes.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Runs before any member is populated, so fixups are suppressed for the whole
        /// deserialization of this object.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Re-enables fixups and turns tracking on, so every deserialized item starts out tracked,
        /// using the deserialized tracker if one came with the data.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Clearing SettingEnum first runs FixupSettingEnum, which detaches the item from its
        /// parent and records the original; FixupSettingEnumKeys is then called again, and each
        /// collection Clear raises CollectionChanged into its fixup handler.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            SettingEnum = null;
            FixupSettingEnumKeys();
            Translations.Clear();
            SettingItemEnums.Clear();
            SettingItemEnumRules.Clear();
            ConfigurationAtomSubItems.Clear();
        }
    
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Keeps the parent's SettingEnumItems in step with this reference and records the change.
        /// Example with tracking on: moving from parent A to B records A as the original; moving
        /// back to A finds the stored original equal to the current parent and removes the entry,
        /// leaving no recorded change.
        /// </summary>
        private void FixupSettingEnum(SettingEnum previousValue)
        {
            // During deserialization both sides are populated from the data, so no fixup is done.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks stop the item being removed or added twice when the parent's
            // collection has already been updated from the other side.
            if (previousValue != null && previousValue.SettingEnumItems.Contains(this))
            {
                previousValue.SettingEnumItems.Remove(this);
            }
    
            if (SettingEnum != null)
            {
                if (!SettingEnum.SettingEnumItems.Contains(this))
                {
                    SettingEnum.SettingEnumItems.Add(this);
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingEnum")
                    && (ChangeTracker.OriginalValues["SettingEnum"] == SettingEnum))
                {
                    ChangeTracker.OriginalValues.Remove("SettingEnum");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingEnum", previousValue);
                }
                // A new parent that is not yet tracked is started, so the related graph is tracked
                // as a whole.
                if (SettingEnum != null && !SettingEnum.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingEnum.StartTracking();
                }
                FixupSettingEnumKeys();
            }
        }

        /// <summary>
        /// Consumes a pending SettingEnum.Id entry in ExtendedProperties: if there is no parent or
        /// the parent's Id differs, the stored value is recorded as an original value; in every
        /// case the entry is removed. For example, a stored 7 with a parent Id of 7 is simply
        /// dropped, while a stored 7 with parent Id 9 is recorded first.
        /// </summary>
        private void FixupSettingEnumKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingEnum.Id"))
            {
                if (SettingEnum == null || !Object.Equals(ChangeTracker.ExtendedProperties["SettingEnum.Id"], SettingEnum.Id))
                {
                    ChangeTracker.RecordOriginalValue("SettingEnum.Id", ChangeTracker.ExtendedProperties["SettingEnum.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingEnum.Id");
            }
        }
    
        /// <summary>
        /// For added translations, this item is put into the translation's SettingEnumItems if
        /// absent, the translation starts tracking if needed, and the addition is recorded; removed
        /// translations lose this item and the removal is recorded. A Reset event carries no item
        /// lists and is not handled here.
        /// </summary>
        private void FixupTranslations(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Translation item in e.NewItems)
                {
                    if (!item.SettingEnumItems.Contains(this))
                    {
                        item.SettingEnumItems.Add(this);
                    }
    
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
                    if (item.SettingEnumItems.Contains(this))
                    {
                        item.SettingEnumItems.Remove(this);
                    }
    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Added children get their back-reference set to this item; removed children are cleared
        /// only if they still point here, so a child already moved to another item keeps its new
        /// parent.
        /// </summary>
        private void FixupSettingItemEnums(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (SettingItemEnum item in e.NewItems)
                {
                    item.SettingEnumItem = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItemEnums", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (SettingItemEnum item in e.OldItems)
                {
                    if (ReferenceEquals(item.SettingEnumItem, this))
                    {
                        item.SettingEnumItem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnums", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern as FixupSettingItemEnums, recorded under the SettingItemEnumRules name.
        /// </summary>
        private void FixupSettingItemEnumRules(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (SettingItemEnumRule item in e.NewItems)
                {
                    item.SettingEnumItem = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingItemEnumRules", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (SettingItemEnumRule item in e.OldItems)
                {
                    if (ReferenceEquals(item.SettingEnumItem, this))
                    {
                        item.SettingEnumItem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnumRules", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern as the other one-to-many fixups, with the HandleCascadeDelete subscription
        /// added for new items and removed for old ones regardless of whether tracking is enabled.
        /// </summary>
        private void FixupConfigurationAtomSubItems(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.NewItems)
                {
                    item.SettingEnumItem = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                    this.ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.SettingEnumItem, this))
                    {
                        item.SettingEnumItem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                    this.ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates an untracked item; the tracker and every navigation collection are created
        /// lazily on first access.
        /// </summary>
        public SettingEnumItem() { }
    }
}
