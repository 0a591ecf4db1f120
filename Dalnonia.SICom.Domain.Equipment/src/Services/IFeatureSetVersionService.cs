/*
 * Declares the operations on FeatureSetVersion entities: lookups by id or by version number, the
 * full list, a list per feature set id, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFeatureSetVersionService
    {
        FeatureSetVersion FindFeatureSetVersionById(int id);
        /// <summary>
        /// Finds one version from three int parts passed as larger, small and fix, rather than by
        /// its id.
        /// </summary>
        FeatureSetVersion FindFeatureSetVersionByVersion(int larger, int small, int fix);
        List<FeatureSetVersion> FindFeatureSetVersions();
        List<FeatureSetVersion> FindFeatureSetVersionsByFeatureSetId(int featureSetId);
        string UpdateFeatureSetVersion(FeatureSetVersion FeatureSetVersion);
        string DeleteFeatureSetVersion(FeatureSetVersion FeatureSetVersion);

    }
}
