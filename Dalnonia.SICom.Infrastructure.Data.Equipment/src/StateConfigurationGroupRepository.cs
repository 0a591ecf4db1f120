/*
 * Reads state configuration groups through the equipment context that the base repository keeps as
 * StoreContext, cast to IEquipmentContext for the StateConfigurationGroups set. The specification
 * lookup also requests each group's States, while the version lookup returns the groups alone;
 * both return deferred sequences rather than loaded lists.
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
    /// Implements the methods specific for State configuration groups.
    /// </summary>
    public class StateConfigurationGroupRepository : GenericRepository<StateConfigurationGroup>, IStateConfigurationGroupRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateConfigurationGroupRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public StateConfigurationGroupRepository(IEquipmentContext context)
            : base(context)
        {
        }

        public IEnumerable<StateConfigurationGroup> FindStateConfigurationGroupById(StateConfigurationGroupByIdSpecification spec)
        {
            
            // The guard throws before the specification's SatisfiedBy is called.
            if (spec == null)
            {
                throw new ArgumentNullException("specification");
            }

            // SatisfiedBy supplies the Where predicate, and Include asks for the States navigation
            // in the same query. Nothing executes until the returned sequence is enumerated.
            return (from stateConfigurationGroupSelected in (StoreContext as IEquipmentContext)
                    .StateConfigurationGroups.Where(spec.SatisfiedBy()).Include(x => x.States)//Include
                    select stateConfigurationGroupSelected).AsEnumerable<StateConfigurationGroup>();
        }

        public IEnumerable<StateConfigurationGroup> FindStateConfigurationGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // This filters on the Id of the related ProductionEquipmentVersion. States is not
            // included, unlike the lookup above.
            return (from stateConfigurationGroupSelected in (StoreContext as IEquipmentContext)
                    .StateConfigurationGroups
                    .Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersionId)                    
                    select stateConfigurationGroupSelected).AsEnumerable<StateConfigurationGroup>();
        }
    }
}
