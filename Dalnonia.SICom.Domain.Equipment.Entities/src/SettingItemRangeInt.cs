/*
 * Holds an integer range (Min, Max, Default), a unit and per-language unit texts for one
 * SettingItem, as a serializable entity that tracks its own changes. Every scalar setter goes
 * through OnPropertyChanged, which marks the shared ChangeTracker as Modified unless the entity is
 * Added or Deleted, then raises PropertyChanged. Assigning SettingItem runs FixupSettingItem,
 * which keeps the SettingItem's back-reference in step and records the previous reference as an
 * original value while tracking is on. Deserialization sets IsDeserializing so fixups are skipped,
 * then turns tracking on. UnitTranslated picks a unit text from the current thread culture.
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
    /// Integer range of a setting item.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(SettingItem))]
    public class SettingItemRangeInt : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property. Once tracking is enabled, changing it is allowed only while the state is
        /// Added; otherwise the setter throws before any field changes. Assigning the value it
        /// already holds returns early, so it never throws and raises no event.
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
        /// The != test on Nullable&lt;int&gt; is lifted: null against null counts as equal and
        /// raises nothing, while null against 5 counts as a change. Min, Max and Default are not
        /// checked against each other here, so Min greater than Max or a Default outside the range
        /// is stored as given.
        /// </summary>
        [DataMember]
        public Nullable<int> Min
        {
            get { return _min; }
            set
            {
                if (_min != value)
                {
                    _min = value;
                    OnPropertyChanged("Min");
                }
            }
        }
        private Nullable<int> _min;

        [DataMember]
        public Nullable<int> Max
        {
            get { return _max; }
            set
            {
                if (_max != value)
                {
                    _max = value;
                    OnPropertyChanged("Max");
                }
            }
        }
        private Nullable<int> _max;

        [DataMember]
        public Nullable<int> Default
        {
            get { return _default; }
            set
            {
                if (_default != value)
                {
                    _default = value;
                    OnPropertyChanged("Default");
                }
            }
        }
        private Nullable<int> _default;

        /// <summary>
        /// Fallback text for UnitTranslated whenever the text for the current culture is null or
        /// empty.
        /// </summary>
        [DataMember]
        public string Unit
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }
        private string _unit;

        /// <summary>
        /// Per-language texts, each with the same setter pattern. String != compares contents, so
        /// assigning an equal string from a different instance raises no event and leaves the state
        /// alone.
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
        /// The field is assigned before FixupSettingItem runs, so the fixup sees the new value
        /// through the property and the old one only through previousValue. A ReferenceEquals
        /// guard, not Equals, ensures that assigning the same instance again does nothing. The
        /// entity state is not touched here, because OnNavigationPropertyChanged raises only the
        /// event.
        /// </summary>
        [DataMember]
        public SettingItem SettingItem
        {
            get { return _settingItem; }
            set
            {
                if (!ReferenceEquals(_settingItem, value))
                {
                    var previousValue = _settingItem;
                    _settingItem = value;
                    FixupSettingItem(previousValue);
                    OnNavigationPropertyChanged("SettingItem");
                }
            }
        }
        private SettingItem _settingItem;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Reading ChangeTracker creates a tracker if none exists, so this never meets a null
        /// tracker. Added and Deleted are kept as they are: an edit must not turn a pending insert
        /// or delete into an update.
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
        /// Raises only the event. Reference changes are recorded as original values in the fixup,
        /// not through the entity state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference, as data binding does.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Created on first read and subscribed to HandleObjectStateChanging, so a Deleted
        /// transition always reaches this entity.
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
            // Unsubscribes from the old tracker before it swaps in the new one, so a replaced
            // tracker no longer clears this entity's references. Assigning null leaves the field
            // null, and the next read creates a fresh tracker.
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
        /// When the state moves to Deleted, the SettingItem link is dropped. Through the fixup,
        /// that also clears the SettingItem's back-reference.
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
        /// The serializer calls this before it fills members. While the flag is set, setters still
        /// run, but FixupSettingItem returns at once, so the graph is rebuilt only from the stream.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Runs after all members are filled. Tracking is switched on only now, so the assignments
        /// made during loading record no original values.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Goes through the property rather than the field, so the usual fixup runs on the way to
        /// null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            SettingItem = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps both ends of the one-to-one link consistent. Tracking then records what the link
        /// was before the change.
        /// </summary>
        private void FixupSettingItem(SettingItem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The old SettingItem is detached only if it still points at this instance, so a
            // SettingItem that already holds another range object is left alone.
            if (previousValue != null && ReferenceEquals(previousValue.SettingItemRangeInt, this))
            {
                previousValue.SettingItemRangeInt = null;
            }

            // Sets the back-reference on the new SettingItem. If that assignment comes back into
            // this setter with the same instance, the ReferenceEquals guard stops it there.
            if (SettingItem != null)
            {
                SettingItem.SettingItemRangeInt = this;
            }

            // Example: A is replaced by B, so A is recorded as the original. If B is then replaced
            // by A, the stored original equals the current value, so the entry is removed, because
            // the link is back where it started.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItem")
                    && (ChangeTracker.OriginalValues["SettingItem"] == SettingItem))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingItem", previousValue);
                }
                // Tracking spreads along the link: a newly linked SettingItem that is not yet
                // tracked starts tracking as well.
                if (SettingItem != null && !SettingItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItem.StartTracking();
                }
            }
        }

        #endregion

        // field no mapped in the database
        public string UnitTranslated
        {
            // A computed property with no DataMember, so it is never serialized and is worked out
            // again on each read.
            get
            {
                string translated;
                // Matching is exact on the full culture name. Only three names are mapped, and
                // Lang_04 to Lang_08 are never read here.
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
                    // Any other culture, such as "fr-FR", "en-GB" or the invariant culture's empty
                    // name, ends here.
                    default:
                        translated = string.Empty;
                        break;
                }
                // Example: with culture "tr-TR", a null Lang_03_TR_tr and Unit "mA", the result is
                // "mA". If Unit is also null, the result is null.
                return string.IsNullOrEmpty(translated) ? Unit : translated;
            }
        }
    }
}
