namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Dalnonia.SICom.Domain.Core.Entities;
    
    
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(HMIButton))]
    [KnownTypeAttribute(typeof(ProductionEquipmentVersion))]
    [GeneratedCodeAttribute("TT", "v1")]
    public class HMIButtonGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private int _position;
        private System.Guid _guid;
        private string _description;
        private bool _visible;
        private string _lang_01_Es_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private TrackableCollection<HMIButton> _hMIButtons;
        private ProductionEquipmentVersion _productionEquipmentVersion;

        #region Propiedades externas
		
		public string NameTranslated
        {
			get
			{
				string culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
		
				return HMIButtonNameTranslated(culture);
            }
        }

		public string HMIButtonNameTranslated(string culture)
		{
            string name;
            switch (culture)
            {
                case "es-ES":
                    name = Lang_01_Es_es;
                    break;
                case "en-US":
                    name = Lang_02_EN_us;
                    break;
                case "tr-TR":
                    name = Lang_03_TR_tr;
                    break;
                default:
                    name = string.Empty;
                    break;
            }
            if (string.IsNullOrEmpty(name))
			{
				return Name;
			}

			return name;
		}	
		
 		#endregion
		#region Primitive Properties
    
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _id;
            }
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
    
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
    
        [DataMemberAttribute()]
        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
    
        [DataMemberAttribute()]
        public System.Guid Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                if (_guid != value)
                {
                    _guid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
    
        [DataMemberAttribute()]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged("Visible");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_01_Es_es
        {
            get
            {
                return _lang_01_Es_es;
            }
            set
            {
                if (_lang_01_Es_es != value)
                {
                    _lang_01_Es_es = value;
                    OnPropertyChanged("Lang_01_Es_es");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_02_EN_us
        {
            get
            {
                return _lang_02_EN_us;
            }
            set
            {
                if (_lang_02_EN_us != value)
                {
                    _lang_02_EN_us = value;
                    OnPropertyChanged("Lang_02_EN_us");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_03_TR_tr
        {
            get
            {
                return _lang_03_TR_tr;
            }
            set
            {
                if (_lang_03_TR_tr != value)
                {
                    _lang_03_TR_tr = value;
                    OnPropertyChanged("Lang_03_TR_tr");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_04_FR_fr
        {
            get
            {
                return _lang_04_FR_fr;
            }
            set
            {
                if (_lang_04_FR_fr != value)
                {
                    _lang_04_FR_fr = value;
                    OnPropertyChanged("Lang_04_FR_fr");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_05_DE_de
        {
            get
            {
                return _lang_05_DE_de;
            }
            set
            {
                if (_lang_05_DE_de != value)
                {
                    _lang_05_DE_de = value;
                    OnPropertyChanged("Lang_05_DE_de");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_06_PT_pt
        {
            get
            {
                return _lang_06_PT_pt;
            }
            set
            {
                if (_lang_06_PT_pt != value)
                {
                    _lang_06_PT_pt = value;
                    OnPropertyChanged("Lang_06_PT_pt");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_07_Reserved
        {
            get
            {
                return _lang_07_Reserved;
            }
            set
            {
                if (_lang_07_Reserved != value)
                {
                    _lang_07_Reserved = value;
                    OnPropertyChanged("Lang_07_Reserved");
                }
            }
        }
    
        [DataMemberAttribute()]
        public string Lang_08_Reserved
        {
            get
            {
                return _lang_08_Reserved;
            }
            set
            {
                if (_lang_08_Reserved != value)
                {
                    _lang_08_Reserved = value;
                    OnPropertyChanged("Lang_08_Reserved");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public TrackableCollection<HMIButton> HMIButtons
        {
            get
            {
                if (_hMIButtons == null)
                {
                    _hMIButtons = new TrackableCollection<HMIButton>();
                    _hMIButtons.CollectionChanged += FixupHMIButtons;
                }
                return _hMIButtons;
            }
            set
            {
                if (!ReferenceEquals(_hMIButtons, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_hMIButtons != null)
                    {
                        _hMIButtons.CollectionChanged -= FixupHMIButtons;
                    }
                    _hMIButtons = value;
                    if (_hMIButtons != null)
                    {
                        _hMIButtons.CollectionChanged += FixupHMIButtons;
                    }
                    OnNavigationPropertyChanged("HMIButtons");
                }
            }
        }
    
        [DataMemberAttribute()]
        public ProductionEquipmentVersion ProductionEquipmentVersion
        {
            get
            {
                return _productionEquipmentVersion;
            }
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

        #endregion
        #region ChangeTracking
    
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
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMemberAttribute()]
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

   	
        protected virtual void ClearNavigationProperties()
        {
            HMIButtons.Clear();
            this.ProductionEquipmentVersion = null;
        
            FixupProductionEquipmentVersionKeys();
        }

        #endregion
        #region Association Fixup
    
        private void FixupProductionEquipmentVersion(ProductionEquipmentVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.HMIButtonGroups.Contains(this))
            {
                previousValue.HMIButtonGroups.Remove(this);
            }
    
            if (ProductionEquipmentVersion != null)
            {
                if (!ProductionEquipmentVersion.HMIButtonGroups.Contains(this))
                {
                    ProductionEquipmentVersion.HMIButtonGroups.Add(this);
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ProductionEquipmentVersion")
                    && ChangeTracker.OriginalValues["ProductionEquipmentVersion"] == ProductionEquipmentVersion)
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
                if (ProductionEquipmentVersion == null || !Equals(ChangeTracker.ExtendedProperties["ProductionEquipmentVersion.Id"], ProductionEquipmentVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("ProductionEquipmentVersion.Id", ChangeTracker.ExtendedProperties["ProductionEquipmentVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("ProductionEquipmentVersion.Id");
            }
        }
    
        private void FixupHMIButtons(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (HMIButton item in e.NewItems)
                {
                    item.HMIButtonGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
    
                        ChangeTracker.RecordAdditionToCollectionProperties("HMIButtons", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (HMIButton item in e.OldItems)
                {
                    if (ReferenceEquals(item.HMIButtonGroup, this))
                    {
                        item.HMIButtonGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("HMIButtons", item);
                    }
                }
            }
        }

        #endregion

    }
}
