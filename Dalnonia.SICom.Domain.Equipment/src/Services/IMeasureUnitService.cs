/*
 * Declares the operations on MeasureUnit entities: a lookup by id, lists by measure set id or
 * measure id, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IMeasureUnitService
    {
        List<MeasureUnit> FindMeasuresUnitsByMeasureSetId(int id);
        MeasureUnit FindMeasureUnitById(int id);
        List<MeasureUnit> FindMeasuresUnitsByMeasureId(int measureId);
        string UpdateMeasureUnit(MeasureUnit measureUnit);
        string DeleteMeasureUnit(MeasureUnit measureUnit);
    }
}
