namespace Dalnonia.SICom.Domain.Equipment.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Properties;

    /// <summary>
    /// Domain service for read/write data from store context
    /// </summary>
    public class ChannelService : IChannelService
    {
        #region Attributes

        /// <summary>
        /// Its StoreContext is the unit of work for commits and is disposed along with this
        /// service.
        /// </summary>
        private IChannelRepository _ChannelRepository;
        #endregion

        #region Default & Custom Constructors

        /// <summary>
        /// Domain service constructor
        /// </summary>
        /// <param name="channelRepository">Channel repository</param>
        public ChannelService(IChannelRepository channelRepository)
        {
            // Rejecting null here lets every other member use the repository without checking it.
            if (channelRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }

            _ChannelRepository = channelRepository;
        }

        #endregion

        #region Methods for to extend the Unit of Work behavior

        /// <summary>
        /// Port for access to FindChannelsByDefintionVersionSetId method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public List<Channel> FindChannelsByDefintionVersionSetId(Int32 id)
        {
            // This is the specification-based lookup. FindChannelsByDefinitionSetVersionId below
            // takes the raw id and calls another repository method. Returns an empty list when
            // none match.
            ChannelByDefinitionSetVersionIdSpecification spec = new ChannelByDefinitionSetVersionIdSpecification(id);
            return _ChannelRepository.FindChannelsInDefinitionSetVersion(spec).ToList<Channel>();
        }
        #endregion

        /// <summary>
        /// Port for access to FindChannelById method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public Channel FindChannelById(Int32 id)
        {
            // Returns null when no channel has this id.
            ChannelByIdSpecification spec = new ChannelByIdSpecification(id);
            return _ChannelRepository.FindChannelById(spec).FirstOrDefault<Channel>();
        }

        /// <summary>
        /// Port for access to FindChannelsByDefinitionSetVersionId method
        /// </summary>
        /// <param name="definitionSetVersionId">definition set version Id</param>
        /// <returns>Result Object from query</returns>
        public List<Channel> FindChannelsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _ChannelRepository.FindChannelsByDefinitionSetVersionId(definitionSetVersionId).ToList<Channel>();
        }

        /// <summary>
        /// Copies the channel's fields onto the stored channel with the same Id, then commits.
        /// Returns null on success, "No Encontrado." for an unknown Id, or the exception message on
        /// failure, including when the argument is null.
        /// </summary>
        public string UpdateChannel(Channel channel)
        {
            try
            {
                IUnitOfWork unitOfWork = _ChannelRepository.StoreContext;
                Channel entity = _ChannelRepository.FindChannelById(new ChannelByIdSpecification(channel.Id)).FirstOrDefault();
                // This runs before the found check, so it is called even for an unknown channel
                // Id. A null channel.DefinitionSetVersion ends up in the catch.
                DefinitionSetVersion definitionSetVersion = _ChannelRepository.AddDefinitionSetVersionToRepository(channel.DefinitionSetVersion.Id);

                // The argument object is never attached. Fields not assigned below keep their
                // stored values.
                if (entity != null)
                {
                    // Update Values
                    entity.Name = channel.Name;
                    entity.Position = channel.Position;
                    entity.ColorA = channel.ColorA;
                    entity.ColorR = channel.ColorR;
                    entity.ColorG = channel.ColorG;
                    entity.ColorB = channel.ColorB;
                    entity.Type = channel.Type;
                    entity.Lang_01_Es_es = channel.Lang_01_Es_es;
                    entity.Lang_02_EN_us = channel.Lang_02_EN_us;
                    entity.Lang_03_TR_tr = channel.Lang_03_TR_tr;
                    entity.Lang_04_FR_fr = channel.Lang_04_FR_fr;
                    entity.Lang_05_DE_de = channel.Lang_05_DE_de;
                    entity.Lang_06_PT_pt = channel.Lang_06_PT_pt;
                    entity.Lang_07_Reserved = channel.Lang_07_Reserved;
                    entity.Lang_08_Reserved = channel.Lang_08_Reserved;
                    entity.CommandIndexName = channel.CommandIndexName;
                    entity.CommandReadConfigName = channel.CommandReadConfigName;
                    entity.CommandWriteConfigName = channel.CommandWriteConfigName;
                    entity.CommandConfirmConfigName = channel.CommandConfirmConfigName;
                    entity.ModbusAddressConfig = channel.ModbusAddressConfig;
                    entity.DefaultState = channel.DefaultState;
                    entity.DefaultStateBit = channel.DefaultStateBit;
                    // Guid and Index are overwritten too, so the caller must send their current
                    // values to keep them unchanged.
                    entity.Guid=channel.Guid;
                    entity.Index=channel.Index;
                    // Uses the instance the repository resolved for the Id, not the
                    // DefinitionSetVersion object on the argument.
                    entity.DefinitionSetVersion = definitionSetVersion;
                    // Mark the entity object as modified object for UOW
                    _ChannelRepository.Modify(entity);

                    // Save changes from the current bussiness transaction
                    unitOfWork.Commit(CommitOption.SaveOnlyCurrentTransaction);

                    // return null
                    return null;
                }
                else
                {
                    // not found
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Only the top-level message is returned. Failures from Commit also end up here.
                return ex.Message;
            }
        }
        /// <summary>
        /// Deletes by channel.Id alone. Returns null, "No Encontrado." or the exception message,
        /// the same way UpdateChannel does.
        /// </summary>
        public string DeleteChannel(Channel channel)
        {
            try
            {
                IUnitOfWork unitOfWork = _ChannelRepository.StoreContext;
                Channel entity = _ChannelRepository.FindChannelById(new ChannelByIdSpecification(channel.Id)).FirstOrDefault();

                // Remove only marks the channel. The deletion takes effect at the Commit that
                // follows.
                if (entity != null)
                {
                    // Mark the entity object as removed object for UOW
                    _ChannelRepository.Remove(entity);

                    // Save changes from the current bussiness transaction
                    unitOfWork.Commit(CommitOption.SaveOnlyCurrentTransaction);

                    // return null
                    return null;
                }
                else
                {
                    // not found
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #region Cleanup Code

        /// <summary>
        /// Dispose unmanaged resources managed where not same this class
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Call the dispose method
                Dispose(true);
                // Stops the finalizer from running once Dispose(true) has completed.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Destructor dispose
        /// </summary>
        ~ChannelService()
        {
            // Passing false keeps the finalizer from touching the store context.
            Dispose(false);
        }

        /// <summary>
        /// Overient method of dispose
        /// </summary>
        /// <param name="disposing">not managed object</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing && _ChannelRepository != null && _ChannelRepository.StoreContext != null)
                {
                    // This context comes from the injected repository and is disposed for everyone
                    // else sharing it.
                    _ChannelRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
