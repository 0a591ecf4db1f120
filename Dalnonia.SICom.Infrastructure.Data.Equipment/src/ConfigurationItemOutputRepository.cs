/*
 * Reads configuration item outputs from the equipment context, adding lookups on top of the
 * inherited GenericRepository members. Two methods filter with a specification's SatisfiedBy()
 * predicate and one filters by a plain configuration item Id. All three cast the inherited
 * StoreContext to IEquipmentContext and return a deferred query, so the database is read only when
 * the caller enumerates the result, and again on each enumeration.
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
    /// Defines the <see cref="ConfigurationItemOutputRepository" />
    /// </summary>
    public class ConfigurationItemOutputRepository : GenericRepository<ConfigurationItemOutput>, IConfigurationItemOutputRepository
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationItemOutputRepository"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="IEquipmentContext"/>
        /// </param>
        public ConfigurationItemOutputRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// The FindConfigurationItemOutputsInConfigurationItemId
        /// </summary>
        /// <param name="specification">The specification<see cref="ConfigurationItemOutputByConfigurationItemIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ConfigurationItemOutput}"/></returns>
        public IEnumerable<ConfigurationItemOutput> FindConfigurationItemOutputsInConfigurationItemId(ConfigurationItemOutputByConfigurationItemIdSpecification specification)
        {
            // The check runs when the method is called, not when the result is enumerated, because
            // the method returns a query instead of yielding.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The cast expects StoreContext to be the IEquipmentContext given to the constructor.
            // Where receives the specification's predicate, Select is an identity projection, and
            // AsEnumerable keeps execution deferred, so the context must still be usable when the
            // caller enumerates.
            return ((((IEquipmentContext)StoreContext).
                ConfigurationItemOutputs.
                Where(specification.SatisfiedBy()).
                Select(configurationItemOutputSelected => configurationItemOutputSelected))).AsEnumerable<ConfigurationItemOutput>();
        }

        /// <summary>
        /// The FindConfigurationItemOutputsById
        /// </summary>
        /// <param name="specification">The specification<see cref="ConfigurationItemOutputByIdSpecification"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ConfigurationItemOutput}"/></returns>
        public IEnumerable<ConfigurationItemOutput> FindConfigurationItemOutputsById(ConfigurationItemOutputByIdSpecification specification)
        {
            // Same guard as the other specification lookup: a null specification fails at once
            // with ArgumentNullException.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Despite the Id filter this returns a sequence, so no match gives an empty sequence
            // rather than null, and the caller picks the element.
            return ((((IEquipmentContext)StoreContext).
                ConfigurationItemOutputs.
                Where(specification.SatisfiedBy()).
                Select(configurationItemOutputSelected => configurationItemOutputSelected))).AsEnumerable<ConfigurationItemOutput>();
        }

        /// <summary>
        /// The FindConfigurationItemOutputsByConfigurationItemId
        /// </summary>
        /// <param name="configurationItemId">The configurationItemId<see cref="int"/>
        /// </param>
        /// <returns>The <see cref="IEnumerable{ConfigurationItemOutput}"/></returns>
        public IEnumerable<ConfigurationItemOutput> FindConfigurationItemOutputsByConfigurationItemId(int configurationItemId)
        {
            // An int needs no null check. The filter goes through the ConfigurationItem
            // navigation, so for configurationItemId 5 only outputs linked to the item with Id 5
            // come back.
            return ((((IEquipmentContext)StoreContext).
                ConfigurationItemOutputs.
                Where(x => x.ConfigurationItem.Id == configurationItemId).
                Select(configurationItemOutputSelected => configurationItemOutputSelected))).AsEnumerable<ConfigurationItemOutput>();
        }
    }
}
