/*
 * Reads feature sets through the equipment context that the base repository holds as StoreContext,
 * returning either all of them or the first one matching a specification's expression.
 */
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Repository for feature sets.
    /// </summary>
    public class FeatureSetRepository : GenericRepository<FeatureSet>, IFeatureSetRepository
    {
        /// <summary>
        /// The context goes to the base repository, which exposes it as StoreContext; both lookups
        /// below cast it back to IEquipmentContext.
        /// </summary>
        public FeatureSetRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region Declaracion de metodos de busqueda
        public IEnumerable<FeatureSet> FindFeatureSets()
        {
            var featureSets = (StoreContext as IEquipmentContext).FeatureSets.Select(selected => selected);
            // AsEnumerable keeps the query deferred, so it runs only when the caller enumerates,
            // and the context must still be alive then.
            return featureSets.AsEnumerable();
        }
        /// <summary>
        /// Returns only the first match, or null when none matches; no error is raised if several
        /// match.
        /// </summary>
        public FeatureSet FindFeatureSetById(FeatureSetByIdSpecification specification)
        {
            // Entity Framework translates the specification's expression into SQL, so the filter
            // runs in the database.
            var featureSets = (StoreContext as IEquipmentContext).FeatureSets.Where(specification.SatisfiedBy()).Select(selected => selected);
            return featureSets.FirstOrDefault();

        }

        #endregion
    }
}
