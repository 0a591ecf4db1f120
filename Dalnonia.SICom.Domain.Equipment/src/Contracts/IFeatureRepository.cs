/*
 * Declares the Feature repository contract, with queries by feature set version, for all features,
 * and by id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFeatureRepository : IRepository<Equipment.Entities.Feature>
    {
        IEnumerable<Feature> FindFeaturesInFeatureSetVersion(FeatureByFeatureSetVersionIdSpecification specification);
        IEnumerable<Feature> FindFeatures();
        /// <summary>
        /// Returns one Feature rather than a sequence.
        /// </summary>
        Feature FindFeatureById(FeatureByIdSpecification specification);
    }
}
