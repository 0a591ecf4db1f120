/*
 * Reads protocol setting items from the equipment context and also fetches single protocol setting
 * enums. The two specification lookups eager-load each item's ProtocolSettingEnum and return
 * deferred queries, while AddProtocolSettingEnumToRepository runs its query at once and returns
 * one enum or null.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Domain.Equipment.Contracts;
    using Domain.Equipment.Entities;
    using Context;
    using Core;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Linq;

    /// <summary>
    /// Defines the <see cref="ProtocolSettingItemRepository" />
    /// </summary>
    public class ProtocolSettingItemRepository : GenericRepository<ProtocolSettingItem>, IProtocolSettingItemRepository
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolSettingItemRepository"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="IEquipmentContext"/>
        /// </param>
        public ProtocolSettingItemRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// The FindProtocolSettingItemById
        /// </summary>
        /// <param name="specification">The specification<see cref="ProtocolSettingItemByIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingItem}"/></returns>
        public IEnumerable<ProtocolSettingItem> FindProtocolSettingItemById(ProtocolSettingItemByIdSpecification specification)
        {
            // The guard runs at call time, before the query is composed.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Include brings each item's ProtocolSettingEnum into the same query, so callers can
            // read it without a separate lookup; the Include and the specification's filter are
            // translated together into one query when the result is enumerated.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingItems.
                Include<ProtocolSettingItem>(x => x.ProtocolSettingEnum).
                Where(specification.SatisfiedBy()).
                Select(protocolSettingItemSelected => protocolSettingItemSelected))).AsEnumerable<ProtocolSettingItem>();
        }

        /// <summary>
        /// The FindProtocolSettingItemsByProtocolSettingId
        /// </summary>
        /// <param name="specification">The specification<see cref="ProtocolSettingItemByProtocolSettingIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingItem}"/></returns>
        public IEnumerable<ProtocolSettingItem> FindProtocolSettingItemsByProtocolSettingId(ProtocolSettingItemByProtocolSettingIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Same shape as the Id lookup, with the protocol setting specification as the filter;
            // a setting with no items yields an empty sequence.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingItems.
                Include<ProtocolSettingItem>(x => x.ProtocolSettingEnum).
                Where(specification.SatisfiedBy()).
                Select(protocolSettingItemSelected => protocolSettingItemSelected))).AsEnumerable<ProtocolSettingItem>();
        }

        /// <summary>
        /// The AddProtocolSettingEnumToRepository
        /// </summary>
        /// <param name="protocolSettingEnumId">The protocolSettingEnumId<see cref="int"/>
        /// </param>
        /// <returns>The <see cref="ProtocolSettingEnum"/></returns>
        public ProtocolSettingEnum AddProtocolSettingEnumToRepository(int protocolSettingEnumId)
        {
            // FirstOrDefault executes the query immediately and returns the enum whose Id equals
            // protocolSettingEnumId, or null when none exists; nothing is added or saved here, so
            // callers must handle the null result.
            return (((((IEquipmentContext)StoreContext).
            ProtocolSettingEnums.
            Where(x => x.Id == protocolSettingEnumId).
            Select(protocolSettingEnumSelected => protocolSettingEnumSelected)))).FirstOrDefault<ProtocolSettingEnum>();
        }
    }
}
