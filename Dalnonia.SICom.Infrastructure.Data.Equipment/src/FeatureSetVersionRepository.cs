/*
 * Reads FeatureSetVersion rows from the equipment context that the constructor passes to
 * GenericRepository, which exposes it as StoreContext. Each finder builds a query over the
 * FeatureSetVersions set. It then returns that query unrun through AsEnumerable, runs it into a
 * List, or takes its first match.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

    public class FeatureSetVersionRepository : GenericRepository<FeatureSetVersion>, IFeatureSetVersionRepository
    {
        #region Constructor

        /// <summary>
        /// Every finder below casts the context passed here back to IEquipmentContext to reach
        /// FeatureSetVersions.
        /// </summary>
        public FeatureSetVersionRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Methods

        public IEnumerable<FeatureSetVersion> FindFeatureSetVersions()
        {
            var FeatureSetVersionList = (from featuresetversion in (this.StoreContext as IEquipmentContext).FeatureSetVersions
                                         select featuresetversion);

            // AsEnumerable leaves the query unrun, so the store is read each time the caller
            // enumerates the result.
            return FeatureSetVersionList.AsEnumerable();
        }

        public FeatureSetVersion FindFeatureSetVersionById(FeatureSetVersionByIdSpecification specification)
        {
            var FeatureSetVersionList = from selected in (this.StoreContext as IEquipmentContext).FeatureSetVersions.Where(specification.SatisfiedBy())
                                        select selected;

            // Returns null when no row satisfies the specification; when several do, the first one
            // the store returns is used.
            return FeatureSetVersionList.FirstOrDefault();
        }

        public List<FeatureSetVersion> FindFeatureSetVersionsByFeatureSetId(int featureSetId)
        {
            var FeatureSetVersionList = from selected in (this.StoreContext as IEquipmentContext).FeatureSetVersions.Where(x => x.FeatureSet.Id == featureSetId) select selected;

            // ToList runs the query here rather than at enumeration; an unknown featureSetId gives
            // an empty list, not null.
            return FeatureSetVersionList.ToList();
        }

        public IEnumerable<FeatureSetVersion> FindFeatureSetVersionByVersion(int larger, int small, int fix)
        {
            // All three parts must be equal: asking for 2, 1, 0 returns version 2.1.0 but not
            // 2.1.3 or 2.0.0.
            var FeatureSetVersionList = from selected in (this.StoreContext as IEquipmentContext).FeatureSetVersions.Where(x => x.LargerVersion == larger && x.SmallVersion == small && x.FixVersion == fix) select selected;

            return FeatureSetVersionList.AsEnumerable();
        }

        #endregion
    }
}
