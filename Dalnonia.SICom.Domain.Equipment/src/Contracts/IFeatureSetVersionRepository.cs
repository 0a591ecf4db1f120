/*
 * Declares the FeatureSetVersion repository contract. Versions are queried all at once, by id, by
 * owning feature set, or by version number.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;

using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface IFeatureSetVersionRepository : IRepository<Equipment.Entities.FeatureSetVersion>
    {
        IEnumerable<FeatureSetVersion> FindFeatureSetVersions();
        FeatureSetVersion FindFeatureSetVersionById(FeatureSetVersionByIdSpecification specification);
        List<FeatureSetVersion> FindFeatureSetVersionsByFeatureSetId(int featuresetId);
        /// <summary>
        /// Matches on three int version parts, passed in the order larger, small, fix.
        /// </summary>
        IEnumerable<FeatureSetVersion> FindFeatureSetVersionByVersion(int larger, int small, int fix);
    }
}
