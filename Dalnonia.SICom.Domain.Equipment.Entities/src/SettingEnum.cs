using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SettingEnumItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SettingItemEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigurationAtomSubItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductionEquipmentVersion))]
    [System.CodeDom.Compiler.GeneratedCode("TT", "v1")]
    public class SettingEnum : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        #endregion
        #region Navigation Properties
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<SettingEnumItem> SettingEnumItems
        {
            get
            {
                if (_settingEnumItems == null)
                {
                    _settingEnumItems = new TrackableCollection<SettingEnumItem>();
                    _settingEnumItems.CollectionChanged += FixupSettingEnumItems;
                }
                return _settingEnumItems;
            }
            set
            {
                if (!ReferenceEquals(_settingEnumItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_settingEnumItems != null)
                    {
                        _settingEnumItems.CollectionChanged -= FixupSettingEnumItems;
                    }
                    _settingEnumItems = value;
                    if (_settingEnumItems != null)
                    {
                        _settingEnumItems.CollectionChanged += FixupSettingEnumItems;
                    }
                    OnNavigationPropertyChanged("SettingEnumItems");
                }
            }
        }
        private TrackableCollection<SettingEnumItem> _settingEnumItems;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
                    if (_configurationAtomSubItems != null)
                    {
                        _configurationAtomSubItems.CollectionChanged -= FixupConfigurationAtomSubItems;
                    }
                    _configurationAtomSubItems = value;
                    if (_configurationAtomSubItems != null)
                    {
                        _configurationAtomSubItems.CollectionChanged += FixupConfigurationAtomSubItems;
                    }
                    OnNavigationPropertyChanged("ConfigurationAtomSubItems");
                }
            }
        }
        private TrackableCollection<ConfigurationAtomSubItem> _configurationAtomSubItems;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProductionEquipmentVersion ProductionEquipmentVersion
        {
            get { return _productionEquipmentVersion; }
            set
            {
                if (!ReferenceEquals(_productionEquipmentVersion, value))
                {
                    var previousValue = _productionEquipmentVersion;
                    _productionEquipmentVersion = value;
                    FixupProductionEquipmentVersion(previousValue);
                    OnNavigationPropertyChanged("ProductionEquipmentVersion");
                }
            }
        }
        private ProductionEquipmentVersion _productionEquipmentVersion;

        #endregion
        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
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

        protected virtual void OnNavigationPropertyChanged(string propertyName)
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
    
        [field:NonSerializedAttribute()]
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            SettingEnumItems.Clear();
            SettingItemEnums.Clear();
            ConfigurationAtomSubItems.Clear();
            ProductionEquipmentVersion = null;
    		
            FixupProductionEquipmentVersionKeys();
        }

        #endregion

        #region Association Fixup
    
        private void FixupProductionEquipmentVersion(ProductionEquipmentVersion previousValue)
        {
            if(IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.SettingEnums.Contains(this))
            {
                previousValue.SettingEnums.Remove(this);
            }

            if (ProductionEquipmentVersion != null)
            {
                if (!ProductionEquipmentVersion.SettingEnums.Contains(this))
                {
                    ProductionEquipmentVersion.SettingEnums.Add(this);
                }
             }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProductionEquipmentVersion")
                    && (ChangeTracker.OriginalValues["ProductionEquipmentVersion"] == ProductionEquipmentVersion))
                {
                    ChangeTracker.OriginalValues.Remove("ProductionEquipmentVersion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipmentVersion", previousValue);
                }
                if (ProductionEquipmentVersion != null && !ProductionEquipmentVersion.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProductionEquipmentVersion.StartTracking();
                }
                FixupProductionEquipmentVersionKeys();
            }
        }
        
        private void FixupProductionEquipmentVersionKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ProductionEquipmentVersion.Id"))
            {
                if (ProductionEquipmentVersion == null || !Object.Equals(ChangeTracker.ExtendedProperties["ProductionEquipmentVersion.Id"], ProductionEquipmentVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipmentVersion.Id", ChangeTracker.ExtendedProperties["ProductionEquipmentVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ProductionEquipmentVersion.Id");
            }
        }
    
        private void FixupSettingEnumItems(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if(IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (SettingEnumItem item in e.NewItems)
                {
                    item.SettingEnum = this;
                    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SettingEnumItems", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (SettingEnumItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.SettingEnum, this))
                    {
                        item.SettingEnum = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingEnumItems", item);
                    }
                }
            }
        }
    
        private void FixupSettingItemEnums(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if(IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (SettingItemEnum item in e.NewItems)
                {
                    item.SettingEnum = this;
                    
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
                    if (ReferenceEquals(item.SettingEnum, this))
                    {
                        item.SettingEnum = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SettingItemEnums", item);
                    }
                }
            }
        }
    
        private void FixupConfigurationAtomSubItems(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if(IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.NewItems)
                {
                    item.SettingEnum = this;
                    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ConfigurationAtomSubItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.SettingEnum, this))
                    {
                        item.SettingEnum = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ConfigurationAtomSubItems", item);
                    }
                }
            }
        }

        #endregion
    }
}
