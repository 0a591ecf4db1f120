/*
 * Declares StateGroup queries on the generic IRepository: all groups, by id specification, by a
 * ProductionEquipmentVersion int, or by a command name string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IStateGroupRepository:IRepository<StateGroup>
    {
        IEnumerable<StateGroup> FindStateGroup();
        IEnumerable<StateGroup> FindStateGroupById(StateGroupByIdSpecification spec);
        IEnumerable<StateGroup> FindStateGroupFilter(int productionEquipmentVersion);
        IEnumerable<StateGroup> FindStateGroupsByCommandName(string commandName);
    }
}
