using System;
using System.ComponentModel;

namespace Dalnonia.SICom.Domain.Core.Entities
{
    /// <summary>
    /// State of a self-tracking entity.
    /// </summary>
    [Flags]
    public enum ObjectState
    {
        Unchanged = 0x1,
        Added = 0x2,
        Modified = 0x4,
        Deleted = 0x8
    }

    /// <summary>
    /// Arguments of ObjectChangeTracker.ObjectStateChanging: the state being entered.
    /// </summary>
    public class ObjectStateChangingEventArgs : EventArgs
    {
        public ObjectState NewState { get; set; }
    }
}
