using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProtocolSettingItem))]
    [System.CodeDom.Compiler.GeneratedCode("TT", "v1")]
    public class ProtocolSettingItemDefault : IObjectWithChangeTracker, INotifyPropertyChanged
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<long> DefaultIntSigned
        {
            get { return _defaultIntSigned; }
            set
            {
                if (_defaultIntSigned != value)
                {
                    _defaultIntSigned = value;
                    OnPropertyChanged("DefaultIntSigned");
                }
            }
        }
        private Nullable<long> _defaultIntSigned;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<long> DefaultIntUnsigned
        {
            get { return _defaultIntUnsigned; }
            set
            {
                if (_defaultIntUnsigned != value)
                {
                    _defaultIntUnsigned = value;
                    OnPropertyChanged("DefaultIntUnsigned");
                }
            }
        }
        private Nullable<long> _defaultIntUnsigned;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<Guid> DefaultEntity
        {
            get { return _defaultEntity; }
            set
            {
                if (_defaultEntity != value)
                {
                    _defaultEntity = value;
                    OnPropertyChanged("DefaultEntity");
                }
            }
        }
        private Nullable<Guid> _defaultEntity;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<Guid> DefaultEntityChild
        {
            get { return _defaultEntityChild; }
            set
            {
                if (_defaultEntityChild != value)
                {
                    _defaultEntityChild = value;
                    OnPropertyChanged("DefaultEntityChild");
                }
            }
        }
        private Nullable<Guid> _defaultEntityChild;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> DefaultFloat
        {
            get { return _defaultFloat; }
            set
            {
                if (_defaultFloat != value)
                {
                    _defaultFloat = value;
                    OnPropertyChanged("DefaultFloat");
                }
            }
        }
        private Nullable<decimal> _defaultFloat;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<Guid> DefaultProtocolSettingEnum
        {
            get { return _defaultProtocolSettingEnum; }
            set
            {
                if (_defaultProtocolSettingEnum != value)
                {
                    _defaultProtocolSettingEnum = value;
                    OnPropertyChanged("DefaultProtocolSettingEnum");
                }
            }
        }
        private Nullable<Guid> _defaultProtocolSettingEnum;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<Guid> DefaultProtocolSettingEnumItem
        {
            get { return _defaultProtocolSettingEnumItem; }
            set
            {
                if (_defaultProtocolSettingEnumItem != value)
                {
                    _defaultProtocolSettingEnumItem = value;
                    OnPropertyChanged("DefaultProtocolSettingEnumItem");
                }
            }
        }
        private Nullable<Guid> _defaultProtocolSettingEnumItem;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> FieldPosition
        {
            get { return _fieldPosition; }
            set
            {
                if (_fieldPosition != value)
                {
                    _fieldPosition = value;
                    OnPropertyChanged("FieldPosition");
                }
            }
        }
        private Nullable<int> _fieldPosition;
    
        #endregion
        #region Navigation Properties
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProtocolSettingItem ProtocolSettingItem
        {
            get { return _protocolSettingItem; }
            set
            {
                if (!ReferenceEquals(_protocolSettingItem, value))
                {
                    var previousValue = _protocolSettingItem;
                    _protocolSettingItem = value;
                    FixupProtocolSettingItem(previousValue);
                    OnNavigationPropertyChanged("ProtocolSettingItem");
                }
            }
        }
        private ProtocolSettingItem _protocolSettingItem;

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
            ProtocolSettingItem = null;
    		
            FixupProtocolSettingItemKeys();
        }

        #endregion

        #region Association Fixup
    
        private void FixupProtocolSettingItem(ProtocolSettingItem previousValue)
        {
            if(IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ProtocolSettingItemDefaults.Contains(this))
            {
                previousValue.ProtocolSettingItemDefaults.Remove(this);
            }

            if (ProtocolSettingItem != null)
            {
                if (!ProtocolSettingItem.ProtocolSettingItemDefaults.Contains(this))
                {
                    ProtocolSettingItem.ProtocolSettingItemDefaults.Add(this);
                }
             }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProtocolSettingItem")
                    && (ChangeTracker.OriginalValues["ProtocolSettingItem"] == ProtocolSettingItem))
                {
                    ChangeTracker.OriginalValues.Remove("ProtocolSettingItem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSettingItem", previousValue);
                }
                if (ProtocolSettingItem != null && !ProtocolSettingItem.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProtocolSettingItem.StartTracking();
                }
                FixupProtocolSettingItemKeys();
            }
        }
        
        private void FixupProtocolSettingItemKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("ProtocolSettingItem.Id"))
            {
                if (ProtocolSettingItem == null || !Object.Equals(ChangeTracker.ExtendedProperties["ProtocolSettingItem.Id"], ProtocolSettingItem.Id))
                {
                    ChangeTracker.RecordOriginalValue("ProtocolSettingItem.Id", ChangeTracker.ExtendedProperties["ProtocolSettingItem.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ProtocolSettingItem.Id");
            }
        }

        #endregion
    }
}
