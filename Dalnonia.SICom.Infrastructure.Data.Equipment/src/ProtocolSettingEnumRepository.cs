/*
 * Reads protocol setting enums from the equipment context: one lookup through an Id specification
 * and two that return every enum, differing only in whether the ProtocolSettingEnumItems
 * collection is eager-loaded. All three hand back deferred queries over the same set.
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
    /// Defines the <see cref="ProtocolSettingEnumRepository" />
    /// </summary>
    public class ProtocolSettingEnumRepository : GenericRepository<ProtocolSettingEnum>, IProtocolSettingEnumRepository
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolSettingEnumRepository"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="IEquipmentContext"/>
        /// </param>
        public ProtocolSettingEnumRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// The FindProtocolSettingEnumById
        /// </summary>
        /// <param name="specification">The specification<see cref="ProtocolSettingEnumByIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingEnum}"/></returns>
        public IEnumerable<ProtocolSettingEnum> FindProtocolSettingEnumById(ProtocolSettingEnumByIdSpecification specification)
        {
            // Checked at call time so a null specification fails before any query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Filters with the specification's predicate; zero or more rows may match, so the
            // caller gets a sequence, empty when nothing matches.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingEnums.
                Where(specification.SatisfiedBy()).
                Select(protocolSettingEnumSelected => protocolSettingEnumSelected))).AsEnumerable<ProtocolSettingEnum>();
        }

        /// <summary>
        /// The FindProtocolSettingEnums
        /// </summary>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingEnum}"/></returns>
        public IEnumerable<ProtocolSettingEnum> FindProtocolSettingEnums()
        {
            // No filter, so every enum row is returned when enumerated. This query does not
            // request the items collection; FindProtocolSettingEnumsWithItems is the variant that
            // does.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingEnums.
                Select(protocolSettingEnumSelected => protocolSettingEnumSelected))).AsEnumerable<ProtocolSettingEnum>();
        }

        /// <summary>
        /// The FindProtocolSettingEnumsWithItems
        /// </summary>
        /// <returns>The <see cref="IEnumerable{ProtocolSettingEnum}"/></returns>
        public IEnumerable<ProtocolSettingEnum> FindProtocolSettingEnumsWithItems()
        {
            // Include asks Entity Framework to fetch each enum's ProtocolSettingEnumItems in the
            // same query, so the collection is filled when the enums are read.
            return ((((IEquipmentContext)StoreContext).
                ProtocolSettingEnums.
                Include<ProtocolSettingEnum>(x => x.ProtocolSettingEnumItems).
                Select(protocolSettingEnumSelected => protocolSettingEnumSelected))).AsEnumerable<ProtocolSettingEnum>();
        }
    }
}
