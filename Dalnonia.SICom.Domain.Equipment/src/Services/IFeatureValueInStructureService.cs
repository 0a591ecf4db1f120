/*
 * Declares the operations on FeatureValueInStructure entities: lookup by id and a list for one
 * structure id; no update is declared.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFeatureValueInStructureService
    {
        FeatureValueInStructure FindFeatureValueInStructureById(int id);
        List<FeatureValueInStructure> FindFeatureValueInStruturesByStuctureId(int structureId);
        /// <summary>
        /// Unlike the other delete methods in these services, this one takes only the int id, not
        /// the entity.
        /// </summary>
        string DeleteFeatureValueInStructure(int id);
       
    }
}
