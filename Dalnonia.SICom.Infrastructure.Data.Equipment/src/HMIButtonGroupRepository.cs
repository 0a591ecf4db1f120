/*
 * Reads HMI button groups from the equipment context, either through a caller-supplied
 * specification or by the id of their production equipment version. Both queries are deferred:
 * AsEnumerable only changes the static type, so the store is queried when the caller enumerates
 * the result. When nothing matches, the result is an empty sequence rather than null.
 */
using Dalnonia.SICom.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;


namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class HMIButtonGroupRepository : GenericRepository<HMIButtonGroup>, IHMIButtonGroupRepository
    {
        public HMIButtonGroupRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region IHMIButtonGroupRepository Members

        public IEnumerable<HMIButtonGroup> FindHMIButtonGroupById(HMIButtonGroupByIdSpecification spec)
        {
            if (spec == null)
                throw new ArgumentNullException("specification");

            // The specification's predicate filters the groups, and Include loads each group's
            // HMIButtons in the same query, which the version lookup below does not do.
            return (from hMIButtonGroupSelected in (StoreContext as IEquipmentContext).HMIButtonGroups.Where(spec.SatisfiedBy()).Include(x=>x.HMIButtons)
                    select hMIButtonGroupSelected).AsEnumerable();
        }

        public IEnumerable<HMIButtonGroup> FindHMIButtonGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // Matches through the related version's Id, so an id of 5 returns every group linked
            // to version 5.
            return (from hMIButtonGroupSelected in (StoreContext as IEquipmentContext).HMIButtonGroups.Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersionId)
                    select hMIButtonGroupSelected).AsEnumerable();
        }        
        #endregion
    }
}
