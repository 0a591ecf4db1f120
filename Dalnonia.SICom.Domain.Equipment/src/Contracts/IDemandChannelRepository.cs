/*
 * Declares the DemandChannel repository contract. Channels are queried by definition set version,
 * as a specification or an int, or by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IDemandChannelRepository : IRepository<Equipment.Entities.DemandChannel>
    {
        IEnumerable<DemandChannel> FindDemandChannelsInDefinitionSetVersion(DemandChannelByDefinitionSetVersionIdSpecification specification);
        IEnumerable<DemandChannel> FindDemandChannelById(DemandChannelByIdSpecification specification);
        IEnumerable<DemandChannel> FindDemandChannelsByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Takes a definition set version id and returns a DefinitionSetVersion entity instead of
        /// demand channels.
        /// </summary>
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
    }
}
