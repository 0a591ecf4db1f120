/*
 * Stores nullable position and size numbers for one DefinitionSetVersion and keeps the link
 * between them consistent on both ends. Scalar setters mark the ObjectChangeTracker Modified and
 * raise PropertyChanged. Assigning DefinitionSetVersion moves this object between the versions'
 * ConfigurationInformations lists, records the original value and reconciles any stored version Id
 * key before notifying. Deserialization suppresses that fixup and enables tracking when done, and
 * a move to Deleted detaches the version.
 */
namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Specialized;
    using Dalnonia.SICom.Domain.Core.Entities;

    /// <summary>
    /// Where the configuration image of a definition set version starts in the relay memory, and its size.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(DefinitionSetVersion))]
    public class ConfigurationInformation : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Id is the key. Once tracked, it can change only in the Added state, otherwise the setter
        /// throws.
        /// </summary>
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
        private int _id;

        /// <summary>
        /// Nullable != treats two nulls as equal, so repeatedly clearing a value raises no event,
        /// while going from null to 0 does.
        /// </summary>
        [DataMember]
        public Nullable<int> BusinessType
        {
            get { return _businessType; }
            set
            {
                if (_businessType != value)
                {
                    _businessType = value;
                    OnPropertyChanged("BusinessType");
                }
            }
        }
        private Nullable<int> _businessType;

        [DataMember]
        public Nullable<int> FirstCriterionPosition
        {
            get { return _firstCriterionPosition; }
            set
            {
                if (_firstCriterionPosition != value)
                {
                    _firstCriterionPosition = value;
                    OnPropertyChanged("FirstCriterionPosition");
                }
            }
        }
        private Nullable<int> _firstCriterionPosition;

        [DataMember]
        public Nullable<int> InitPosition
        {
            get { return _initPosition; }
            set
            {
                if (_initPosition != value)
                {
                    _initPosition = value;
                    OnPropertyChanged("InitPosition");
                }
            }
        }
        private Nullable<int> _initPosition;

        [DataMember]
        public Nullable<int> Size
        {
            get { return _size; }
            set
            {
                if (_size != value)
                {
                    _size = value;
                    OnPropertyChanged("Size");
                }
            }
        }
        private Nullable<int> _size;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Setting the version runs the fixup with the old reference first, so the collections of
        /// both versions are already updated when PropertyChanged is raised.
        /// </summary>
        [DataMember]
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

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Scalar edits turn Unchanged or Modified into Modified and leave Added and Deleted as
        /// they are.
        /// </summary>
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

        /// <summary>
        /// The tracker is created lazily. The setter rewires ObjectStateChanging so a replaced
        /// tracker can no longer trigger ClearNavigationProperties here.
        /// </summary>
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

        /// <summary>
        /// During loading, setters still run but the fixup returns early, leaving the version's
        /// list untouched.
        /// </summary>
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

        /// <summary>
        /// If the version was already null, the setter does nothing, and without tracking the fixup
        /// skips key handling; the explicit call reconciles the Id key in those cases too.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DefinitionSetVersion = null;
            FixupDefinitionSetVersionKeys();
        }

        #endregion

        #region Association Fixup

        private void FixupDefinitionSetVersion(DefinitionSetVersion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The object is removed from the old version's list and added to the new one only when
            // absent, so duplicates cannot appear.
            if (previousValue != null && previousValue.ConfigurationInformations.Contains(this))
            {
                previousValue.ConfigurationInformations.Remove(this);
            }

            if (DefinitionSetVersion != null)
            {
                if (!DefinitionSetVersion.ConfigurationInformations.Contains(this))
                {
                    DefinitionSetVersion.ConfigurationInformations.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: version A to B records A as original; a later B to A finds A stored,
                // compared by reference, and removes it, so nothing stays marked as changed.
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
        /// Example: with 5 stored under "DefinitionSetVersion.Id" and a new version whose Id is 5,
        /// nothing is recorded. With Id 8 or no version, 5 is recorded as the original value. The
        /// stored entry is removed afterwards in both cases.
        /// </summary>
        private void FixupDefinitionSetVersionKeys()
        {
            const string IdKeyName = "DefinitionSetVersion.Id";

            if (ChangeTracker.ExtendedProperties.ContainsKey(IdKeyName))
            {
                if (DefinitionSetVersion == null
                    || !Equals(ChangeTracker.ExtendedProperties[IdKeyName], DefinitionSetVersion.Id))
                {
                    ChangeTracker.RecordOriginalValue(IdKeyName, ChangeTracker.ExtendedProperties[IdKeyName]);
                }
                ChangeTracker.ExtendedProperties.Remove(IdKeyName);
            }
        }

        #endregion
    }
}
