using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Infrastructure.Data.Core
{
    /// <summary>
    /// Repository base: the members every repository shares, on a queryable context.
    /// </summary>
    /// <typeparam name="TEntity">Entity type of the repository.</typeparam>
    public class GenericRepository<TEntity> : IRepository<TEntity>
        where TEntity : class, IObjectWithChangeTracker, new()
    {
        private readonly IQueryableContext _context;

        /// <summary>
        /// Creates a repository on the given context.
        /// </summary>
        /// <param name="context">Store context.</param>
        public GenericRepository(IQueryableContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            _context = context;
        }

        /// <summary>
        /// Gets the unit of work (store context) of this repository.
        /// </summary>
        public IUnitOfWork StoreContext
        {
            get { return _context; }
        }

        /// <summary>
        /// Marks the item as modified and applies it to the context.
        /// </summary>
        public void Modify(TEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            item.MarkAsModified();
            _context.SetChanges(item);
        }

        /// <summary>
        /// Deletes the item from its set; the next commit deletes the row.
        /// </summary>
        public void Remove(TEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            _context.CreateObjectSet<TEntity>().DeleteObject(item);
        }

        /// <summary>
        /// Gets every item of the entity set.
        /// </summary>
        public IEnumerable<TEntity> GetAll()
        {
            return _context.CreateObjectSet<TEntity>().AsEnumerable();
        }
    }
}
