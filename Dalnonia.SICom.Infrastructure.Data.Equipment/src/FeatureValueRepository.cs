using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implementation of the <see cref="IFeatureValueRepository"/>.
    /// </summary>
    public class FeatureValueRepository : GenericRepository<FeatureValue>, IFeatureValueRepository
    {
        /// <summary>
        /// Creates an instance of <see cref="FeatureValueRepository"/> 
        /// with the given parameter context.
        /// </summary>
        /// <param name="context">The context from which create this instance.</param>
        public FeatureValueRepository(Context.IEquipmentContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Return a list of <see cref="FeatureValue"/> returns a list of feature
        /// values.
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <returns>The list of feature values found with the given specification.</returns>
        public IEnumerable<FeatureValue> FindFeatureValuesInFeature(FeatureValueByFeatureIdSpecification specification)
        {
            // The specification's expression is translated to SQL. The sequence stays deferred
            // until enumerated, so the context has to outlive the enumeration.
            return (from featureValueSelected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FeatureValues.Where(specification.SatisfiedBy())
                    select featureValueSelected).AsEnumerable();
        }

        /// <summary>
        /// Return a list of <see cref="FeatureValue"/> returns a list of feature
        /// values.
        /// </summary>
        /// <param name="featureId">Feature id to get the list of featurevalues.</param>
        /// <returns>The list of feature values found for the given feature.</returns>
        public List<FeatureValue> FindFeatureValuesByFeatureId(int featureId)
        {
            // Unlike the other finders, ToList runs the query here. The caller gets a materialised
            // list, empty for an unknown feature id, that can be used after the context is gone.
            return (from featureValueSelected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FeatureValues.Where(x => x.Feature.Id == featureId)
                    select featureValueSelected).ToList();
        }

        /// <summary>
        /// Return a list of <see cref="FeatureValue"/> returns a list of feature
        /// values.
        /// </summary>
        /// <returns>The list of feature values found.</returns>
        public IEnumerable<FeatureValue> FindFeatureValues()
        {
            // Unfiltered and deferred, so every enumeration runs a new query over all feature
            // values.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FeatureValues
                    select selected).AsEnumerable();
        }

        /// <summary>
        /// Returns a FeatureValue 
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <returns>Specificated FeatureValue</returns>
        public FeatureValue FindFeatureValueById(FeatureValueByIdSpecification specification)
        {
            // Runs immediately and returns null when nothing matches. With several matches, only
            // the first row returned is kept.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FeatureValues.Where(specification.SatisfiedBy())
                    select selected).FirstOrDefault();
        }

    }
}
