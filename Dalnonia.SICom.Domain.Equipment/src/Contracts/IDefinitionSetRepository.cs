/*
 * Declares the DefinitionSet repository contract, with a lookup that returns one DefinitionSet for
 * an int id.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IDefinitionSetRepository : IRepository<DefinitionSet>
    {
        DefinitionSet FindDefinitionSetById(int id);
    }
}
