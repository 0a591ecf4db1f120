/*
 * Declares the operations on Feature entities: the full list, a list by feature version set id, a
 * lookup by id, and update and delete returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFeatureService
    {
        List<Feature> FindFeaturesByFeatureVersionSetId(int id);
        Feature FindFeatureById(int id);
        List<Feature> FindFeatures();
        string UpdateFeature(Feature feature);
        string DeleteFeature(Feature feature);
        
    }
}
