/*
 * Declares the operations on DemandChannel entities: a lookup by id, lists keyed by a definition
 * set version id under two method names, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IDemandChannelService
    {
        List<DemandChannel> FindDemandChannelsByDefintionVersionSetId(int id);
        DemandChannel FindDemandChannelById(int id);
        List<DemandChannel> FindDemandChannelsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateDemandChannel(DemandChannel demandChannel);
        string DeleteDemandChannel(DemandChannel demandChannel);
    }
}
