/*
 * Reads measure configuration groups from the equipment context, which the base repository exposes
 * as StoreContext and which is cast to IEquipmentContext to reach MeasureConfigurationGroups. One
 * lookup filters by a specification and brings each group's Measures along; the other filters by
 * production equipment version without that include.
 */
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implements the methods specific for Measures.
    /// </summary>
    public class MeasureConfigurationGroupRepository : GenericRepository<MeasureConfigurationGroup>, IMeasureConfigurationGroupRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureConfigurationGroupRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MeasureConfigurationGroupRepository(IEquipmentContext context)
            : base(context)
        {
        }    

        public IEnumerable<MeasureConfigurationGroup> FindMeasureConfigurationGroupById(MeasureConfigurationGroupByIdSpecification spec)
        {
            
            // A null specification is rejected before any query is built.
            if (spec == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The filter comes from SatisfiedBy, so what matching by id means lives in the
            // specification class. AsEnumerable does not run the query; it runs when the caller
            // enumerates, so the context must still be usable then.
            return (from measureConfigurationGroup in (StoreContext as IEquipmentContext)
                    .MeasureConfigurationGroups.Where(spec.SatisfiedBy()).Include(x => x.Measures)//Include
                    select measureConfigurationGroup).AsEnumerable<MeasureConfigurationGroup>();
        }

        public IEnumerable<MeasureConfigurationGroup> FindMeasureConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // This matches groups whose related version has the given Id. Measures are not
            // included here.
            return (from measureConfigurationGroup in (StoreContext as IEquipmentContext)
                    .MeasureConfigurationGroups
                    .Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersionId)                    
                    select measureConfigurationGroup).AsEnumerable<MeasureConfigurationGroup>();
        }
    }
}
