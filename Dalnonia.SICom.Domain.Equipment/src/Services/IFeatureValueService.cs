/*
 * Declares the operations on FeatureValue entities: the full list, a list for one feature id, a
 * lookup by id, and update and delete methods returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IFeatureValueService
    {
        List<FeatureValue> FindFeatureValuesByFeatureId(int id);
        FeatureValue FindFeatureValueById(int id);
        List<FeatureValue> FindFeatureValues();
        string UpdateFeatureValue(FeatureValue featureValue);
        string DeleteFeatureValue(FeatureValue featureValue);
       
    }
}
