/*
 * Declares the Input repository contract. Inputs are queried by definition set version, as a
 * specification or an int, or by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IInputRepository : IRepository<Equipment.Entities.Input>
    {
        IEnumerable<Input> FindInputsInDefinitionSetVersion(InputByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Input> FindInputById(InputByIdSpecification specification);
        IEnumerable<Input> FindInputsByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Returns a DefinitionSetVersion for an id, not inputs.
        /// </summary>
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);


    }
}
