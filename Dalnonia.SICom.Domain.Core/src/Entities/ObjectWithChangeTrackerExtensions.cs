/*
 * Extension methods that put a self-tracking entity into a state through its ChangeTracker. The
 * Mark methods first enable tracking and then set State, so the tracker's setter takes the value,
 * and they return the same item so calls can be chained. StartTracking only enables tracking and
 * leaves the state as it is. A null item throws ArgumentNullException before the tracker is
 * touched.
 */
using System;

namespace Dalnonia.SICom.Domain.Core.Entities
{
    /// <summary>
    /// State changes of self-tracking entities.
    /// </summary>
    public static class ObjectWithChangeTrackerExtensions
    {
        public static T MarkAsDeleted<T>(this T trackingItem) where T : IObjectWithChangeTracker
        {
            return SetState(trackingItem, ObjectState.Deleted);
        }

        public static T MarkAsModified<T>(this T trackingItem) where T : IObjectWithChangeTracker
        {
            return SetState(trackingItem, ObjectState.Modified);
        }

        /// <summary>
        /// Only the state moves to Unchanged; unlike ObjectChangeTracker.AcceptChanges, the
        /// recorded original values and collection changes are kept.
        /// </summary>
        public static T MarkAsUnchanged<T>(this T trackingItem) where T : IObjectWithChangeTracker
        {
            return SetState(trackingItem, ObjectState.Unchanged);
        }

        /// <summary>
        /// Switches change tracking on.
        /// </summary>
        public static void StartTracking(this IObjectWithChangeTracker trackingItem)
        {
            if (trackingItem == null)
            {
                throw new ArgumentNullException("trackingItem");
            }
            trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
        }

        private static T SetState<T>(T trackingItem, ObjectState state) where T : IObjectWithChangeTracker
        {
            if (trackingItem == null)
            {
                throw new ArgumentNullException("trackingItem");
            }
            // A state is taken only while tracking, so tracking is switched on first.
            trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
            trackingItem.ChangeTracker.State = state;
            return trackingItem;
        }
    }
}
