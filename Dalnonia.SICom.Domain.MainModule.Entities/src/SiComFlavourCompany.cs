/*
 * Holds one company record, keyed by Id, with a Guid flavour and a company name, and tracks its
 * own changes so it can be serialized between tiers. Each setter ignores an unchanged value.
 * Otherwise it stores the value and calls OnPropertyChanged, which marks the tracker Modified
 * unless the record is Added or Deleted, then raises PropertyChanged. The tracker is created on
 * first read and passes a move to Deleted on to ClearNavigationProperties. Deserialization
 * switches tracking on when it ends, and from then on the Id can change only while the state is
 * Added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Entities
{
    /// <summary>
    /// A flavour of the program: the company it is made for, named by its Guid.
    /// </summary>
    [DataContract(IsReference = true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("TT", "v1")]
    public class SiComFlavourCompany: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private Guid _flavour;
        private string _companyName;

        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // An equal value returns early. Assigning the same Id again neither throws nor
                // marks the record Modified.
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
        public Guid Flavour
        {
            get { return _flavour; }
            set
            {
                // Guid compares by value. Assigning an equal Guid leaves the tracker state
                // untouched.
                if (_flavour != value)
                {
                    _flavour = value;
                    OnPropertyChanged("Flavour");
                }
            }
        }
    
        [DataMember]
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                // String != compares text, not references, so an equal name from another string
                // instance changes nothing. Null to empty string does count as a change.
                if (_companyName != value)
                {
                    _companyName = value;
                    OnPropertyChanged("CompanyName");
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
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Raises the event without touching the tracker state, unlike OnPropertyChanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so subscribers must go through an INotifyPropertyChanged
        /// reference. The handlers are kept in the private _propertyChanged event.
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
                // Created lazily, so every setter can read ChangeTracker without a null check. The
                // Deleted handler is attached at the same moment.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Moves the state handler from the old tracker to the new one, so only the current
                // tracker reaches this record. Assigning null makes the next read build a fresh
                // tracker.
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
            // Only the move to Deleted reacts. Every other state change passes through.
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
            // A record that comes out of the serializer is tracked from here on. After this, its
            // Id setter throws unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion

    }
}
