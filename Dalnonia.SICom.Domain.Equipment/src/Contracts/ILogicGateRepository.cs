/*
 * Declares the LogicGate repository contract. Gates are scoped to a definition set version by
 * specification or int id, or found by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ILogicGateRepository : IRepository<Equipment.Entities.LogicGate>
    {
        IEnumerable<LogicGate> FindLogicGatesInDefinitionSetVersion(LogicGateByDefinitionSetVersionIdSpecification specification);
        IEnumerable<LogicGate> FindLogicGatesByDefinitionSetVersionId(int definitionSetVersionId);
        IEnumerable<LogicGate> FindLogicGateById(LogicGateByIdSpecification specification);
    }
}
