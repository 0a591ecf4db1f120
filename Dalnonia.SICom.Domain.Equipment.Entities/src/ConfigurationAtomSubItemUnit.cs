/*
 * Holds a display unit text with eight per-language columns and a one-to-one link to a single
 * ConfigurationAtomSubItem, keeping that link consistent on both ends and recorded in an
 * ObjectChangeTracker. Scalar setters mark the tracker Modified and raise PropertyChanged.
 * Assigning the sub-item runs FixupConfigurationAtomSubItems, which moves the sub-item's
 * back-reference and records the original value before notifying. Deserialization suppresses the
 * fixup and enables tracking at the end, and a move to Deleted drops the link.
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
    /// Unit shown beside one configuration sub-item.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ConfigurationAtomSubItem))]
    public class ConfigurationAtomSubItemUnit : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key and is frozen once tracking is on, unless the object is in the Added
        /// state. Assigning the current value is a no-op that never throws.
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
        /// Each scalar setter here compares with the stored value first, so an equal assignment
        /// neither notifies listeners nor changes the tracker state.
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

        [DataMember]
        public string Lang_01_ES_es
        {
            get { return _lang_01_ES_es; }
            set
            {
                if (_lang_01_ES_es != value)
                {
                    _lang_01_ES_es = value;
                    OnPropertyChanged("Lang_01_ES_es");
                }
            }
        }
        private string _lang_01_ES_es;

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
        /// Despite its plural name, this property holds one ConfigurationAtomSubItem. The setter
        /// compares references, and the fixup runs with the old value before the change is
        /// announced.
        /// </summary>
        [DataMember]
        public ConfigurationAtomSubItem ConfigurationAtomSubItems
        {
            get { return _configurationAtomSubItems; }
            set
            {
                if (!ReferenceEquals(_configurationAtomSubItems, value))
                {
                    var previousValue = _configurationAtomSubItems;
                    _configurationAtomSubItems = value;
                    FixupConfigurationAtomSubItems(previousValue);
                    OnNavigationPropertyChanged("ConfigurationAtomSubItems");
                }
            }
        }
        private ConfigurationAtomSubItem _configurationAtomSubItems;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Added and Deleted states are kept; any other state becomes Modified on a scalar edit.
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
        /// The tracker is created lazily. Reassigning it moves the ObjectStateChanging
        /// subscription, so only the current tracker can clear the link on delete.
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
        /// When the object is about to become Deleted, the sub-item link is dropped, which also
        /// releases the sub-item's back-reference through the fixup.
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
        /// Fixups are skipped while the serializer assigns properties, so a partly read graph is
        /// not cross-linked.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking begins only after the object is fully read.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Only the reference is reset. This entity keeps no extended-property key to reconcile.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ConfigurationAtomSubItems = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// The fixup is skipped during deserialization, because the serializer sets both ends
        /// itself.
        /// </summary>
        private void FixupConfigurationAtomSubItems(ConfigurationAtomSubItem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The previous sub-item loses its unit only if it still points to this one, so a
            // sub-item that has already been given another unit keeps it.
            if (previousValue != null && ReferenceEquals(previousValue.ConfigurationAtomSubItemUnit, this))
            {
                previousValue.ConfigurationAtomSubItemUnit = null;
            }

            if (ConfigurationAtomSubItems != null)
            {
                // The new sub-item is pointed at this unit. If that assignment leads back to this
                // setter with the same value, the ReferenceEquals guard ends the exchange.
                ConfigurationAtomSubItems.ConfigurationAtomSubItemUnit = this;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: sub-item S1 replaced by S2 passes S1 to RecordOriginalValue; switching
                // back to S1 finds it stored, compared by reference, and deletes the entry, so no
                // change remains recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("ConfigurationAtomSubItems")
                    && (ChangeTracker.OriginalValues["ConfigurationAtomSubItems"] == ConfigurationAtomSubItems))
                {
                    ChangeTracker.OriginalValues.Remove("ConfigurationAtomSubItems");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ConfigurationAtomSubItems", previousValue);
                }
                // The newly linked sub-item is brought under tracking so that its edits are
                // captured as well.
                if (ConfigurationAtomSubItems != null && !ConfigurationAtomSubItems.ChangeTracker.ChangeTrackingEnabled)
                {
                    ConfigurationAtomSubItems.StartTracking();
                }
            }
        }

        #endregion
    }
}
