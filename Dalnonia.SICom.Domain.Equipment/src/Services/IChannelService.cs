/*
 * Declares Channel operations: list lookups by definition set id under two names, one lookup by
 * id, and update and delete calls that each return a string.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IChannelService
    {
        List<Channel> FindChannelsByDefintionVersionSetId(int id);
        Channel FindChannelById(int id);
        List<Channel> FindChannelsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateChannel(Channel channel);
        string DeleteChannel(Channel channel);
    }    
}
