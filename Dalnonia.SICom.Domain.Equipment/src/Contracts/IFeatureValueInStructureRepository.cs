/*
 * Declares the FeatureValueInStructure repository contract, with one entity returned by id
 * specification and a sequence returned for a structure id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFeatureValueInStructureRepository : IRepository<Equipment.Entities.FeatureValueInStructure>
    {
        FeatureValueInStructure FindFeatureValueInStructureById(FeatureValueInStructureByIdSpecification specification);
        IEnumerable<FeatureValueInStructure> FindFeatureValueInStruturesByStuctureId(int structureId);        
    }
}
