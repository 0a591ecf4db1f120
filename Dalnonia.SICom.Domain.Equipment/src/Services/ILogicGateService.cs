/*
 * Declares the operations on LogicGate entities: a lookup by id, lists keyed by a definition set
 * version id under two method names, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ILogicGateService
    {
        List<LogicGate> FindLogicGatesByDefintionVersionSetId(int id);
        LogicGate FindLogicGateById(int id);
        List<LogicGate> FindLogicGatesByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateLogicGate(LogicGate logicGate);
        string DeleteLogicGate(LogicGate logicGate);
    }
}
