namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    
    /// <summary>
    /// Implements the repository about channel
    /// </summary>
    public class ChannelRepository : GenericRepository<Channel>, IChannelRepository
    {
        #region constructors
        
        /// <summary>
        /// Standard constructor that inits the repository with a context
        /// </summary>
        /// <param name="context">Context to be used in the repository</param>
        public ChannelRepository(IEquipmentContext context) : base(context)
        {
        }
        #endregion

        #region IChannelRepository Members

        /// <summary>
        /// Implements the FindChannelById method to create linq expression for
        /// Channel
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>Channels</returns>
        public IEnumerable<Channel> FindChannelById(ChannelByIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not
            // during deferred enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Returns zero or more channels without eager loading their translations. Execution is
            // deferred until enumeration.
            return (from channelSelected in ((IEquipmentContext)this.StoreContext).Channels.Where(specification.SatisfiedBy())
                    select channelSelected).AsEnumerable();

        }

        /// <summary>
        /// Implements the FindChannelsInDefinitionSetVersion method to create linq expression for
        /// Channel
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>Channels to find</returns>    
        public IEnumerable<Channel> FindChannelsInDefinitionSetVersion(ChannelByDefinitionSetVersionIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not
            // during deferred enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Translations are eager loaded in the same query, so callers can read them without
            // extra round trips. The other channel lookups here do not include them.
            return (from channelSelected in ((IEquipmentContext)this.StoreContext).Channels.Include(x => x.Translations).Where(specification.SatisfiedBy())
                    select channelSelected).AsEnumerable();
        }

        /// <summary>
        /// Implements the FindChannelsByDefinitionSetVersionId method to create linq expression for
        /// Channel
        /// </summary>
        /// <param name="definitionSetVersionId">Definition set version identifier</param>
        /// <returns>Channels to find</returns>
        public IEnumerable<Channel> FindChannelsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Translations are not included here, unlike the specification-based lookup. Channels
            // without a definition set version never match.
            return (from channelSelected in ((IEquipmentContext)this.StoreContext).Channels.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select channelSelected).AsEnumerable();
        }

        /// <summary>
        /// Gets the definition set version from the repository to be used in the bound between the
        /// channel and the definition set version that is the parent
        /// </summary>
        /// <param name="definitionSetVersionId">definition set version identifier</param>
        /// <returns>The definition set version, or null if not found</returns>
        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // FirstOrDefault runs the query at once and returns null when no version has the
            // identifier. Callers must check for null before binding a channel to it.
            return (from definitionSetVersionSelected in ((IEquipmentContext)this.StoreContext).DefinitionSetVersions.Where(x => x.Id == definitionSetVersionId)
                    select definitionSetVersionSelected).FirstOrDefault();
        }
        #endregion
    }
}
