/*
 * Declares the operations on CounterGroup entities: the full list, a list filtered by production
 * equipment version id, lookups by id or command name, and update and delete methods returning a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ICounterGroupService
    {
        List<CounterGroup> FindCountersGroup();
        CounterGroup FindCounterGroupById(int id);
        List<CounterGroup> FindCountersGroupFilter(int productionEquipmentVersion_Id);
        List<CounterGroup> FindCounterGroupsByCommandName(string commandName);
        string UpdateCounterGroup(CounterGroup counterGroup);
        string DeleteCounterGroup(CounterGroup counterGroup);
        
    }
}
