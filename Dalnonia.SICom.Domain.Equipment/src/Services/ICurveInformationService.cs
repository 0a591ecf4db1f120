/*
 * Declares the operations on CurveInformation entities: a single lookup by id, lists keyed by a
 * definition set version id under two method names, and update and delete methods returning a
 * string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ICurveInformationService
    {
        CurveInformation FindCurveInformationById(int id);
        List<CurveInformation> FindCurveInformationsByDefintionVersionSetId(int id);
        List<CurveInformation> FindCurveInformationsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateCurveInformation(CurveInformation curveInformation);
        string DeleteCurveInformation(CurveInformation curveInformation);
    }
}
