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
    /// Implements the repository about configuration information
    /// </summary>
    public class ConfigurationInformationRepository : GenericRepository<ConfigurationInformation>, IConfigurationInformationRepository
    {
        #region constructors
        
        /// <summary>
        /// Standard constructor that inits the repository with a context
        /// </summary>
        /// <param name="context">Context to be used in the repository</param>
        public ConfigurationInformationRepository(IEquipmentContext context) : base(context)
        {
        }
        #endregion

        #region IConfigurationInformationRepository Members

        /// <summary>
        /// Implements the FindConfigurationInformationsInDefinitionSetVersion method to create linq expression for
        /// ConfigurationInformation
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>ConfigurationInformations to find</returns>    
        public IEnumerable<ConfigurationInformation> FindConfigurationInformationsInDefinitionSetVersion(ConfigurationInformationByDefinitionSetVersionIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not
            // during deferred enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The specification's expression runs in the store. AsEnumerable keeps the query
            // deferred, so the context must still be alive when the caller enumerates.
            return (from configurationInformationSelected in ((IEquipmentContext)this.StoreContext).ConfigurationInformations.Where(specification.SatisfiedBy())
                    select configurationInformationSelected).AsEnumerable();
        }

        /// <summary>
        /// Implements the FindConfigurationInformationById method to create linq expression for
        /// ConfigurationInformation
        /// </summary>
        /// <param name="specification">Specification to determinate the expression to find</param>
        /// <returns>ConfigurationInformations</returns>
        public IEnumerable<ConfigurationInformation> FindConfigurationInformationById(ConfigurationInformationByIdSpecification specification)
        {
            // Check before building the query, so a missing specification fails here and not
            // during deferred enumeration.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Returns a sequence rather than a single entity. It is empty when the identifier
            // matches nothing, never null.
            return (from configurationInformationSelected in ((IEquipmentContext)this.StoreContext).ConfigurationInformations.Where(specification.SatisfiedBy())
                    select configurationInformationSelected).AsEnumerable();
        }

        /// <summary>
        /// Implements the FindConfigurationInformationsByDefinitionSetVersionId method to create linq expression for
        /// ConfigurationInformation class
        /// This method give configurationInformations filtering for the DefinitionSetVersion identifier
        /// </summary>
        /// <param name="definitionSetVersionId">Definition set version identifier</param>
        /// <returns>
        /// ConfigurationInformations
        /// </returns>
        public IEnumerable<ConfigurationInformation> FindConfigurationInformationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Rows without a definition set version never match this navigation comparison.
            // Nothing is read until enumeration.
            return (from configurationInformationSelected in ((IEquipmentContext)this.StoreContext).ConfigurationInformations.Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select configurationInformationSelected).AsEnumerable();
        }

        #endregion
    }
}
