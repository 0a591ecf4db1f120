/*
 * Looks up protocol setting enum items in the equipment context, either by their own Id or by the
 * enum they belong to, each through a specification whose SatisfiedBy() predicate is handed to
 * Where. Both methods reject a null specification up front and return a deferred query that runs
 * only when enumerated.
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
    /// Defines the <see cref="ProtocolSettingEnumItemRepository" />
    /// </summary>
    public class ProtocolSettingEnumItemRepository : GenericRepository<ProtocolSettingEnumItem>, IProtocolSettingEnumItemRepository
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolSettingEnumItemRepository"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="IEquipmentContext"/>
        /// </param>
        public ProtocolSettingEnumItemRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// The FindProtocolSettingEnumItemById
        /// </summary>
        /// <param name="specification">The specification<see cref="ProtocolSettingEnumItemByIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingEnumItem}"/></returns>
        public IEnumerable<ProtocolSettingEnumItem> FindProtocolSettingEnumItemById(ProtocolSettingEnumItemByIdSpecification specification)
        {
            // Thrown at call time, since the method returns a query instead of yielding, so a
            // missing specification surfaces before any database work.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // An Id lookup still yields a sequence; no match gives an empty sequence, not null.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingEnumItems.
                Where(specification.SatisfiedBy()).
                Select(protocolSettingEnumItemSelected => protocolSettingEnumItemSelected))).AsEnumerable<ProtocolSettingEnumItem>();
        }

        /// <summary>
        /// The FindProtocolSettingEnumItemsByProtocolSettingEnumId
        /// </summary>
        /// <param name="specification">The specification<see cref="ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingEnumItem}"/></returns>
        public IEnumerable<ProtocolSettingEnumItem> FindProtocolSettingEnumItemsByProtocolSettingEnumId(ProtocolSettingEnumItemByProtocolSettingEnumIdSpecification specification)
        {
            // Same call-time guard as the Id lookup.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // No ordering is applied, so the items of an enum come back in whatever order the
            // store returns them; the identity Select leaves each item unchanged.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingEnumItems.
                Where(specification.SatisfiedBy()).
                Select(protocolSettingEnumItemSelected => protocolSettingEnumItemSelected))).AsEnumerable<ProtocolSettingEnumItem>();
        }
    }
}
