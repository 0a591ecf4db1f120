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
    /// Implements the repository about configuration item visibility
    /// </summary>
    public class ConfigurationItemVisibilityRepository : GenericRepository<ConfigurationItemVisibility>, IConfigurationItemVisibilityRepository
    {
        #region constructors
        
        /// <summary>
        /// Standard constructor that inits the repository with a context
        /// </summary>
        /// <param name="context">Context to be used in the repository</param>
        public ConfigurationItemVisibilityRepository(IEquipmentContext context) : base(context)
        {
        }
        #endregion

        #region IConfigurationItemVisibilityRepository Members

        /// <summary>
        /// Implements the FindConfigurationItemVisibilitiesInDefinitionSetVersion method to create linq expression for
        /// ConfigurationItemVisibility
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>ConfigurationItemVisibilities to find</returns>    
        public IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesInDefinitionSetVersion(ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not later
            // when the caller enumerates the result.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The constructor only takes an IEquipmentContext, and this cast relies on that. The
            // specification's expression is translated into the store query. AsEnumerable keeps
            // execution deferred until enumeration, so the context must still be alive then. Any
            // further LINQ the caller adds runs in memory.
            return (from configurationItemVisibilitySelected in ((IEquipmentContext)this.StoreContext).ConfigurationItemVisibilities.Where(specification.SatisfiedBy())
                    select configurationItemVisibilitySelected).AsEnumerable();
        }

        /// <summary>
        /// Implements the FindConfigurationItemVisibilitiesInConfigurationItemId method to create linq expression for
        /// ConfigurationItemVisibility
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>ConfigurationItemVisibilities to find</returns>    
        public IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesInConfigurationItemId(ConfigurationItemVisibilityByConfigurationItemIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not
            // during deferred enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Filtering runs in the store through the specification expression. Nothing is read
            // until the caller enumerates, and an empty sequence comes back when no row matches.
            return (from configurationItemVisibilitySelected in ((IEquipmentContext)this.StoreContext).ConfigurationItemVisibilities.Where(specification.SatisfiedBy())
                    select configurationItemVisibilitySelected).AsEnumerable();
        }

        /// <summary>
        /// create linq expression for ConfigurationItemVisibility class
        /// This method give configurationItemVisibilities filtering for the identifier
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>ConfigurationItemVisibilities</returns>
        public IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesById(ConfigurationItemVisibilityByIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not
            // during deferred enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Returns a sequence even though the specification selects by identifier. Callers get
            // zero or more rows, never null.
            return (from configurationItemVisibilitySelected in ((IEquipmentContext)this.StoreContext).ConfigurationItemVisibilities.Where(specification.SatisfiedBy())
                    select configurationItemVisibilitySelected).AsEnumerable();
        }

        /// <summary>
        /// Implements the FindConfigurationItemVisibilitiesByConfigurationItemId method to create linq expression for
        /// ConfigurationItemVisibility class
        /// This method give configurationItemVisibilities filtering for the ConfigurationItem identifier
        /// </summary>
        /// <param name="configurationItemId">Configuration item identifier </param>
        /// <returns>
        /// ConfigurationItemVisibilities
        /// </returns>
        public IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByConfigurationItemId(int configurationItemId)
        {
            // The navigation comparison becomes a join in the store query. Visibilities without a
            // configuration item never match. Execution is deferred until enumeration.
            return (from configurationItemVisibilitySelected in ((IEquipmentContext)this.StoreContext).ConfigurationItemVisibilities.Where(x => x.ConfigurationItem.Id == configurationItemId)
                    select configurationItemVisibilitySelected).AsEnumerable();
        }

        /// <summary>
        /// Implements the FindConfigurationItemVisibilitiesByDefinitionSetVersion method to create linq expression for
        /// ConfigurationItemVisibility class
        /// This method give configurationItemVisibilities filtering for the DefinitionSetVersion identifier
        /// </summary>
        /// <param name="definitionSetVersionId">Definition set version identifier</param>
        /// <returns>
        /// ConfigurationItemVisibilities
        /// </returns>
        public IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByDefinitionSetVersion(int definitionSetVersionId)
        {
            // The identifier is compared with DefinitionSetVersion.Id. Execution is deferred until
            // enumeration.
            return (from configurationItemVisibilitySelected in ((IEquipmentContext)this.StoreContext).ConfigurationItemVisibilities.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select configurationItemVisibilitySelected).AsEnumerable();
        }

        #endregion
    }
}
