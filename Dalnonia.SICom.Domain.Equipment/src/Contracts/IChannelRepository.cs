/*
 * Declares the channel repository contract on top of the generic IRepository: channel lookups by a
 * specification object, by id specification or by a raw definition set version id, plus a method
 * returning a DefinitionSetVersion for an id.
 */
using System.Collections;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IChannelRepository : IRepository<Channel>
    {
        IEnumerable<Channel> FindChannelsInDefinitionSetVersion(
            ChannelByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Channel> FindChannelById(ChannelByIdSpecification specification);
        IEnumerable<Channel> FindChannelsByDefinitionSetVersionId(int definitionSetVersionId);
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
    }
}
