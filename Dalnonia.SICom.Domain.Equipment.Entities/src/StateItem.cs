/*
 * Holds one bit of a state as a serializable entity: scalar fields, eight text columns named
 * Lang_, a single State reference and a Translations collection of Translation objects that also
 * lists StateItem objects. Scalar setters raise PropertyChanged and move the change tracker to
 * Modified. Navigation setters and the collection's change event go through fixup methods, which
 * keep the other side's collection in step with this object. When tracking is on, they also record
 * original values in ChangeTracker. While the serializer fills the object, the IsDeserializing
 * flag makes those fixups return early, and tracking is switched on once it finishes.
 * NameTranslated picks display text for the current thread culture and falls back to Name.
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
    /// One bit (item) of a state.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(State))]
    [KnownType(typeof(Translation))]
    public class StateItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property. Once tracking is on, a change is refused unless the entity is in the Added
        /// state: a tracked Unchanged item with Id 5 given 6 throws, and nothing is stored or
        /// raised. Assigning the current value skips the whole block, so it never throws.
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
        /// String != compares by value, so assigning identical text raises no event and leaves the
        /// tracker state alone. Name is also the fallback returned by NameTranslated.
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
        /// Lifted != on Nullable&lt;int&gt; treats null and null as equal, so clearing an already
        /// null Bit raises nothing. Null against 0 counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<int> Bit
        {
            get { return _bit; }
            set
            {
                if (_bit != value)
                {
                    _bit = value;
                    OnPropertyChanged("Bit");
                }
            }
        }
        private Nullable<int> _bit;

        [DataMember]
        public Nullable<bool> DefaultFlagUp
        {
            get { return _defaultFlagUp; }
            set
            {
                if (_defaultFlagUp != value)
                {
                    _defaultFlagUp = value;
                    OnPropertyChanged("DefaultFlagUp");
                }
            }
        }
        private Nullable<bool> _defaultFlagUp;

        [DataMember]
        public Nullable<bool> DefaultFlagDown
        {
            get { return _defaultFlagDown; }
            set
            {
                if (_defaultFlagDown != value)
                {
                    _defaultFlagDown = value;
                    OnPropertyChanged("DefaultFlagDown");
                }
            }
        }
        private Nullable<bool> _defaultFlagDown;

        [DataMember]
        public Nullable<System.Guid> Guid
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
        private Nullable<System.Guid> _guid;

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
        /// NameTranslated reads this column for es-ES, Lang_02 for en-US and Lang_03 for tr-TR, and
        /// only when Translations is empty. No other Lang_ column is read in this class.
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
        /// The setter compares references and stores the new value before FixupState runs. The
        /// fixup therefore sees the old owner as its argument and the new one through this
        /// property.
        /// </summary>
        [DataMember]
        public State State
        {
            get { return _state; }
            set
            {
                if (!ReferenceEquals(_state, value))
                {
                    var previousValue = _state;
                    _state = value;
                    FixupState(previousValue);
                    OnNavigationPropertyChanged("State");
                }
            }
        }
        private State _state;

        /// <summary>
        /// The getter creates an empty collection on first use and hooks FixupTranslations to it.
        /// The setter works only while tracking is off, and it moves the handler from the old
        /// collection to the new one so that fixups follow whichever collection is live. After a
        /// null is assigned, the next get creates a fresh empty collection.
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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

        #region ChangeTracking

        /// <summary>
        /// Scalar changes mark the entity Modified unless it is Added or Deleted, so a pending
        /// insert or delete keeps its meaning. The event is raised in every case.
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
        /// Navigation changes do not touch the tracker state; the fixup methods record them in
        /// OriginalValues instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface event, so subscribers must go through INotifyPropertyChanged. Both
        /// OnPropertyChanged and OnNavigationPropertyChanged raise the private field behind it.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Serialized with the entity, so the tracker's state travels with it. The getter creates a
        /// tracker on first use, and the setter moves the ObjectStateChanging subscription, so only
        /// the current tracker's move to Deleted clears the associations.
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
        /// Going to Deleted detaches the item from its State and its Translations before the state
        /// change completes.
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
        /// Raised by the serializer before members are filled. The fixups check this flag so that
        /// associations read from the stream are not added a second time or recorded as changes.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking starts only after the whole object is filled, so the deserialized values become
        /// the baseline.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Setting State to null runs FixupState, which removes this item from the old State's
        /// StateItems. FixupStateKeys is then called directly, because FixupState calls it only
        /// when tracking is enabled. Whatever the collection reports as removed when Translations
        /// is cleared is handled by FixupTranslations.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            State = null;
            FixupStateKeys();
            Translations.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupState(State previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Keeps the old owner's StateItems list from still holding this item after the move;
            // the Contains checks make repeated calls harmless.
            if (previousValue != null && previousValue.StateItems.Contains(this))
            {
                previousValue.StateItems.Remove(this);
            }

            if (State != null)
            {
                if (!State.StateItems.Contains(this))
                {
                    State.StateItems.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going back to the recorded original undoes the change, so the entry is dropped.
                // Otherwise the previous owner is passed to RecordOriginalValue. Example: moving
                // from A to B records A; moving back from B to A finds A equal and removes the
                // entry.
                if (ChangeTracker.OriginalValues.ContainsKey("State")
                    && (ChangeTracker.OriginalValues["State"] == State))
                {
                    ChangeTracker.OriginalValues.Remove("State");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("State", previousValue);
                }
                // Starts tracking on a newly attached State that is not yet tracked, so the
                // related State is tracked as well.
                if (State != null && !State.ChangeTracker.ChangeTrackingEnabled)
                {
                    State.StartTracking();
                }
                FixupStateKeys();
            }
        }

        /// <summary>
        /// ExtendedProperties may carry "State.Id" as a key value without a State object. If there
        /// is no State, or its Id differs, the stored key is recorded as the original. The entry is
        /// removed either way, so it is consulted once. Example: stored 7 with State.Id 9 records
        /// 7; stored 7 with State.Id 7 only removes it.
        /// </summary>
        private void FixupStateKeys()
        {
            const string IdKeyName = "State.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (State == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], State.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        /// <summary>
        /// The association is many to many: each added Translation gets this item in its
        /// StateItems, and each removed one loses it. The Contains checks stop a second add or
        /// remove when the other side already reflects the change.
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
                    if (!item.StateItems.Contains(this))
                    {
                        item.StateItems.Add(this);
                    }
                    // With tracking on, an added item that is not yet tracked starts tracking, and
                    // the addition is logged under "Translations" so it can be persisted. Removals
                    // are logged the same way.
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
                    if (item.StateItems.Contains(this))
                    {
                        item.StateItems.Remove(this);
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
            get
            {
                // The Lang_ columns serve when the entity has no translations.
                string translated;
                // The Lang_ columns are used only when there are no Translation rows at all. If
                // any row exists, a culture with no matching row yields null instead of a column
                // value.
                if (this.Translations.Count == 0)
                {
                    // Matches the exact culture name. Any culture other than the three listed
                    // gives an empty string, and therefore Name.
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
                }
                else
                {
                    // Takes the first Translation whose Language.Culture equals the current
                    // culture name, or null when none matches.
                    Translation translation = this.Translations
                        .Where(x => x.Language.Culture == System.Threading.Thread.CurrentThread.CurrentCulture.Name)
                        .FirstOrDefault();
                    translated = translation != null ? translation.Translated : null;
                }
                // Null or empty text falls back to Name. Example: culture en-US, no translations
                // and Lang_02_EN_us null returns Name.
                return string.IsNullOrEmpty(translated) ? this.Name : translated;
            }
        }
    }
}
