/*
 * Declares the FeatureSet repository contract, with a parameterless listing and a single-entity
 * lookup by id specification.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFeatureSetRepository : IRepository<Equipment.Entities.FeatureSet>
    {
        IEnumerable<FeatureSet> FindFeatureSets();
        FeatureSet FindFeatureSetById(FeatureSetByIdSpecification specification);
    }
}
