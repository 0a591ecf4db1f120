namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Entity framework based tableInformation repository.
    /// </summary>
    public class TableInformationRepository : GenericRepository<TableInformation>, ITableInformationRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TableInformationRepository"/> class.
        /// </summary>
        /// <param name="context">Queryable context based on entity framework.</param>
        public TableInformationRepository(IEquipmentContext context)
            : base(context)
        {
        }
    
        /// <summary>
        /// Finds a set of tableInformations by filter parameter
        /// </summary>
        /// <param name="specification">TableInformations's Id to search.</param>
        /// <returns>TableInformations found for this specification.</returns>
        public IEnumerable<TableInformation> FindTableInformationById(TableInformationByIdSpecification specification)
        {
            // Rejected early so the null is reported as the argument rather than failing inside
            // the query.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }
    
            // Deferred query: it runs on enumeration, which needs the context still open.
            return (from tableInformationSelected in (this.StoreContext as IEquipmentContext).TableInformations
                    .Where(specification.SatisfiedBy())
                    select tableInformationSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of tableInformations by filter parameter
        /// </summary>
        /// <param name="specification">definitionSetVersion's Id to search.</param>
        /// <returns>TableInformations found for this specification.</returns>
        public IEnumerable<TableInformation> FindTableInformationInDefinitionSetVersion(TableInformationByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // No related data is included, so anything linked is loaded separately or not at all.
            return (from tableInformationSelected in (this.StoreContext as IEquipmentContext).TableInformations
                    .Where(specification.SatisfiedBy())
                    select tableInformationSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of tableInformations by filter parameter
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersion's Id to search.</param>
        /// <returns>tableInformations found for this specification.</returns>
        public IEnumerable<TableInformation> FindTableInformationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Filters on the related version's id; an unknown id gives an empty sequence, not
            // null.
            return (from tableInformationSelected in (this.StoreContext as IEquipmentContext).TableInformations
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select tableInformationSelected).AsEnumerable();
        }
    }
}
