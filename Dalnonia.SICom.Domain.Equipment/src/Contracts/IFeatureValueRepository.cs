/*
 * Declares the FeatureValue repository contract. Values are listed all at once, scoped to a
 * feature by specification, or returned singly by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFeatureValueRepository : IRepository<Equipment.Entities.FeatureValue>
    {
        IEnumerable<FeatureValue> FindFeatureValuesInFeature(FeatureValueByFeatureIdSpecification specification);
        IEnumerable<FeatureValue> FindFeatureValues();
        FeatureValue FindFeatureValueById(FeatureValueByIdSpecification specification);
    }
}
