using System;

namespace Dalnonia.SICom.Domain.Core
{
    /// <summary>
    /// Unit of work: the store context a repository works on. The changes made through the
    /// repositories that share it are written by Commit.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Writes every pending change to the store.
        /// </summary>
        /// <param name="commitOption">How a concurrency conflict is resolved.</param>
        void Commit(CommitOption commitOption);

        /// <summary>
        /// Discards the pending changes, reloading the modified entities from the store.
        /// </summary>
        void RollbackChanges();
    }
}
