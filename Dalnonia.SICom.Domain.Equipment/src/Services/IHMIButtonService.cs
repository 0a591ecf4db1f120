/*
 * Declares the operations on HMIButton entities: a lookup by id, lists keyed by a definition set
 * version id under two method names, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IHMIButtonService
    {
        List<HMIButton> FindHMIButtonsByDefinitionVersionSetId(int id);
        HMIButton FindHMIButtonById(int id);
        List<HMIButton> FindHMIButtonsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateHMIButton(HMIButton button);
        string DeleteHMIButton(HMIButton button);
    }
}
