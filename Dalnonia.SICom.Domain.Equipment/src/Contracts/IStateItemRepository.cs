/*
 * Declares StateItem queries on the generic IRepository: by State id, through a specification or
 * as a plain int, and by id specification. All return sequences.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IStateItemRepository:IRepository<StateItem>
    {
        IEnumerable<StateItem> FindStateItemInState(StateItemByStateIdSpecification specification);
        IEnumerable<StateItem> FindStateItemById(StateItemByIdSpecification specification);
        IEnumerable<StateItem> FindStatesItemsByStateId(int stateId);
    }
}
