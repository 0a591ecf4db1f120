using System.Data.Entity.Core.Objects;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Infrastructure.Data.Core
{
    /// <summary>
    /// A unit of work whose entity sets can be queried: the contract the repositories need from a
    /// store context.
    /// </summary>
    public interface IQueryableContext : IUnitOfWork
    {
        /// <summary>
        /// Creates the object set of an entity type.
        /// </summary>
        IObjectSet<TEntity> CreateObjectSet<TEntity>()
            where TEntity : class, IObjectWithChangeTracker, new();

        /// <summary>
        /// Attaches an item as Unchanged.
        /// </summary>
        void Attach<TEntity>(TEntity item)
            where TEntity : class, IObjectWithChangeTracker, new();

        /// <summary>
        /// Applies the changes the item's change tracker holds to the context.
        /// </summary>
        void SetChanges<TEntity>(TEntity item)
            where TEntity : class, IObjectWithChangeTracker, new();
    }
}
