/*
 * Declares the operations on FeatureSet entities: the full list, a lookup by id, and update and
 * delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFeatureSetService
    {
        FeatureSet FindFeatureSetById(int id);
        List<FeatureSet> FindFeatureSets();
        string UpdateFeatureSet(FeatureSet featureSet);
        string DeleteFeatureSet(FeatureSet featureSet);
        
    }
}
