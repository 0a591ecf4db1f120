/*
 * Declares the LogicGateMistached repository contract, with listings filtered by logic gate id or
 * unfiltered, and a lookup by id specification.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ILogicGateMistachedRepository : IRepository<Equipment.Entities.LogicGateMistached>
    {
        IEnumerable<LogicGateMistached> FindLogicGateMistachedsByLogicGateId(int logicGateId);
        IEnumerable<LogicGateMistached> FindLogicGateMistacheds();
        IEnumerable<LogicGateMistached> FindLogicGateMistachedById(LogicGateMistachedByIdSpecification specification);
    }
}
