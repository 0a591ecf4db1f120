/*
 * Exposes DefinitionSetVersion records from an IDefinitionSetVersionRepository for listing, lookup
 * by id or structure id, version-number updates and deletion. Both writes follow the same path:
 * fetch the stored entity by the caller's Id, change or remove it through the repository, then
 * commit the repository's StoreContext with CommitOption.EnsureAtomicRecord. Writes report their
 * outcome as a string instead of throwing: null means committed, and anything else is a message.
 * Dispose disposes the StoreContext, which is the same unit of work the writes commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class DefinitionSetVersionService : IDefinitionSetVersionService, IDisposable
    {
        private IDefinitionSetVersionRepository _DefinitionSetVersionRepository;

        public DefinitionSetVersionService(IDefinitionSetVersionRepository definitionSetVersionRepository)
        {
            if (definitionSetVersionRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._DefinitionSetVersionRepository = definitionSetVersionRepository;

        }

        public List<DefinitionSetVersion> FindDefintionSetVersions()
        {

            // ToList fills the returned list before the method returns, whatever kind of sequence
            // GetAll yields.
            var definitionSetVersions = _DefinitionSetVersionRepository.GetAll();
            return definitionSetVersions.ToList();
        }

        public DefinitionSetVersion FindDefinitionSetVersionById(int id)
        {            
            return _DefinitionSetVersionRepository.FindDefinitionSetVersionById(id);            
        }

        public List<DefinitionSetVersion> FindDefinitionSetVersionsByStructureId(int structureId)
        {
            // Unlike the other list reads, this returns the repository result as is, without a
            // ToList call.
            var definitionSetVersions = _DefinitionSetVersionRepository.FindDefinitionSetVersionByStructureId(structureId);
            return definitionSetVersions;
        } 

        /// <summary>
        /// Only LargerVersion, SmallVersion and FixVersion are copied onto the stored entity, and
        /// every other field keeps its stored value. For example, an argument with Id 7 and
        /// versions 2, 1, 0 overwrites just those three numbers on record 7.
        /// </summary>
        public String UpdateDefinitionSetVersion(DefinitionSetVersion definitionSetVersion)
        {
            try
            {
                IUnitOfWork context = _DefinitionSetVersionRepository.StoreContext;
                var definitionSetVersionEntity = _DefinitionSetVersionRepository.FindDefinitionSetVersionById(definitionSetVersion.Id);
                if (definitionSetVersionEntity != null)
                {
                    definitionSetVersionEntity.LargerVersion = definitionSetVersion.LargerVersion;
                    definitionSetVersionEntity.SmallVersion = definitionSetVersion.SmallVersion;
                    definitionSetVersionEntity.FixVersion = definitionSetVersion.FixVersion;
                   

                    // Modify registers the changed entity with the repository before Commit writes
                    // the unit of work.
                    _DefinitionSetVersionRepository.Modify(definitionSetVersionEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Returns null once the record is removed and committed, the not-found message when no
        /// record has the given Id, or the exception message when the lookup, removal or commit
        /// throws.
        /// </summary>
        public String DeleteDefinitionSetVersion(DefinitionSetVersion definitionSetVersion)
        {
            try
            {
                IUnitOfWork context = _DefinitionSetVersionRepository.StoreContext;
                var definitionSetVersionEntity = _DefinitionSetVersionRepository.FindDefinitionSetVersionById(definitionSetVersion.Id);
                if (definitionSetVersionEntity != null)
                {
                    _DefinitionSetVersionRepository.Remove(definitionSetVersionEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Tell the garbage collector not to call the finalizer 
                // when all resources have been freed.
                GC.SuppressFinalize(this);

            }
            catch (Exception)
            {

                throw;
            }
        }
        
        ~DefinitionSetVersionService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // Only the explicit Dispose call passes true. The finalizer path skips the context
                // entirely.
                if (disposing)
                    if (_DefinitionSetVersionRepository != null)
                        if (_DefinitionSetVersionRepository.StoreContext != null)
                            _DefinitionSetVersionRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }

        }
    }
}
