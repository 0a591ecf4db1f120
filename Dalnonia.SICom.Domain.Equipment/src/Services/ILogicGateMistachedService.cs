using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Declares the operations on LogicGateMistached entities: a lookup by id, a list for one logic
    /// gate id, the full list, and update and delete methods returning a string.
    /// </summary>
    public interface ILogicGateMistachedService
    {
        LogicGateMistached FindLogicGateMistachedById(int id);
        List<LogicGateMistached> FindLogicGateMistachedsByLogicGateId(int logicGateId);
        List<LogicGateMistached> FindLogicGateMistacheds();
        string UpdateLogicGateMistached(LogicGateMistached logicGateMistached);
        string DeleteLogicGateMistached(LogicGateMistached logicGateMistached);
    }
}
