/*
 * Holds the same rule fields as a flat record, with the four related items stored as plain
 * integers instead of object references. Every setter compares, stores and calls
 * OnPropertyChanged, which marks the record Modified unless it is Added or Deleted and then raises
 * PropertyChanged. A move to Deleted on the lazily created ChangeTracker calls
 * ClearNavigationProperties, which has nothing to clear here. Deserialization callbacks set and
 * clear IsDeserializing, and tracking is switched on afterwards.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // SettingItemEnumRule1
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public partial class SettingItemEnumRule1 : Dalnonia.SICom.Domain.Core.Entities.IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // With tracking on, the key changes only in the Added state. Otherwise the
                    // setter throws before storing anything.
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
        /// A plain integer, so changing it involves no collection fixup. It counts as a scalar edit
        /// and marks the record Modified.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SettingItemEnum
        {
            get { return _settingItemEnum; }
            set
            {
                if (_settingItemEnum != value)
                {
                    _settingItemEnum = value;
                    OnPropertyChanged("SettingItemEnum");
                }
            }
        }
        private int _settingItemEnum;
    
        /// <summary>
        /// Integer value. Like the other integer links, a real change marks the record Modified.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SettingItem
        {
            get { return _settingItem; }
            set
            {
                if (_settingItem != value)
                {
                    _settingItem = value;
                    OnPropertyChanged("SettingItem");
                }
            }
        }
        private int _settingItem;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SettingEnumItem
        {
            get { return _settingEnumItem; }
            set
            {
                if (_settingEnumItem != value)
                {
                    _settingEnumItem = value;
                    OnPropertyChanged("SettingEnumItem");
                }
            }
        }
        private int _settingEnumItem;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DefinitionSetVersion
        {
            get { return _definitionSetVersion; }
            set
            {
                if (_definitionSetVersion != value)
                {
                    _definitionSetVersion = value;
                    OnPropertyChanged("DefinitionSetVersion");
                }
            }
        }
        private int _definitionSetVersion;
        /// <summary>
        /// An Unchanged record becomes Modified, while Added or Deleted records keep their state.
        /// Listeners are notified afterwards.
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
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit interface event stored in the private _propertyChanged.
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
            // Created on first use and subscribed to state changes at once.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new Dalnonia.SICom.Domain.Core.Entities.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Unhooks the outgoing tracker before hooking the new one. A null value makes the next
            // get create a fresh tracker.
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
        /// A move to Deleted calls ClearNavigationProperties, which is empty for this record.
        /// </summary>
        private void HandleObjectStateChanging(object sender, Dalnonia.SICom.Domain.Core.Entities.ObjectStateChangingEventArgs e)
        {
            if (e.NewState == Dalnonia.SICom.Domain.Core.Entities.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the two deserialization callbacks.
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
        /// No references to detach, because every link is stored as an integer.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
    }
}
