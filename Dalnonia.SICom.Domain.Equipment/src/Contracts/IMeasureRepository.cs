/*
 * Declares the Measure repository contract. Measures are queried by definition set version, by id,
 * or by command name, and related group and definition set version entities are returned from
 * their ids.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IMeasureRepository : IRepository<Equipment.Entities.Measure>
    {
        IEnumerable<Measure> FindMeasureInDefinitionSetVersion(MeasureByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Measure> FindMeasureById(MeasureByIdSpecification specification);
        IEnumerable<Measure> FindMeasuresByDefinitionSetVersionId(int definitionSetVersionId);
        IEnumerable<Measure> FindMeasuresByCommandName(string commandName);
        /// <summary>
        /// This member and the next each take an id of a different group type and return that
        /// group's entity.
        /// </summary>
        MeasureGroup AddMeasureGroupToRepository(int measureGroupId);
        MeasureConfigurationGroup AddMeasureConfigurationGroupToRepository(int measureConfigurationGroupId);
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);

    }
}
