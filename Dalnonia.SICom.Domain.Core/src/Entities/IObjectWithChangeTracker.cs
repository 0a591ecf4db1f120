namespace Dalnonia.SICom.Domain.Core.Entities
{
    /// <summary>
    /// An entity that carries its own change tracker.
    /// </summary>
    public interface IObjectWithChangeTracker
    {
        /// <summary>
        /// Gets the change tracker of the entity.
        /// </summary>
        ObjectChangeTracker ChangeTracker { get; }
    }
}
