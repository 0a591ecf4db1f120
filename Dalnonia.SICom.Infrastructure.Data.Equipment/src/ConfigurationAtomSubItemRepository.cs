namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    #endregion

    /// <summary>
    ///     Defines the <see cref="ConfigurationAtomSubItemRepository" />
    /// </summary>
    public class ConfigurationAtomSubItemRepository :
        GenericRepository<ConfigurationAtomSubItem>,
        IConfigurationAtomSubItemRepository
    {
        #region Public Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="ConfigurationAtomSubItemRepository" /> class.
        /// </summary>
        /// <param name="context">
        ///     The <see cref="IEquipmentContext" />
        ///     <see langword="is missing" />
        /// </param>
        public ConfigurationAtomSubItemRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The FindConfigurationAtomSubItemById
        /// </summary>
        /// <param name="specification">
        ///     The <see cref="ConfigurationAtomSubItemByIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationAtomSubItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemById(
            ConfigurationAtomSubItemByIdSpecification specification)
        {
            // The guard has to come first because SatisfiedBy is called while the query is being
            // composed.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Include is applied after Where and Select, so it acts on the composed query; it
            // works only because the identity Select keeps the element type as
            // ConfigurationAtomSubItem. The string paths must match navigation property names
            // exactly, or enumeration fails at run time. "SettingEnum.SettingEnumItems" loads both
            // the enum and its items.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(specification.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                        .Include("SettingEnum.SettingEnumItems")
                        .Include("ConfigurationAtomSubItemUnit")
                    .AsEnumerable();
        }

        /// <summary>
        /// Same filter as FindConfigurationAtomSubItemById but with no Include, so setting
        /// enumerations and units are not loaded with the results.
        /// </summary>
        public IEnumerable<ConfigurationAtomSubItem> FindConfigurationAtomSubItemById_Only(
            ConfigurationAtomSubItemByIdSpecification specification)
        {
            // Rejects null before the specification is used.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Deferred query; the related data that the other finder includes is not loaded here.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(specification.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                    .AsEnumerable();
        }

        /// <summary>
        ///     The FindConfigurationAtomSubItemsByDefinitionSetVersion
        /// </summary>
        /// <param name="definitionSetVersionId">
        ///     The
        ///     <see cref="int" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationAtomSubItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItem>
            FindConfigurationAtomSubItemsByDefinitionSetVersion(int definitionSetVersionId)
        {
            // Takes a raw id instead of a specification, and includes nothing. An unknown version
            // id returns an empty sequence.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                    .AsEnumerable();
        }

        /// <summary>
        ///     The FindConfigurationAtomSubItemsInDefinitionSetVersion
        /// </summary>
        /// <param name="specification">
        ///     The
        ///     <see cref="ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationAtomSubItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItem>
            FindConfigurationAtomSubItemsInDefinitionSetVersion(
                ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification)
        {
            // The null check comes before the query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Loads the setting enumeration with its items, the unit and the atom item in the
            // same query. Renaming any navigation property breaks these string paths only at run time.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(specification.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                        .Include("SettingEnum.SettingEnumItems")
                        .Include("ConfigurationAtomSubItemUnit")
                        .Include("ConfigurationAtomItem")
                    .AsEnumerable();
        }

        /// <summary>
        /// Companion to FindConfigurationAtomSubItemsInDefinitionSetVersion that returns the
        /// sub-items without eager-loaded related data.
        /// </summary>
        public IEnumerable<ConfigurationAtomSubItem>
            FindConfigurationAtomSubItemsInDefinitionSetVersion_Only(
                ConfigurationAtomSubItemByDefinitionSetVersionIdSpecification specification)
        {
            // Rejects null before SatisfiedBy is called.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Returns only the sub-item rows for the version.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(specification.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                    .AsEnumerable();
        }
        /// <summary>
        ///     The
        ///     FindConfigurationAtomSubItemInConfigurationAtomItemId
        /// </summary>
        /// <param name="configurationAtomItemId">
        ///     The
        ///     <see cref="ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationAtomSubItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItem>
            FindConfigurationAtomSubItemInConfigurationAtomItemId(
                ConfigurationAtomSubItemByConfigurationAtomItemIdSpecification configurationAtomItemId)
        {
            // The exception reports the parameter name "specification", not the name this method
            // declares.
            if (configurationAtomItemId == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The argument is a specification despite its name; its SatisfiedBy expression
            // supplies the filter.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(configurationAtomItemId.SatisfiedBy())
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                    .AsEnumerable();
        }

        /// <summary>
        ///     The
        ///     FindConfigurationAtomSubItemByConfigurationAtomItemId
        /// </summary>
        /// <param name="configurationAtomItemId">
        ///     The
        ///     <see cref="int" />
        ///     <see langword="is missing" />
        /// </param>
        /// <returns>
        ///     The <see cref="IEnumerable{ConfigurationAtomSubItem}" />
        ///     <see langword="is missing" />
        /// </returns>
        public IEnumerable<ConfigurationAtomSubItem>
            FindConfigurationAtomSubItemByConfigurationAtomItemId(
                int configurationAtomItemId)
        {
            // The filter uses the ConfigurationAtomItem navigation property directly. An unknown
            // id yields an empty sequence.
            return
                (this.StoreContext as IEquipmentContext).ConfigurationAtomSubItems
                    .Where(
                        x => x.ConfigurationAtomItem.Id == configurationAtomItemId
                    )
                    .Select(
                        configurationAtomSubItemSelected =>
                        configurationAtomSubItemSelected)
                    .AsEnumerable();
        }

        #endregion
    }
}
