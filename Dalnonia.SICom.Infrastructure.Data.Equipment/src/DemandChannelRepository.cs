namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using System.Collections.Generic;
    using System.Linq;
    using System;

    /// <summary>
    /// Entity framework based demandChannel repository.
    /// </summary>
    public class DemandChannelRepository : GenericRepository<DemandChannel>, IDemandChannelRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DemandChannelRepository"/> class.
        /// </summary>
        /// <param name="context">Queryable context based on entity framework.</param>
        public DemandChannelRepository(IEquipmentContext context)
            : base(context)
        {
        }
    
        /// <summary>
        /// Finds a set of demandChannels by filter parameter
        /// </summary>
        /// <param name="specification">DemandChannels's Id to search.</param>
        /// <returns>DemandChannels found for this specification.</returns>
        public IEnumerable<DemandChannel> FindDemandChannelById(DemandChannelByIdSpecification specification)
        {
            // Rejected early so the null is reported as the argument rather than failing inside
            // the query.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }
    
            // Deferred query: it runs on enumeration, which needs the context still open.
            return (from demandChannelSelected in (this.StoreContext as IEquipmentContext).DemandChannels
                    .Where(specification.SatisfiedBy())
                    select demandChannelSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of demandChannels by filter parameter
        /// </summary>
        /// <param name="specification">definitionSetVersion's Id to search.</param>
        /// <returns>DemandChannels found for this specification.</returns>
        public IEnumerable<DemandChannel> FindDemandChannelsInDefinitionSetVersion(DemandChannelByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Translations are loaded in the same query so callers can read them without another
            // round trip.
            return (from demandChannelSelected in (this.StoreContext as IEquipmentContext).DemandChannels.Include(x => x.Translations)
                    .Where(specification.SatisfiedBy())
                    select demandChannelSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of demandChannels by filter parameter
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersion's Id to search.</param>
        /// <returns>demandChannels found for this specification.</returns>
        public IEnumerable<DemandChannel> FindDemandChannelsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // No translations are included here, unlike the specification-based lookup; an unknown
            // id gives an empty sequence.
            return (from demandChannelSelected in (this.StoreContext as IEquipmentContext).DemandChannels
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select demandChannelSelected).AsEnumerable();
        }

        /// <summary>        
        /// Find DefinitionSetVersion limited
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersionId</param>
        /// <returns>definitionSetVersion</returns>
        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // Same lookup as in the counter repository: the first version with this id, or null
            // when none exists.
            return (from definitionSetVersionSelected in (this.StoreContext as IEquipmentContext).DefinitionSetVersions
                 .Where(x => x.Id == definitionSetVersionId)
                 select definitionSetVersionSelected).FirstOrDefault();
        }
    }
}
