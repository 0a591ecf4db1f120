using System;
using System.Linq.Expressions;

namespace Dalnonia.SICom.Domain.Core.Specification
{
    /// <summary>
    /// Base of the query specifications: a condition on an entity, as an expression the store
    /// query can translate.
    /// </summary>
    /// <typeparam name="TEntity">Entity type the condition applies to.</typeparam>
    public abstract class Specification<TEntity>
        where TEntity : class
    {
        /// <summary>
        /// Gets the condition the entities must satisfy.
        /// </summary>
        /// <returns>Expression of the condition.</returns>
        public abstract Expression<Func<TEntity, bool>> SatisfiedBy();
    }
}
