/*
 * Serves DemandChannel records through an IDemandChannelRepository: listing by definition set
 * version, lookup by id, updating and deleting. Lookups by id go through a
 * DemandChannelByIdSpecification and take the first match. Writes reuse that lookup, modify or
 * remove the stored entity, and then commit the repository's StoreContext with EnsureAtomicRecord.
 * Update and delete return null on success, a not-found message, or the text of any caught
 * exception. The repository's StoreContext is both committed by the writes and disposed by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class DemandChannelService:IDemandChannelService,IDisposable
    {
        private IDemandChannelRepository _DemandChannelRepository;

        public  DemandChannelService(IDemandChannelRepository demandChannelRepository)
    	{
            if (demandChannelRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._DemandChannelRepository = demandChannelRepository;


        }

        /// <summary>
        /// Filters through a DemandChannelByDefinitionSetVersionIdSpecification.
        /// FindDemandChannelsByDefinitionSetVersionId below reaches the same kind of list through a
        /// repository method that takes the raw id.
        /// </summary>
        public List<DemandChannel> FindDemandChannelsByDefintionVersionSetId(int id)
        {
            var specification = new DemandChannelByDefinitionSetVersionIdSpecification(id);
            var demandChannels = _DemandChannelRepository.FindDemandChannelsInDefinitionSetVersion(specification);
            return demandChannels.ToList();

        }

        public DemandChannel FindDemandChannelById(int id)
        {
            var specification = new DemandChannelByIdSpecification(id);
            var demandChannels = _DemandChannelRepository.FindDemandChannelById(specification);
            // Null when no channel has the id.
            return demandChannels.FirstOrDefault();
        }

        public List<DemandChannel> FindDemandChannelsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            var demandChannels = _DemandChannelRepository.FindDemandChannelsByDefinitionSetVersionId(definitionSetVersionId);

            return demandChannels.ToList();


        }

        /// <summary>
        /// Copies name, position, the four ARGB colour components, Unity and all eight Lang_ text
        /// fields onto the stored channel, then replaces its DefinitionSetVersion link.
        /// </summary>
        public String UpdateDemandChannel(DemandChannel demandChannel)
        {
            try
            {
                IUnitOfWork context = _DemandChannelRepository.StoreContext;

                var demandChannelEntity = _DemandChannelRepository.FindDemandChannelById(new DemandChannelByIdSpecification(demandChannel.Id)).FirstOrDefault();
                // The DefinitionSetVersion assigned below comes from the repository, looked up by
                // the caller's DefinitionSetVersion.Id, rather than being the object the caller
                // passed. This call runs before the existence check. So if
                // demandChannel.DefinitionSetVersion is null, it throws here, and the caller gets
                // the exception message even when the channel itself does not exist.
                DefinitionSetVersion definitionSetVersionEntity = _DemandChannelRepository.AddDefinitionSetVersionToRepository(demandChannel.DefinitionSetVersion.Id);

                if (demandChannelEntity != null)
                {
                    demandChannelEntity.Name = demandChannel.Name;
                    demandChannelEntity.Position = demandChannel.Position;

                    demandChannelEntity.ColorA = demandChannel.ColorA;
                    demandChannelEntity.ColorR = demandChannel.ColorR;
                    demandChannelEntity.ColorG = demandChannel.ColorG;
                    demandChannelEntity.ColorB = demandChannel.ColorB;
                    demandChannelEntity.Unity = demandChannel.Unity;

                    demandChannelEntity.Lang_01_Es_es = demandChannel.Lang_01_Es_es;
                    demandChannelEntity.Lang_02_EN_us = demandChannel.Lang_02_EN_us;
                    demandChannelEntity.Lang_03_TR_tr = demandChannel.Lang_03_TR_tr;
                    demandChannelEntity.Lang_04_FR_fr = demandChannel.Lang_04_FR_fr;
                    demandChannelEntity.Lang_05_DE_de = demandChannel.Lang_05_DE_de;
                    demandChannelEntity.Lang_06_PT_pt = demandChannel.Lang_06_PT_pt;
                    demandChannelEntity.Lang_07_Reserved = demandChannel.Lang_07_Reserved;
                    demandChannelEntity.Lang_08_Reserved = demandChannel.Lang_08_Reserved;

                    // The link is reassigned on every update, so sending a different
                    // DefinitionSetVersion.Id moves the channel to that set version.
                    demandChannelEntity.DefinitionSetVersion = definitionSetVersionEntity;

                    _DemandChannelRepository.Modify(demandChannelEntity);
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
        /// Removes the stored entity found by Id rather than the object passed in, and reads only
        /// Id from the argument.
        /// </summary>
        public String DeleteDemandChannel(DemandChannel demandChannel)
        {
            try
            {
                IUnitOfWork context = _DemandChannelRepository.StoreContext;
                var demandChannelEntity = _DemandChannelRepository.FindDemandChannelById(new DemandChannelByIdSpecification(demandChannel.Id)).FirstOrDefault();
                if (demandChannelEntity != null)
                {
                    _DemandChannelRepository.Remove(demandChannelEntity);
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
        
        ~DemandChannelService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // Disposes the shared StoreContext only on the explicit Dispose path. The null
                // checks let Dispose run on a repository that has no context.
                if (disposing)
                    if (_DemandChannelRepository != null)
                        if (_DemandChannelRepository.StoreContext != null)
                            _DemandChannelRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }

        }
    }
}
