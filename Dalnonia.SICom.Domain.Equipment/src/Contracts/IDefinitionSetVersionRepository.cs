/*
 * Declares the DefinitionSetVersion repository contract: one lookup returns a single entity by id,
 * and the structure-id lookup returns a concrete List.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IDefinitionSetVersionRepository : IRepository<DefinitionSetVersion>
    {
        DefinitionSetVersion FindDefinitionSetVersionById(int id);
        List<DefinitionSetVersion> FindDefinitionSetVersionByStructureId(int structureId);
    }
}
