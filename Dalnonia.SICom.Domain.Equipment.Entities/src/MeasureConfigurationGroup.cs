namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using Dalnonia.SICom.Domain.Core.Entities;
 
    [DataContract(IsReference=true)]
    [KnownType(typeof(Dalnonia.SICom.Domain.Equipment.Entities.Measure))]
    [KnownType(typeof(Dalnonia.SICom.Domain.Equipment.Entities.ProductionEquipmentVersion))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class MeasureConfigurationGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Private Fields

        private int _id;
        private string _name;
        private string _description;
        private int _position;
        private Nullable<System.Guid> _guid;
        private string _lang_01_ES_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private TrackableCollection<Dalnonia.SICom.Domain.Equipment.Entities.Measure> _measures;
        private Dalnonia.SICom.Domain.Equipment.Entities.ProductionEquipmentVersion _productionEquipmentVersion;
        private ObjectChangeTracker _changeTracker;

        #endregion

        #region Otros

        /// <summary>
        /// Gets the Name For a specific culture
        /// </summary>
        public string NameTranslated
        {
            get { return MeasureConfigurationGroupNameTranslated(System.Threading.Thread.CurrentThread.CurrentCulture.Name); }
        }

        
        /// <summary>
        /// Gets the Name For a specific culture
        /// </summary>
        public string MeasureConfigurationGroupNameTranslated(string culture)
        {
            string cultureTranslated;
            switch (culture)
            {
                case "es-ES":
                    cultureTranslated = this.Lang_01_ES_es;
                    break;
                case "en-US":
                    cultureTranslated = this.Lang_02_EN_us;
                    break;
                case "tr-TR":
                    cultureTranslated = this.Lang_03_TR_tr;
                    break;
                default:
                    cultureTranslated = string.Empty;
                    break;
            }
            if (string.IsNullOrEmpty(cultureTranslated))
                return Name;

            return cultureTranslated;
        }

        #endregion

        #region Primitive Properties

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
        
        [DataMember]
        public Nullable<System.Guid> Guid
        {
            get { return _guid; }
            set
            {
                if (_guid != value)
                {
                    _guid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }
        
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

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<Dalnonia.SICom.Domain.Equipment.Entities.Measure> Measures
        {
            get
            {
                if (_measures == null)
                {
                    _measures = new TrackableCollection<Dalnonia.SICom.Domain.Equipment.Entities.Measure>();
                    _measures.CollectionChanged += FixupMeasures;
                }
                return _measures;
            }
            set
            {
                if (!ReferenceEquals(_measures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    if (_measures != null)
                    {
                        _measures.CollectionChanged -= FixupMeasures;
                    }
                    _measures = value;
                    if (_measures != null)
                    {
                        _measures.CollectionChanged += FixupMeasures;
                    }
                    OnNavigationPropertyChanged("Measures");
                }
            }
        }
    
        [DataMember]
        public Dalnonia.SICom.Domain.Equipment.Entities.ProductionEquipmentVersion ProductionEquipmentVersion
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
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
    
        private event PropertyChangedEventHandler _propertyChanged;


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
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Measures.Clear();
            this.ProductionEquipmentVersion = null;
                        this.FixupProductionEquipmentVersionKeys();
        }

        #endregion

        #region Association Fixup
    
        private void FixupProductionEquipmentVersion(ProductionEquipmentVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MeasureConfigurationGroups.Contains(this))
            {
                previousValue.MeasureConfigurationGroups.Remove(this);
            }
    
            if (ProductionEquipmentVersion != null)
            {
                if (!ProductionEquipmentVersion.MeasureConfigurationGroups.Contains(this))
                {
                    ProductionEquipmentVersion.MeasureConfigurationGroups.Add(this);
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
                            this.FixupProductionEquipmentVersionKeys();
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
        
        private void FixupMeasures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Measure item in e.NewItems)
                {
                    item.MeasureConfigurationGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Measures", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Measure item in e.OldItems)
                {
                    if (ReferenceEquals(item.MeasureConfigurationGroup, this))
                    {
                        item.MeasureConfigurationGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Measures", item);
                    }
                }
            }
        }

        #endregion
       
    }

}
