using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Core
{
    /// <summary>
    /// Base contract of every repository.
    /// </summary>
    /// <typeparam name="TEntity">Entity type of the repository.</typeparam>
    public interface IRepository<TEntity>
        where TEntity : class
    {
        /// <summary>
        /// Gets the unit of work (store context) of this repository.
        /// </summary>
        IUnitOfWork StoreContext { get; }

        /// <summary>
        /// Marks the item as modified, so the next commit writes it.
        /// </summary>
        /// <param name="item">Item to modify.</param>
        void Modify(TEntity item);

        /// <summary>
        /// Marks the item as deleted, so the next commit deletes it.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        void Remove(TEntity item);

        /// <summary>
        /// Gets every item of the repository.
        /// </summary>
        /// <returns>IEnumerable of TEntity.</returns>
        IEnumerable<TEntity> GetAll();
    }
}
