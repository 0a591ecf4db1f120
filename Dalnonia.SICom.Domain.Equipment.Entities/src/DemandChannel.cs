namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading;
    using Dalnonia.SICom.Domain.Core.Entities;
    
    [DataContract(IsReference=true)]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(Translation))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class DemandChannel : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private int _position;
        private byte _colorA;
        private byte _colorR;
        private byte _colorG;
        private byte _colorB;
        private string _unity;
        private string _lang_01_Es_es;
        private string _lang_02_EN_us;
        private string _lang_03_TR_tr;
        private string _lang_04_FR_fr;
        private string _lang_05_DE_de;
        private string _lang_06_PT_pt;
        private string _lang_07_Reserved;
        private string _lang_08_Reserved;
        private DefinitionSetVersion _definitionSetVersion;
        private TrackableCollection<Translation> _translations;
	        
        #region Primitive Properties
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
        public byte ColorA
        {
            get
            {
                return _colorA;
            }
            set
            {
                if (_colorA != value)
                {
                    _colorA = value;
                    OnPropertyChanged("ColorA");
                }
            }
        }
    
        [DataMember]
        public byte ColorR
        {
            get
            {
                return _colorR;
            }
            set
            {
                if (_colorR != value)
                {
                    _colorR = value;
                    OnPropertyChanged("ColorR");
                }
            }
        }
    
        [DataMember]
        public byte ColorG
        {
            get
            {
                return _colorG;
            }
            set
            {
                if (_colorG != value)
                {
                    _colorG = value;
                    OnPropertyChanged("ColorG");
                }
            }
        }
    
        [DataMember]
        public byte ColorB
        {
            get
            {
                return _colorB;
            }
            set
            {
                if (_colorB != value)
                {
                    _colorB = value;
                    OnPropertyChanged("ColorB");
                }
            }
        }
    
        [DataMember]
        public string Unity
        {
            get
            {
                return _unity;
            }
            set
            {
                if (_unity != value)
                {
                    _unity = value;
                    OnPropertyChanged("Unity");
                }
            }
        }
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
        public DefinitionSetVersion DefinitionSetVersion
        {
            get
            {
                return _definitionSetVersion;
            }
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
    
        [DataMember]
        public TrackableCollection<Translation> Translations
        {
            get
            {
                if (_translations == null)
                {
                    _translations = new TrackableCollection<Translation>();
                    _translations.CollectionChanged += FixupTranslations;
                }
                return _translations;
            }
            set
            {
                if (!ReferenceEquals(_translations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_translations != null)
                    {
                        _translations.CollectionChanged -= FixupTranslations;
                    }
                    _translations = value;
                    if (_translations != null)
                    {
                        _translations.CollectionChanged += FixupTranslations;
                    }
                    OnNavigationPropertyChanged("Translations");
                }
            }
        }

        #endregion

	    #region Change Tracking
	    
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
	        DefinitionSetVersion = null;
	        FixupDefinitionSetVersionKeys();
	        Translations.Clear();
	    }

        #endregion
        #region Association Fixup
        
        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DemandChannels.Contains(this))
            {
                previousValue.DemandChannels.Remove(this);
            }
    
            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.DemandChannels.Contains(this))
                {
                    DefinitionSetVersion.DemandChannels.Add(this);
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
        
        
        private void FixupDefinitionSetVersionKeys()
        {
            if (ChangeTracker.ExtendedProperties.ContainsKey("DefinitionSetVersion.Id"))
            {
                if (DefinitionSetVersion == null || !Object.Equals(ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue("DefinitionSetVersion.Id", ChangeTracker.ExtendedProperties["DefinitionSetVersion.Id"]);
                }
                ChangeTracker.ExtendedProperties.Remove("DefinitionSetVersion.Id");
            }
        }


        private void FixupTranslations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Translation item in e.NewItems)
                {
                    if (!item.DemandChannel.Contains(this))
                    {
                        item.DemandChannel.Add(this);
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Translations", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Translation item in e.OldItems)
                {
                    if (item.DemandChannel.Contains(this))
                    {
                        item.DemandChannel.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Translations", item);
                    }
                }
            }
        }

        #endregion

        #region Properties

        public string NameTranslated
        {
            get
            {
                if (Translations.Count == 0)
                {
                    return Name;
                }

                Translation translation = Translations.Where(x => x.Language.Culture == Thread.CurrentThread.CurrentCulture.Name)
                    .FirstOrDefault();
                string transString = translation != null ? translation.Translated : null;
                if (String.IsNullOrEmpty(transString))
                {
                    return Name;
                }
                return transString;
            }
        }

        #endregion
    }
}
