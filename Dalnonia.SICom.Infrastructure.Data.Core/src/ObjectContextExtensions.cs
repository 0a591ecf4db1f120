using System;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Infrastructure.Data.Core
{
    /// <summary>
    /// The store side of the self-tracking entities: the changes an entity's tracker holds are
    /// applied to an object set, and the key values of an entity's references are kept in its
    /// tracker when it is loaded.
    /// </summary>
    public static class ObjectContextExtensions
    {
        /// <summary>
        /// Applies the state of the entity's change tracker to the set: an Added entity is added,
        /// a Modified one is marked modified (attached first when the context does not hold it),
        /// a Deleted one is deleted.
        /// </summary>
        public static void ApplyChanges<TEntity>(this ObjectSet<TEntity> objectSet, TEntity entity)
            where TEntity : class, IObjectWithChangeTracker
        {
            if (objectSet == null)
            {
                throw new ArgumentNullException("objectSet");
            }
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            ObjectStateManager stateManager = objectSet.Context.ObjectStateManager;
            ObjectState state = entity.ChangeTracker.State;
            ObjectStateEntry entry;
            if (!stateManager.TryGetObjectStateEntry(entity, out entry))
            {
                if (state == ObjectState.Added)
                {
                    objectSet.AddObject(entity);
                    return;
                }
                objectSet.Attach(entity);
                entry = stateManager.GetObjectStateEntry(entity);
            }

            if (state == ObjectState.Modified && entry.State == EntityState.Unchanged)
            {
                entry.SetModified();
            }
            else if (state == ObjectState.Deleted && entry.State != EntityState.Deleted)
            {
                objectSet.DeleteObject(entity);
            }
        }

        /// <summary>
        /// Keeps the key values of each reference of the entity in its tracker's extended
        /// properties, as "Navigation.KeyMember", so they are known even when the referenced
        /// entity is not loaded.
        /// </summary>
        public static void StoreReferenceKeyValues(this ObjectContext context, IObjectWithChangeTracker entity)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            ObjectStateEntry entry;
            if (!context.ObjectStateManager.TryGetObjectStateEntry(entity, out entry) || entry.EntitySet == null)
            {
                return;
            }
            var entityType = (EntityType)entry.EntitySet.ElementType;
            foreach (EntityReference reference in entry.RelationshipManager.GetAllRelatedEnds().OfType<EntityReference>())
            {
                if (reference.EntityKey == null || reference.EntityKey.EntityKeyValues == null)
                {
                    continue;
                }
                NavigationProperty navigation = context.MetadataWorkspace
                    .GetItem<EntityType>(entityType.FullName, DataSpace.CSpace)
                    .NavigationProperties
                    .FirstOrDefault(np => np.RelationshipType.FullName == reference.RelationshipName
                                          && np.ToEndMember.Name == reference.TargetRoleName);
                if (navigation == null)
                {
                    continue;
                }
                foreach (EntityKeyMember keyMember in reference.EntityKey.EntityKeyValues)
                {
                    entity.ChangeTracker.ExtendedProperties[navigation.Name + "." + keyMember.Key] = keyMember.Value;
                }
            }
        }
    }
}
