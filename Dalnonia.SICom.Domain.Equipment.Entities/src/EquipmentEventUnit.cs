/*
 * Represents a unit attached to an equipment event: an ID, a name, a description and per-language
 * label columns, plus links to one EquipmentEvent and to many Translations. Every setter reports
 * to OnPropertyChanged or OnNavigationPropertyChanged, and only the first of these moves the
 * lazily created ObjectChangeTracker to Modified. Changing a link runs a fixup method that updates
 * the other end of the association and, while tracking is enabled, passes the change to the
 * tracker. The IsDeserializing flag is raised between the two serialization callbacks and turns
 * the fixups off until the object has been read, after which tracking is switched on.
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
    /// Unit of the value of an event.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(EquipmentEvent))]
    [KnownType(typeof(Translation))]
    public class EquipmentEventUnit : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Id is the key, so once tracking is on it can change only in the Added state.
                    // An entity with tracking enabled and state Unchanged throws here, while one
                    // in the Added state, or with tracking off, may take a new Id.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    // Goes through OnPropertyChanged, so an Added entity stays Added after its key
                    // is set.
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
                // C# compares strings by value here, so assigning an equal string raises no
                // notification and leaves the tracker state alone.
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
        /// Each Lang_ column is a plain tracked string: setting a different value marks the entity
        /// Modified unless it is Added or Deleted.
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
        public EquipmentEvent EquipmentEvent
        {
            get { return _equipmentEvent; }
            set
            {
                // Reference comparison: re-assigning the same instance runs no fixup and raises no
                // notification.
                if (!ReferenceEquals(_equipmentEvent, value))
                {
                    // The old value is kept so FixupEquipmentEvent can detach it and hand it to
                    // the tracker.
                    var previousValue = _equipmentEvent;
                    _equipmentEvent = value;
                    FixupEquipmentEvent(previousValue);
                    // A navigation change notifies listeners but does not move the entity to
                    // Modified; the tracker hears of it only through the fixup.
                    OnNavigationPropertyChanged("EquipmentEvent");
                }
            }
        }
        private EquipmentEvent _equipmentEvent;

        [DataMember]
        public TrackableCollection<Translation> Translations
        {
            get
            {
                // Created on first read and wired to FixupTranslations, so this getter never
                // returns null and later adds and removes are mirrored on the Translation side.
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
                    // With tracking on, replacing the whole collection is refused; edits must go
                    // through the collection itself so the fixup can record them.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to a
                    // collection no longer held here are not mirrored. Null may be assigned, and
                    // the next read then creates an empty collection.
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

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept, and any other state becomes Modified. For example, an
            // Unchanged entity whose Name changes turns Modified, while a Deleted one stays
            // Deleted.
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

        /// <summary>
        /// Implemented explicitly, so listeners subscribe through an INotifyPropertyChanged
        /// reference.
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
                // Created on first access. Any read of ChangeTracker, including the reads in
                // setters and fixups, can create the tracker and its subscription to state
                // changes.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Swapping trackers moves the HandleObjectStateChanging subscription, so only the
                // current tracker can trigger ClearNavigationProperties. Setting null leaves the
                // next read to create a new tracker.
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
            // A move to Deleted drops the links: the event link is cleared through its fixup, and
            // the Translations collection is emptied.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is true both fixup methods return at once, so references filled in
            // by the serializer are neither mirrored nor recorded as changes.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts only after this object has been read, so the values it was
            // deserialized with are not taken as edits.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Assigning null runs FixupEquipmentEvent, which clears the event's back reference if
            // it still points here.
            EquipmentEvent = null;
            Translations.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupEquipmentEvent(EquipmentEvent previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // A previous event is cleared only if it still points at this unit, so one already
            // given to another unit keeps that link.
            if (previousValue != null && ReferenceEquals(previousValue.EquipmentEventUnit, this))
            {
                previousValue.EquipmentEventUnit = null;
            }

            if (EquipmentEvent != null)
            {
                // One-to-one link: the new event is pointed back at this unit.
                EquipmentEvent.EquipmentEventUnit = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // When the new value equals the stored original, the change has been undone and
                // the entry is dropped. For example, with original A, setting B records A, and
                // setting A again finds A stored and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("EquipmentEvent")
                    && (ChangeTracker.OriginalValues["EquipmentEvent"] == EquipmentEvent))
                {
                    ChangeTracker.OriginalValues.Remove("EquipmentEvent");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EquipmentEvent", previousValue);
                }
                // A newly linked event that is not yet tracked starts tracking, so its own changes
                // are recorded as well.
                if (EquipmentEvent != null && !EquipmentEvent.ChangeTracker.ChangeTrackingEnabled)
                {
                    EquipmentEvent.StartTracking();
                }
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
                foreach (Translation item in e.NewItems)
                {
                    // Many-to-many link: the Contains checks keep duplicates out of both sides and
                    // stop a mirrored add from repeating.
                    if (!item.EquipmentEventUnits.Contains(this))
                    {
                        item.EquipmentEventUnits.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // With tracking on, an untracked Translation starts tracking first, and
                        // then the addition is recorded under the Translations key.
                        ChangeTracker.RecordAdditionToCollectionProperties("Translations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Translation item in e.OldItems)
                {
                    // A removed Translation loses its reference to this unit, and the removal is
                    // recorded when tracking is on.
                    if (item.EquipmentEventUnits.Contains(this))
                    {
                        item.EquipmentEventUnits.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }

        #endregion
    }
}
