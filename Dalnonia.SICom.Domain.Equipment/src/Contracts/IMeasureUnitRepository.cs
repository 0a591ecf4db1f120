/*
 * Declares the MeasureUnit repository contract. Units are scoped to a measure, by specification or
 * int id, or found by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IMeasureUnitRepository : IRepository<Equipment.Entities.MeasureUnit>
    {
        IEnumerable<MeasureUnit> FindMeasureUnitInMeasure(MeasureUnitByMeasureIdSpecification specification);
        IEnumerable<MeasureUnit> FindMeasureUnitById(MeasureUnitByIdSpecification specification);
        IEnumerable<MeasureUnit> FindMeasuresUnitsByMeasureId(int measureId);
    }
}
