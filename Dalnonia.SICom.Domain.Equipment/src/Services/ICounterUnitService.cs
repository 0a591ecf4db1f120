/*
 * Declares the operations on CounterUnit entities: lookup by id, lists by counter set id or
 * counter id, and update and delete methods that take the entity and return a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ICounterUnitService
    {
        List<CounterUnit> FindCountersUnitsByCounterSetId(int id);
        CounterUnit FindCounterUnitById(int id);
        List<CounterUnit> FindCounterUnitsByCounterId(int counterId);
        string UpdateCounterUnit(CounterUnit counterUnit);
        string DeleteCounterUnit(CounterUnit counterUnit);
        
    }
}
