/*
 * Holds a translation entity with an Id, an Original and a Translated string, and references to
 * one SiComLanguage and one SiComProductionEquipment. It is serialized as a data contract and
 * reports edits through INotifyPropertyChanged and a lazily created ObjectChangeTracker. Setting a
 * scalar property raises PropertyChanged and may mark the tracker Modified. Setting a reference
 * runs a fixup that moves this object from the old parent's SiComTranslations to the new one's
 * and, while tracking is on, records the previous reference as an original value. Deserialization
 * suspends fixup and then enables tracking, and a move to the Deleted state clears both
 * references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Entities
{
    /// <summary>
    /// IsReference = true keeps object identity in the serialized graph, so one instance reached
    /// from both a parent collection and a reference property is written once and can form cycles.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(SiComLanguage))]
    [KnownType(typeof(SiComProductionEquipment))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class SiComTranslation: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _original;
        private string _translated;
        private SiComLanguage _siComLanguague;
        private SiComProductionEquipment _siComProductionEquipment;

        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Assigning the current value does nothing, so no event is raised and the tracker
                // state stays the same.
                if (_id != value)
                {
                    // Id is the key, so with tracking enabled it may change only in the Added
                    // state; Unchanged, Modified or Deleted throw. Reading ChangeTracker here
                    // creates a tracker if none exists.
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
        public string Original
        {
            get { return _original; }
            set
            {
                // The string != operator compares contents, so assigning an equal but distinct
                // string does not mark the entity Modified.
                if (_original != value)
                {
                    _original = value;
                    OnPropertyChanged("Original");
                }
            }
        }
    
        [DataMember]
        public string Translated
        {
            get { return _translated; }
            set
            {
                if (_translated != value)
                {
                    _translated = value;
                    OnPropertyChanged("Translated");
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public SiComLanguage SiComLanguague
        {
            get { return _siComLanguague; }
            set
            {
                // The comparison is by reference identity, so two equal but distinct parents still
                // count as a change.
                if (!ReferenceEquals(_siComLanguague, value))
                {
                    // The old parent is kept so that fixup can detach this object from it. The
                    // field is set first because fixup reads the new value through the property.
                    var previousValue = _siComLanguague;
                    _siComLanguague = value;
                    FixupSiComLanguague(previousValue);
                    // A reference change never sets the tracker state here; it is recorded in
                    // OriginalValues by the fixup instead.
                    OnNavigationPropertyChanged("SiComLanguague");
                }
            }
        }
    
        [DataMember]
        public SiComProductionEquipment SiComProductionEquipment
        {
            get { return _siComProductionEquipment; }
            set
            {
                if (!ReferenceEquals(_siComProductionEquipment, value))
                {
                    var previousValue = _siComProductionEquipment;
                    _siComProductionEquipment = value;
                    FixupSiComProductionEquipment(previousValue);
                    OnNavigationPropertyChanged("SiComProductionEquipment");
                }
            }
        }

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted stay as they are, and any other state becomes Modified. This runs
            // whether or not ChangeTrackingEnabled is set.
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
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
        /// The event is implemented explicitly, so subscribers must go through the
        /// INotifyPropertyChanged interface.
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
                if (_changeTracker == null)
                {
                    // The handler is attached at creation, so a later move to Deleted clears this
                    // entity's references.
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null)
                {
                    // The old tracker is detached first, so its state changes can no longer clear
                    // this entity's references.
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
            // Any deserialized instance comes out with tracking switched on.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs the matching fixup to leave the parent's collection. The
            // key fixups are then called directly, because the fixups only reach them while
            // tracking is enabled.
            SiComLanguague = null;
            FixupSiComLanguagueKeys();
            SiComProductionEquipment = null;
            FixupSiComProductionEquipmentKeys();
        }
        
        private void FixupSiComLanguague(SiComLanguage previousValue)
        {
            // While the graph is being read, no collection updates or original values are made.
            if (IsDeserializing)
            {
                return;
            }
        
            // Detaches this object from the old parent's collection.
            if (previousValue != null && previousValue.SiComTranslations.Contains(this))
            {
                previousValue.SiComTranslations.Remove(this);
            }
        
            if (SiComLanguague != null)
            {
                // The Contains check keeps this object at most once in the new parent's
                // collection.
                if (!SiComLanguague.SiComTranslations.Contains(this))
                {
                    SiComLanguague.SiComTranslations.Add(this);
                }
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The == operator on the object value compares references. For example, changing A
                // to B records A; changing B back to A finds A stored and removes the entry, so
                // the change is treated as undone.
                if (ChangeTracker.OriginalValues.ContainsKey("SiComLanguague")
                    && (ChangeTracker.OriginalValues["SiComLanguague"] == SiComLanguague))
                {
                    ChangeTracker.OriginalValues.Remove("SiComLanguague");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SiComLanguague", previousValue);
                }
                // A new parent that is not yet tracking is started, so its own edits are tracked
                // as well.
                if (SiComLanguague != null && !SiComLanguague.ChangeTracker.ChangeTrackingEnabled)
                {
                    SiComLanguague.StartTracking();
                }
                FixupSiComLanguagueKeys();
            }
        }
        
        private void FixupSiComLanguagueKeys()
        {
            // A parent key may be held in ExtendedProperties under "SiComLanguague.Id". If the
            // reference is null or points to a different Id, the stored key is recorded as the
            // original value. For example, stored 5 and a new language with Id 7 records 5. The
            // entry is removed in every case.
            if (ChangeTracker.ExtendedProperties.ContainsKey("SiComLanguague.Id"))
            {
                if (SiComLanguague == null || !Equals(ChangeTracker.ExtendedProperties["SiComLanguague.Id"], SiComLanguague.Id))
                {
                    ChangeTracker.RecordOriginalValue("SiComLanguague.Id", ChangeTracker.ExtendedProperties["SiComLanguague.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SiComLanguague.Id");
            }
        }
        
        /// <summary>
        /// Follows the same steps as FixupSiComLanguague, using the equipment reference and its
        /// SiComTranslations collection.
        /// </summary>
        private void FixupSiComProductionEquipment(SiComProductionEquipment previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.SiComTranslations.Contains(this))
            {
                previousValue.SiComTranslations.Remove(this);
            }
        
            if (SiComProductionEquipment != null)
            {
                if (!SiComProductionEquipment.SiComTranslations.Contains(this))
                {
                    SiComProductionEquipment.SiComTranslations.Add(this);
                }
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A return to the recorded original reference removes the entry; any other change
                // records the previous reference.
                if (ChangeTracker.OriginalValues.ContainsKey("SiComProductionEquipment")
                    && (ChangeTracker.OriginalValues["SiComProductionEquipment"] == SiComProductionEquipment))
                {
                    ChangeTracker.OriginalValues.Remove("SiComProductionEquipment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SiComProductionEquipment", previousValue);
                }
                if (SiComProductionEquipment != null && !SiComProductionEquipment.ChangeTracker.ChangeTrackingEnabled)
                {
                    // Starts tracking on a new equipment parent that is not tracking yet.
                    SiComProductionEquipment.StartTracking();
                }
                FixupSiComProductionEquipmentKeys();
            }
        }
        
        private void FixupSiComProductionEquipmentKeys()
        {
            // Mirrors FixupSiComLanguagueKeys for the "SiComProductionEquipment.Id" entry: a
            // mismatched or orphaned stored key is recorded as original, then removed.
            if (ChangeTracker.ExtendedProperties.ContainsKey("SiComProductionEquipment.Id"))
            {
                if (SiComProductionEquipment == null || !Equals(ChangeTracker.ExtendedProperties["SiComProductionEquipment.Id"], SiComProductionEquipment.Id))
                {
                    ChangeTracker.RecordOriginalValue("SiComProductionEquipment.Id", ChangeTracker.ExtendedProperties["SiComProductionEquipment.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SiComProductionEquipment.Id");
            }
        }

        #endregion

    }
}
