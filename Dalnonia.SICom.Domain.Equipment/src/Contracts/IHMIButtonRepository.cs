/*
 * Declares the HMIButton repository contract. Buttons are queried by definition set version or by
 * id, and related button group and definition set version entities are returned from their ids.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IHMIButtonRepository : IRepository<Equipment.Entities.HMIButton>
    {
        IEnumerable<HMIButton> FindHMIButtonsInDefinitionSetVersion(HMIButtonByDefinitionSetVersionIdSpecification specification);
        IEnumerable<HMIButton> FindHMIButtonById(HMIButtonByIdSpecification specification);
        IEnumerable<HMIButton> FindHMIButtonsByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Takes a button group id and returns an HMIButtonGroup.
        /// </summary>
        HMIButtonGroup AddButtonGroupToRepository(int buttonGroupId);
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);



    }
}
