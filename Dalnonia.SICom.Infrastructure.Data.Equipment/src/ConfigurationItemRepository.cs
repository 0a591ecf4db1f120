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
    ///     Defines the <see cref="ConfigurationItemRepository" />
    /// </summary>
    public class ConfigurationItemRepository : GenericRepository<ConfigurationItem>,
        IConfigurationItemRepository
    {
        #region Public Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="ConfigurationItemRepository" /> class.
        /// </summary>
        /// <param name="context">
        ///     The <see cref="IEquipmentContext" />
        ///     <see langword="is missing" />
        /// </param>
        public ConfigurationItemRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The FindConfigurationItemsInConfiguration
        /// </summary>
        /// <param name="specification">
        ///     The
        ///     <see cref="ConfigurationItemByConfigurationIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationItem> FindConfigurationItemsInConfiguration(
            ConfigurationItemByConfigurationIdSpecification specification)
        {
            // Fails at the call for null, before the query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Include comes before Where here, so Translations are loaded for every item that
            // matches the specification.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationItems
                    .Include(x => x.Translations)
                    .Where(specification.SatisfiedBy())
                    .Select(configurationItemSelected => configurationItemSelected)
                    .AsEnumerable();
        }       
        
        /// <summary>
        ///     The FindConfigurationItemById
        /// </summary>
        /// <param name="specification">
        ///     The
        ///     <see cref="ConfigurationItemByIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationItem> FindConfigurationItemById(
            ConfigurationItemByIdSpecification specification)
        {
            // A null specification is rejected before it is used in Where.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Include follows Where, which still yields an IQueryable of ConfigurationItem, so
            // ConfigurationItemOutput is loaded with the results.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationItems
                    .Where(specification.SatisfiedBy())
                    .Include(x => x.ConfigurationItemOutput)
                    .Select(configurationItemSelected => configurationItemSelected)
                    .AsEnumerable();
        }

        /// <summary>
        /// The FindConfigurationItemsByConfigurationId
        /// </summary>
        /// <param name="configurationId">
        /// The <see cref="int"/>
        /// <see langword="is missing"/></param>
        /// <returns>
        /// The <see cref="IEnumerable{ConfigurationItem}"/>
        /// <see langword="is missing"/>
        /// </returns>
        public IEnumerable<ConfigurationItem> FindConfigurationItemsByConfigurationId(
            int configurationId)
        {
            // Filters by the Configuration navigation id and includes ConfigurationItemOutput, but
            // not Translations, unlike FindConfigurationItemsInConfiguration. No match gives an
            // empty sequence.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationItems.Include(
                        x => x.ConfigurationItemOutput).Where(x => x.Configuration.Id == configurationId)
                    .Select(
                        configurationItemSelected =>
                        configurationItemSelected)
                    .AsEnumerable();
        }

        #endregion
    }
}
