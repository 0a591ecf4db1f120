namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents configurationAtomItem repository
    /// </summary>
    public class ConfigurationAtomItemRepository : GenericRepository<ConfigurationAtomItem>,
        IConfigurationAtomItemRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationAtomItemRepository"/>class.
        /// </summary>
        /// <param name="context">Defines SICom Equipment Context for repository</param>
        public ConfigurationAtomItemRepository(IEquipmentContext context)
            : base(context)
        {
        }
        /// <summary>
        /// Find ConfigurationAtomItem by configurationAtomId in repository
        /// </summary>
        /// <param name="configurationAtomId">Defines configurationAtomId to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem>
            FindConfigurationAtomItemInConfigurationAtomId(ConfigurationAtomItemByConfigurationAtomIdSpecification
            configurationAtomId)
        {
            if (configurationAtomId == null)
            {
                // The argument name reported is "specification", not the parameter's own name.
                throw new System.ArgumentNullException("specification");
            }
            // The query is deferred: it is sent to the store when the result is enumerated, not
            // when this method returns.
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems.Where(configurationAtomId.SatisfiedBy())
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItem by configurationAtomId in repository
        /// </summary>
        /// <param name="configurationAtomId">Defines configurationAtomId to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem>
            FindConfigurationAtomItemByConfigurationAtomId(int configurationAtomId)
        {
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems
                .Where(x => x.ConfigurationAtom.Id == configurationAtomId)
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItem by specification in repository
        /// </summary>
        /// <param name="specification">Defines specification to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemById(
            ConfigurationAtomItemByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new System.ArgumentNullException("specification");
            }
            // Includes come after Select. This works only because the identity Select keeps the
            // item type. A projection to another type would leave nothing to include onto. Each
            // sub-item is loaded with its setting enum's items and its unit.
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems.Where(specification.SatisfiedBy())
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .Include(x => x.ConfigurationAtomSubItems)
                .Include("ConfigurationAtomSubItems.SettingEnum.SettingEnumItems")
                .Include("ConfigurationAtomSubItems.ConfigurationAtomSubItemUnit")
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItems in repository
        /// </summary>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItems()
        {
            // Returns every configuration item with no filter and no includes. The whole table is
            // read when the result is enumerated.
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItem by specification in repository
        /// </summary>
        /// <param name="stateId">Defines StateId to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemInStateId(ConfigurationAtomItemByStateIdSpecification stateId)
        {
            if (stateId == null)
            {
                // As in the other specification lookups, the reported argument name is
                // "specification".
                throw new System.ArgumentNullException("specification");
            }
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems.Where(stateId.SatisfiedBy())
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItems by specification in repository
        /// </summary>
        /// <param name="stateId">Defines StateId to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemByStateId(int stateId)
        {
            // Filters on the related State's id, so items with no state never match.
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems.Where(x => x.State.Id == stateId)
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItems by CommandWrite in repository
        /// </summary>
        /// <param name="commandName">Defines CommandName to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemsByWriteCommandName(string commandName)
        {
            // Compared in the store with ==. A null commandName matches only the items whose write
            // command is also null, and how case and trailing spaces are compared depends on the
            // database collation.
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems.Where(x => x.CommandNameWrite == commandName)
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
        /// <summary>
        /// Find ConfigurationAtomItems by CommandRead in repository
        /// </summary>
        /// <param name="commandName">Defines CommandName to find in repository</param>
        /// <returns>Returns collection of ConfigurationAtomItem found, empty in other cases</returns>
        public IEnumerable<ConfigurationAtomItem> FindConfigurationAtomItemsByReadCommandName(string commandName)
        {
            // Same matching rules as the write-command lookup, applied to the read command name.
            return (StoreContext as IEquipmentContext).ConfigurationAtomItems.Where(x => x.CommandNameRead == commandName)
                .Select(configurationAtomItemSelected => configurationAtomItemSelected)
                .AsEnumerable();
        }
    }
}
