/*
 * Declares the operations on DefinitionSet entities: the full list, a lookup by id, and update and
 * delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IDefinitionSetService
    {
        List<DefinitionSet> FindDefinitionSet();
        DefinitionSet FindDefinitionSetById(int id);
        string UpdateDefinitionSet(DefinitionSet definitionSet);
        string DeleteDefinitionSet(DefinitionSet definitionSet);
    }
}
