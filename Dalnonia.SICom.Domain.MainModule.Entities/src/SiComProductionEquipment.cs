/*
 * Holds a catalogue equipment record with scalar settings and an owned list of translations, and
 * tracks every change for transfer. Scalar setters call OnPropertyChanged, which marks the record
 * Modified unless it is Added or Deleted and raises PropertyChanged. The translations list is a
 * TrackableCollection whose CollectionChanged event is handled by FixupSiComTranslations: added
 * items get this record as their owner and are recorded as additions, and removed items lose the
 * back-reference and are recorded as removals. Moving the tracker to Deleted empties the list
 * through ClearNavigationProperties. While deserializing the fixup returns early, and tracking is
 * switched on afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Entities
{
    /// <summary>
    /// A relay model of the catalogue: its name, alias, the flavour it is sold under, whether it is enabled, and its translations.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(SiComTranslation))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class SiComProductionEquipment: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private string _description;
        private string _alias;
        private bool _allowSelectVersion;
        private string _dataBaseVersion;
        private bool _enabled;
        /// <summary>
        /// Has three states, null, true and false; a change between null and false counts as a
        /// change.
        /// </summary>
        private Nullable<bool> _checkAlias;
        /// <summary>
        /// Compared by value, so assigning an equal Guid is ignored.
        /// </summary>
        private Guid _flavour;
        private TrackableCollection<SiComTranslation> _siComTranslations;

        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Id is the key, so it may change only while tracking is off or the record is
                    // still Added; any other change throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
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
                // String comparison is by content, so assigning an equal string built elsewhere is
                // ignored, while null and any text count as different.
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
        public string Alias
        {
            get { return _alias; }
            set
            {
                if (_alias != value)
                {
                    _alias = value;
                    OnPropertyChanged("Alias");
                }
            }
        }
    
        [DataMember]
        public bool AllowSelectVersion
        {
            get { return _allowSelectVersion; }
            set
            {
                if (_allowSelectVersion != value)
                {
                    _allowSelectVersion = value;
                    OnPropertyChanged("AllowSelectVersion");
                }
            }
        }
    
        [DataMember]
        public string DataBaseVersion
        {
            get { return _dataBaseVersion; }
            set
            {
                if (_dataBaseVersion != value)
                {
                    _dataBaseVersion = value;
                    OnPropertyChanged("DataBaseVersion");
                }
            }
        }
    
        [DataMember]
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnPropertyChanged("Enabled");
                }
            }
        }
    
        [DataMember]
        public Nullable<bool> CheckAlias
        {
            get { return _checkAlias; }
            set
            {
                // Lifted comparison: null against null is equal and skipped, but null against
                // false is not, so setting false on a null value raises CheckAlias.
                if (_checkAlias != value)
                {
                    _checkAlias = value;
                    OnPropertyChanged("CheckAlias");
                }
            }
        }
    
        [DataMember]
        public Guid Flavour
        {
            get { return _flavour; }
            set
            {
                if (_flavour != value)
                {
                    _flavour = value;
                    OnPropertyChanged("Flavour");
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<SiComTranslation> SiComTranslations
        {
            get
            {
                // The collection is created on first read with its fixup handler attached.
                if (_siComTranslations == null)
                {
                    _siComTranslations = new TrackableCollection<SiComTranslation>();
                    // Because the handler is attached here, items added through the collection
                    // from its first use onwards are always run through the fixup.
                    _siComTranslations.CollectionChanged += FixupSiComTranslations;
                }
                return _siComTranslations;
            }
            set
            {
                if (!ReferenceEquals(_siComTranslations, value))
                {
                    // While tracking, items must be added to or removed from the existing
                    // collection so each change is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved to the new collection; items already in it are not run
                    // through the fixup, because no CollectionChanged fires for them.
                    if (_siComTranslations != null)
                    {
                        _siComTranslations.CollectionChanged -= FixupSiComTranslations;
                    }
                    _siComTranslations = value;
                    if (_siComTranslations != null)
                    {
                        _siComTranslations.CollectionChanged += FixupSiComTranslations;
                    }
                    // The navigation notify leaves the tracker state alone.
                    OnNavigationPropertyChanged("SiComTranslations");
                }
            }
        }

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted states are kept; any other state becomes Modified.
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                // Only scalar changes reach here; collection edits are kept in the tracker's
                // collection records instead.
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit interface event; both accessors forward to the private _propertyChanged that
        /// the notify methods invoke.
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
                // Created lazily and hooked at once, so a Deleted transition on it empties the
                // translations.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved to the new tracker; null is allowed, and the next read
                // recreates one.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted triggers the clear; other states leave the list as it is.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Association Fixup
    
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
            // Tracking is enabled after reading, through the getter, so a tracker is created if
            // the stream carried none.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Goes through the getter, so a list that was never created is built empty and then
            // cleared.
            SiComTranslations.Clear();
        }
        
        private void FixupSiComTranslations(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Items placed into the list during deserialization are neither given an owner nor
            // recorded.
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (SiComTranslation item in e.NewItems)
                {
                    // The back-reference is set even with tracking off, so both sides of the link
                    // agree either way.
                    item.SiComProductionEquipment = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An item that is not yet tracking is started before its addition is
                        // recorded.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SiComTranslations", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (SiComTranslation item in e.OldItems)
                {
                    // Clears the owner only if it is still this record. For example, moving
                    // translation T from equipment A to B by adding it to B first sets T's owner
                    // to B; removing it from A then leaves that owner in place.
                    if (ReferenceEquals(item.SiComProductionEquipment, this))
                    {
                        item.SiComProductionEquipment = null;
                    }
                    // Removals are recorded only while tracking is on; with tracking off the
                    // back-reference is still cleared.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SiComTranslations", item);
                    }
                }
            }
        }

        #endregion

    }
}
