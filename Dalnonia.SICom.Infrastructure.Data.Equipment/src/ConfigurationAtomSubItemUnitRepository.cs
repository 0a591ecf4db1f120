/*
 * Provides read-only queries over the ConfigurationAtomSubItemUnits set of the equipment context,
 * on top of the shared GenericRepository that receives the context in the constructor. Each method
 * casts StoreContext to IEquipmentContext and filters the units either by a specification's
 * SatisfiedBy expression or by comparing an integer id with the related ConfigurationAtomSubItems
 * entity. Each returns the filtered entities unchanged, because the Select is an identity
 * projection. Every result is a deferred query, so the underlying context must still be usable
 * when the caller enumerates it.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

    #endregion

    /// <summary>
    ///     Defines the <see cref="ConfigurationAtomSubItemUnitRepository" />
    /// </summary>
    public class ConfigurationAtomSubItemUnitRepository :
        GenericRepository<ConfigurationAtomSubItemUnit>,
        IConfigurationAtomSubItemUnitRepository
    {
        #region Public Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="ConfigurationAtomSubItemUnitRepository" /> class.
        /// </summary>
        /// <param name="context">
        ///     The <see cref="IEquipmentContext" />
        ///     <see langword="is missing" />
        /// </param>
        public ConfigurationAtomSubItemUnitRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The FindConfigurationAtomSubItemUnitById
        /// </summary>
        /// <param name="specification">
        ///     The <see cref="ConfigurationAtomSubItemUnitByIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationAtomSubItemUnit}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItemUnit>
            FindConfigurationAtomSubItemUnitById(
                ConfigurationAtomSubItemUnitByIdSpecification specification)
        {
            // The null check runs when the method is called, before any query is built, so a
            // missing specification fails here and not later during enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The specification's expression goes into Where, so the filter is sent to the store.
            // AsEnumerable does not run the query: rows are fetched only when the caller
            // enumerates, and each separate enumeration queries again.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItemUnits
                    .Where(specification.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemUnitSelected =>
                        configurationAtomSubItemUnitSelected)
                    .AsEnumerable();
        }

        /// <summary>
        /// This builds the same query as FindConfigurationAtomSubItemUnitById. In this class
        /// neither method adds Include paths, so both return the same rows.
        /// </summary>
        public IEnumerable<ConfigurationAtomSubItemUnit>
            FindConfigurationAtomSubItemUnitById_Only(
                ConfigurationAtomSubItemUnitByIdSpecification specification)
        {
            if (specification == null)
            {
                // The fully qualified exception type behaves the same as the ArgumentNullException
                // used in the other methods.
                throw new System.ArgumentNullException("specification");
            }

            // If StoreContext is not an IEquipmentContext, the as cast yields null and reading
            // ConfigurationAtomSubItemUnits throws a NullReferenceException instead of an
            // ArgumentException.
            return (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItemUnits
                .Where(specification.SatisfiedBy())
                .Select(
                    configurationAtomSubItemUnitSelected => configurationAtomSubItemUnitSelected)
                .AsEnumerable();
        }

        /// <summary>
        ///     The FindConfigurationAtomSubItemUnitsInConfigurationAtomSubItem
        /// </summary>
        /// <param name="specification">
        ///     The
        ///     <see cref="ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The
        ///     <see cref="IEnumerable{ConfigurationAtomSubItemUnit}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItemUnit>
            FindConfigurationAtomSubItemUnitsInConfigurationAtomSubItem(
                ConfigurationAtomSubItemUnitByConfigurationAtomSubItemIdSpecification
                    specification)
        {
            // A null specification is rejected up front, because calling SatisfiedBy on it would
            // otherwise throw when the query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Which sub item the units must belong to depends entirely on the expression the
            // specification returns. This method adds no condition of its own.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItemUnits
                    .Where(specification.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemUnitSelected =>
                        configurationAtomSubItemUnitSelected)
                    .AsEnumerable();
        }


        /// <summary>
        ///     The FindConfigurationAtomSubItemUnitsByConfigurationAtomSubItem
        /// </summary>
        /// <param name="configurationAtomSubItemId">
        ///     The
        ///     <see cref="int" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The
        ///     <see cref="IEnumerable{ConfigurationAtomSubItemUnit}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItemUnit>
            FindConfigurationAtomSubItemUnitsByConfigurationAtomSubItem(
                int configurationAtomSubItemId)
        {
            // The parameter is an int, so no null check is needed. ConfigurationAtomSubItems is
            // compared through .Id as a single related entity. For example, an id of 5 keeps only
            // the units whose sub item has Id 5, and an id that matches nothing gives an empty
            // sequence rather than an error.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItemUnits
                    .Where(
                        x => x.ConfigurationAtomSubItems.Id == configurationAtomSubItemId
                    )
                    .Select(
                        configurationAtomSubItemUnitSelected =>
                        configurationAtomSubItemUnitSelected)
                    .AsEnumerable();
        }

        #endregion
    }
}
