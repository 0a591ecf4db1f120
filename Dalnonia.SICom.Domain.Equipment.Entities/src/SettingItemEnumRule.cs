/*
 * Represents one rule that ties together a setting item enum, a setting item, a setting enum item
 * and a definition set version, and records its own edits for change tracking. Scalar setters
 * store the value and call OnPropertyChanged, which marks the rule Modified. Reference setters
 * call a per-relation Fixup method that moves this rule between the old and new parents'
 * SettingItemEnumRules collections and records original values. Moving the lazily created
 * ChangeTracker to Deleted clears all four references. Fixups are skipped during data-contract
 * deserialization, and tracking is switched on once it ends.
 */
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // SettingItemEnumRule
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SettingItemEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SettingItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SettingEnumItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DefinitionSetVersion))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public partial class SettingItemEnumRule : Dalnonia.SICom.Domain.Core.Entities.IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {    
        /// <summary>
        /// Key of the rule. Assigning the value it already holds is ignored.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // While tracking is on, the key can change only in the Added state. For
                    // example, a tracked Unchanged rule with Id 5 throws when set to 6, while an
                    // untracked rule accepts the value and goes through OnPropertyChanged.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != Dalnonia.SICom.Domain.Core.Entities.ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// A plain flag. A real change marks the rule Modified unless it is Added or Deleted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        private bool _enabled;

        /// <summary>
        /// Parent reference. The rule is also listed in this parent's SettingItemEnumRules
        /// collection, which FixupSettingItemEnum keeps in step.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SettingItemEnum SettingItemEnum
        {
            get { return _settingItemEnum; }
            set
            {
                // Reference comparison, so assigning a different instance still runs the fixup
                // even if it stands for the same row.
                if (!ReferenceEquals(_settingItemEnum, value))
                {
                    // The old parent is kept so the fixup can detach this rule from it and record
                    // it as the original value.
                    var previousValue = _settingItemEnum;
                    _settingItemEnum = value;
                    FixupSettingItemEnum(previousValue);
                    // Navigation changes only raise PropertyChanged. The entity state is not set
                    // to Modified here.
                    OnNavigationPropertyChanged("SettingItemEnum");
                }
            }
        }
        private SettingItemEnum _settingItemEnum;
    
        /// <summary>
        /// Parent reference mirrored in SettingItem.SettingItemEnumRules by FixupSettingItem.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        /// <summary>
        /// Parent reference mirrored in SettingEnumItem.SettingItemEnumRules by
        /// FixupSettingEnumItem.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SettingEnumItem SettingEnumItem
        {
            get { return _settingEnumItem; }
            set
            {
                if (!ReferenceEquals(_settingEnumItem, value))
                {
                    var previousValue = _settingEnumItem;
                    _settingEnumItem = value;
                    FixupSettingEnumItem(previousValue);
                    OnNavigationPropertyChanged("SettingEnumItem");
                }
            }
        }
        private SettingEnumItem _settingEnumItem;
    
        /// <summary>
        /// Parent reference mirrored in DefinitionSetVersion.SettingItemEnumRules by
        /// FixupDefinitionSetVersion.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// Moves the rule to Modified unless it is Added or Deleted, so an Added rule keeps its
        /// pending insert and a Deleted one its pending removal. For example, Unchanged becomes
        /// Modified while Added stays Added. Listeners are notified afterwards.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != Dalnonia.SICom.Domain.Core.Entities.ObjectState.Added && ChangeTracker.State != Dalnonia.SICom.Domain.Core.Entities.ObjectState.Deleted)
            {
                ChangeTracker.State = Dalnonia.SICom.Domain.Core.Entities.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Only notifies listeners and leaves the tracker state as it is.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit interface event stored in the private _propertyChanged, which both notification
        /// helpers invoke.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker ChangeTracker
        {
            // Created on first use and subscribed at once, so every caller, the setters included,
            // gets a tracker wired to HandleObjectStateChanging.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Unhooks the outgoing tracker before hooking the new one, so a replaced tracker can
            // no longer clear this rule's references. Null is accepted, and the next get creates a
            // fresh tracker.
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
        private Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Reacts to a pending move to Deleted by detaching the rule from all four parents.
        /// </summary>
        private void HandleObjectStateChanging(object sender, Dalnonia.SICom.Domain.Core.Entities.ObjectStateChangingEventArgs e)
        {
            if (e.NewState == Dalnonia.SICom.Domain.Core.Entities.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the deserializing and deserialized callbacks. All four fixup methods
        /// return early while it is set.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Once deserialization finishes, tracking is enabled so later edits are recorded.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each assignment to null runs its fixup, which removes this rule from that parent's
        /// collection. The key fixup after each assignment also covers two cases the setter's fixup
        /// does not reach: tracking being off, and the reference already being null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            SettingItemEnum = null;
            FixupSettingItemEnumKeys();
            SettingItem = null;
            FixupSettingItemKeys();
            SettingEnumItem = null;
            FixupSettingEnumItemKeys();
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
        }

        /// <summary>
        /// Keeps both sides of the SettingItemEnum relation consistent and records the original
        /// parent.
        /// </summary>
        private void FixupSettingItemEnum(SettingItemEnum previousValue)
        {
            if (IsDeserializing)
            {
                // Datacontract deserialization will fix up automatically
                return;
            }
        
            // Detaches from the old parent first so the rule is never listed under two parents at
            // once.
            if (previousValue != null && previousValue.SettingItemEnumRules.Contains(this))
            {
                previousValue.SettingItemEnumRules.Remove(this);
            }
            
            if (SettingItemEnum != null)
            {
                // The Contains check avoids adding the rule twice when the parent's collection
                // already holds it.
                if (!SettingItemEnum.SettingItemEnumRules.Contains(this))
                {
                    SettingItemEnum.SettingItemEnumRules.Add(this);
                }
            }

            // Original-value bookkeeping happens only while tracking is on.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original is the new parent, the change has been undone and the
                // record is dropped. For example, going from A to B records A, and setting it back
                // to A removes that record.
                if (ChangeTracker.OriginalValues.ContainsKey("SettingItemEnum")
                    && (ChangeTracker.OriginalValues["SettingItemEnum"] == SettingItemEnum))
                {
                    ChangeTracker.OriginalValues.Remove("SettingItemEnum");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingItemEnum", previousValue);
                }
                // A newly linked parent that is not tracking is started, so its own changes are
                // recorded as well.
                if (SettingItemEnum != null && !SettingItemEnum.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItemEnum.StartTracking();
                }
                FixupSettingItemEnumKeys();
            }
        }
        
        /// <summary>
        /// ExtendedProperties may hold a parent key under SettingItemEnum.Id. If the current parent
        /// is null or has a different Id, that key is recorded as the original. For example, a
        /// stored 7 with a parent Id of 9 records 7, while a stored 7 with Id 7 records nothing.
        /// The entry is removed in both cases.
        /// </summary>
        private void FixupSettingItemEnumKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingItemEnum.Id"))
            {
                if (SettingItemEnum == null || !object.Equals(ChangeTracker.ExtendedProperties["SettingItemEnum.Id"], SettingItemEnum.Id))
                {
                    ChangeTracker.RecordOriginalValue("SettingItemEnum.Id", ChangeTracker.ExtendedProperties["SettingItemEnum.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingItemEnum.Id");
            }
        }

        /// <summary>
        /// Same steps as FixupSettingItemEnum, applied to the SettingItem relation and its
        /// SettingItemEnumRules collection.
        /// </summary>
        private void FixupSettingItem(SettingItem previousValue)
        {
            if (IsDeserializing)
            {
                // Datacontract deserialization will fix up automatically
                return;
            }
        
            if (previousValue != null && previousValue.SettingItemEnumRules.Contains(this))
            {
                previousValue.SettingItemEnumRules.Remove(this);
            }
            
            if (SettingItem != null)
            {
                if (!SettingItem.SettingItemEnumRules.Contains(this))
                {
                    SettingItem.SettingItemEnumRules.Add(this);
                }
            }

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
                if (SettingItem != null && !SettingItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingItem.StartTracking();
                }
                FixupSettingItemKeys();
            }
        }
        
        /// <summary>
        /// Records the SettingItem.Id key held in ExtendedProperties as original when it no longer
        /// matches the current parent, then drops the entry.
        /// </summary>
        private void FixupSettingItemKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingItem.Id"))
            {
                if (SettingItem == null || !object.Equals(ChangeTracker.ExtendedProperties["SettingItem.Id"], SettingItem.Id))
                {
                    ChangeTracker.RecordOriginalValue("SettingItem.Id", ChangeTracker.ExtendedProperties["SettingItem.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingItem.Id");
            }
        }

        /// <summary>
        /// Same steps as FixupSettingItemEnum, applied to the SettingEnumItem relation.
        /// </summary>
        private void FixupSettingEnumItem(SettingEnumItem previousValue)
        {
            if (IsDeserializing)
            {
                // Datacontract deserialization will fix up automatically
                return;
            }
        
            if (previousValue != null && previousValue.SettingItemEnumRules.Contains(this))
            {
                previousValue.SettingItemEnumRules.Remove(this);
            }
            
            if (SettingEnumItem != null)
            {
                if (!SettingEnumItem.SettingItemEnumRules.Contains(this))
                {
                    SettingEnumItem.SettingItemEnumRules.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("SettingEnumItem")
                    && (ChangeTracker.OriginalValues["SettingEnumItem"] == SettingEnumItem))
                {
                    ChangeTracker.OriginalValues.Remove("SettingEnumItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SettingEnumItem", previousValue);
                }
                if (SettingEnumItem != null && !SettingEnumItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    SettingEnumItem.StartTracking();
                }
                FixupSettingEnumItemKeys();
            }
        }
        
        /// <summary>
        /// Records the SettingEnumItem.Id key held in ExtendedProperties as original when it no
        /// longer matches the current parent, then drops the entry.
        /// </summary>
        private void FixupSettingEnumItemKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("SettingEnumItem.Id"))
            {
                if (SettingEnumItem == null || !object.Equals(ChangeTracker.ExtendedProperties["SettingEnumItem.Id"], SettingEnumItem.Id))
                {
                    ChangeTracker.RecordOriginalValue("SettingEnumItem.Id", ChangeTracker.ExtendedProperties["SettingEnumItem.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("SettingEnumItem.Id");
            }
        }

        /// <summary>
        /// Same steps as FixupSettingItemEnum, applied to the DefinitionSetVersion relation.
        /// </summary>
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                // Datacontract deserialization will fix up automatically
                return;
            }
        
            if (previousValue != null && previousValue.SettingItemEnumRules.Contains(this))
            {
                previousValue.SettingItemEnumRules.Remove(this);
            }
            
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.SettingItemEnumRules.Contains(this))
                {
                    DefinitionSetVersion.SettingItemEnumRules.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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
                    DefinitionSetVersion.StartTracking();
                }
                FixupDefinitionSetVersionKeys();
            }
        }
        
        /// <summary>
        /// Records the DefinitionSetVersion.Id key held in ExtendedProperties as original when it
        /// no longer matches the current parent, then drops the entry.
        /// </summary>
        private void FixupDefinitionSetVersionKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id"))
            {
                if (DefinitionSetVersion == null || !object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }
    }
}
