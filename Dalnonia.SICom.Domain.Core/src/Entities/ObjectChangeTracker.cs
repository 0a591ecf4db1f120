using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dalnonia.SICom.Domain.Core.Entities
{
    /// <summary>
    /// Change tracker of a self-tracking entity: its state, the original values of the members
    /// changed while tracking, the items added to and removed from its collections, and extended
    /// properties (the key values of references that are not loaded, as "Navigation.Key").
    /// </summary>
    [DataContract(IsReference = true)]
    public class ObjectChangeTracker
    {
        #region Fields

        private bool _isDeserializing;
        private ObjectState _objectState = ObjectState.Added;
        private bool _changeTrackingEnabled;
        private Dictionary<string, object> _originalValues;
        private Dictionary<string, object> _extendedProperties;
        private Dictionary<string, List<object>> _objectsAddedToCollections;
        private Dictionary<string, List<object>> _objectsRemovedFromCollections;

        #endregion

        #region Events

        /// <summary>
        /// Raised before the state changes.
        /// </summary>
        public event EventHandler<ObjectStateChangingEventArgs> ObjectStateChanging;

        #endregion

        protected virtual void OnObjectStateChanging(ObjectState newState)
        {
            if (ObjectStateChanging != null)
            {
                ObjectStateChanging(this, new ObjectStateChangingEventArgs() { NewState = newState });
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the state; a new state is taken only while tracking is enabled.
        /// </summary>
        [DataMember]
        public ObjectState State
        {
            get { return _objectState; }
            set
            {
                if (_isDeserializing || _changeTrackingEnabled)
                {
                    OnObjectStateChanging(value);
                    _objectState = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether changes are being recorded.
        /// </summary>
        public bool ChangeTrackingEnabled
        {
            get { return _changeTrackingEnabled; }
            set { _changeTrackingEnabled = value; }
        }

        /// <summary>
        /// Gets the original values of the members changed while tracking.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> OriginalValues
        {
            get
            {
                if (_originalValues == null)
                {
                    _originalValues = new Dictionary<string, object>();
                }
                return _originalValues;
            }
        }

        /// <summary>
        /// Gets the extended properties (key values of references that are not loaded).
        /// </summary>
        [DataMember]
        public Dictionary<string, object> ExtendedProperties
        {
            get
            {
                if (_extendedProperties == null)
                {
                    _extendedProperties = new Dictionary<string, object>();
                }
                return _extendedProperties;
            }
        }

        /// <summary>
        /// Gets the items added to each collection property while tracking.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<object>> ObjectsAddedToCollectionProperties
        {
            get
            {
                if (_objectsAddedToCollections == null)
                {
                    _objectsAddedToCollections = new Dictionary<string, List<object>>();
                }
                return _objectsAddedToCollections;
            }
        }

        /// <summary>
        /// Gets the items removed from each collection property while tracking.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<object>> ObjectsRemovedFromCollectionProperties
        {
            get
            {
                if (_objectsRemovedFromCollections == null)
                {
                    _objectsRemovedFromCollections = new Dictionary<string, List<object>>();
                }
                return _objectsRemovedFromCollections;
            }
        }

        #endregion

        #region MethodsForChangeTrackingOnClient

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            _isDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            _isDeserializing = false;
        }

        /// <summary>
        /// Forgets the recorded changes and returns to Unchanged with tracking enabled.
        /// </summary>
        public void AcceptChanges()
        {
            OnObjectStateChanging(ObjectState.Unchanged);
            OriginalValues.Clear();
            ObjectsAddedToCollectionProperties.Clear();
            ObjectsRemovedFromCollectionProperties.Clear();
            ChangeTrackingEnabled = true;
            _objectState = ObjectState.Unchanged;
        }

        /// <summary>
        /// Records the first original value of a member changed while tracking; an Added entity
        /// has no original values.
        /// </summary>
        public void RecordOriginalValue(string propertyName, object value)
        {
            if (_changeTrackingEnabled && _objectState != ObjectState.Added)
            {
                if (!OriginalValues.ContainsKey(propertyName))
                {
                    OriginalValues[propertyName] = value;
                }
            }
        }

        /// <summary>
        /// Records an item added to a collection property; adding back a removed item cancels
        /// the removal.
        /// </summary>
        public void RecordAdditionToCollectionProperties(string propertyName, object value)
        {
            if (_changeTrackingEnabled)
            {
                if (!RemoveFrom(ObjectsRemovedFromCollectionProperties, propertyName, value))
                {
                    AddTo(ObjectsAddedToCollectionProperties, propertyName, value);
                }
            }
        }

        /// <summary>
        /// Records an item removed from a collection property; removing an added item cancels
        /// the addition.
        /// </summary>
        public void RecordRemovalFromCollectionProperties(string propertyName, object value)
        {
            if (_changeTrackingEnabled)
            {
                if (!RemoveFrom(ObjectsAddedToCollectionProperties, propertyName, value))
                {
                    AddTo(ObjectsRemovedFromCollectionProperties, propertyName, value);
                }
            }
        }

        private static bool RemoveFrom(Dictionary<string, List<object>> collections, string propertyName, object value)
        {
            List<object> items;
            if (collections.TryGetValue(propertyName, out items) && items.Remove(value))
            {
                if (items.Count == 0)
                {
                    collections.Remove(propertyName);
                }
                return true;
            }
            return false;
        }

        private static void AddTo(Dictionary<string, List<object>> collections, string propertyName, object value)
        {
            List<object> items;
            if (!collections.TryGetValue(propertyName, out items))
            {
                items = new List<object>();
                collections.Add(propertyName, items);
            }
            if (!items.Contains(value))
            {
                items.Add(value);
            }
        }

        #endregion
    }
}
