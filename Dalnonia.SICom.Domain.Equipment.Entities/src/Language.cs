/*
 * Keeps a language as a self-tracking entity with a name and a culture string, linked many-to-many
 * to ProductionEquipmentVersion through that entity's Languages collection. Scalar setters mark
 * the ChangeTracker Modified and raise PropertyChanged. The collection's CollectionChanged handler
 * writes the matching entry on the other side and, while tracking, records additions and removals.
 * Fixups pause during deserialization, tracking starts when it ends, and moving to Deleted empties
 * the collection.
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
    /// A language of the translations (Culture is the culture name, e.g. "es-ES").
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProductionEquipmentVersion))]
    public class Language : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: with tracking on it may change only in the Added state, otherwise the
        /// setter throws; assigning the same value is ignored.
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
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;

        /// <summary>
        /// Compared with ordinal string equality; LogicGate.NameTranslated matches this against the
        /// current thread culture name exactly, so "es-ES" and "es-es" do not match.
        /// </summary>
        [DataMember]
        public string Culture
        {
            get { return _culture; }
            set
            {
                if (_culture != value)
                {
                    _culture = value;
                    OnPropertyChanged("Culture");
                }
            }
        }
        private string _culture;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<ProductionEquipmentVersion> ProductionEquipmentVersion
        {
            get
            {
                // Created on first read and hooked to FixupProductionEquipmentVersion, so the
                // getter never returns null and later adds and removes are mirrored.
                if (_productionEquipmentVersion == null)
                {
                    _productionEquipmentVersion = new TrackableCollection<ProductionEquipmentVersion>();
                    _productionEquipmentVersion.CollectionChanged += FixupProductionEquipmentVersion;
                }
                return _productionEquipmentVersion;
            }
            set
            {
                // Replacing the collection throws while tracking; otherwise the handler moves to
                // the new instance, items already in it are not fixed up, and null makes the next
                // read create an empty one.
                if (!ReferenceEquals(_productionEquipmentVersion, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_productionEquipmentVersion != null)
                    {
                        _productionEquipmentVersion.CollectionChanged -= FixupProductionEquipmentVersion;
                    }
                    _productionEquipmentVersion = value;
                    if (_productionEquipmentVersion != null)
                    {
                        _productionEquipmentVersion.CollectionChanged += FixupProductionEquipmentVersion;
                    }
                    OnNavigationPropertyChanged("ProductionEquipmentVersion");
                }
            }
        }
        private TrackableCollection<ProductionEquipmentVersion> _productionEquipmentVersion;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted states are kept; Unchanged or Modified becomes Modified, e.g.
            // renaming an Unchanged language marks it Modified.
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
            // Only notifies; the fixup handler records collection changes itself.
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

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created; the setter moves the state-change subscription to a replacement
                // tracker, such as one set during deserialization.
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
            // Entering Deleted calls ClearNavigationProperties to empty the collection; other
            // states are ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts only once the flag is off, so key changes throw afterwards unless
            // the state is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // The only association here is this collection, so there is no reference or stored key
            // to settle.
            ProductionEquipmentVersion.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Mirrors the many-to-many link into item.Languages; the Contains checks avoid a duplicate
        /// on add and removing an absent entry.
        /// </summary>
        private void FixupProductionEquipmentVersion(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProductionEquipmentVersion item in e.NewItems)
                {
                    if (!item.Languages.Contains(this))
                    {
                        item.Languages.Add(this);
                    }
                    // With tracking on, an untracked version has StartTracking called before the
                    // addition is recorded under "ProductionEquipmentVersion".
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProductionEquipmentVersion", item);
                    }
                }
            }

            // A Replace event fills both NewItems and OldItems, so both loops can run for one
            // event; removals are recorded only while tracking.
            if (e.OldItems != null)
            {
                foreach (ProductionEquipmentVersion item in e.OldItems)
                {
                    if (item.Languages.Contains(this))
                    {
                        item.Languages.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProductionEquipmentVersion", item);
                    }
                }
            }
        }

        #endregion
    }
}
