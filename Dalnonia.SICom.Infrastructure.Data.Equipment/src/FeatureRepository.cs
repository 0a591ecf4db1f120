/*
 * Reads Feature entities from the Features set of the equipment context that the base repository
 * holds as StoreContext. Two lookups filter with a specification's predicate, one filters on a
 * feature set version id, and one returns every feature. The id lookup and the version-id list run
 * their query before returning, while the other two return deferred queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class FeatureRepository : GenericRepository<Feature>, IFeatureRepository
    {
        public FeatureRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region IFeatureRepository Members

        /// <summary>
        /// Eager-loads each feature's Translations and the Translations of its FeatureValues, so
        /// callers can read both paths from the results.
        /// </summary>
        public IEnumerable<Feature> FindFeaturesInFeatureSetVersion(FeatureByFeatureSetVersionIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");
            return (from featureSelected in (StoreContext as IEquipmentContext).Features
                    .Include("Translations")
                    .Include("FeatureValues.Translations")
                    .Where(specification.SatisfiedBy())
                    select featureSelected);
        }

        /// <summary>
        /// ToList runs the query at once, and an id with no features yields an empty list.
        /// </summary>
        public List<Domain.Equipment.Entities.Feature> FindFeaturesByFeatureVersionSetId(int featureSetVersionId)
        {
            return (from featureSelected in (StoreContext as IEquipmentContext).Features
                    .Where(x => x.FeatureSetVersion.Id == featureSetVersionId)
                    select featureSelected).ToList();
        }

        public IEnumerable<Feature> FindFeatures()
        {
            return (from selected in (StoreContext as IEquipmentContext).Features
                    select selected);
        }

        /// <summary>
        /// FirstOrDefault gives null when nothing satisfies the specification.
        /// </summary>
        public Feature FindFeatureById(FeatureByIdSpecification specification)
        {
            return (from selected in (StoreContext as IEquipmentContext).Features
                    .Where(specification.SatisfiedBy())
                    select selected).FirstOrDefault();
        }

        #endregion
    }
}
