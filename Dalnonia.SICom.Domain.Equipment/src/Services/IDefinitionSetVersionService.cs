/*
 * Declares the operations on DefinitionSetVersion entities: the full list, a lookup by id, a list
 * filtered by structure id, and update and delete methods that take the entity and return a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IDefinitionSetVersionService
    {
        List<DefinitionSetVersion> FindDefintionSetVersions();
        DefinitionSetVersion FindDefinitionSetVersionById(int id);
        List<DefinitionSetVersion> FindDefinitionSetVersionsByStructureId(int structureId);
        string UpdateDefinitionSetVersion(DefinitionSetVersion definitionSetVersion);
        string DeleteDefinitionSetVersion(DefinitionSetVersion definitionSetVersion);
        
    }
}
