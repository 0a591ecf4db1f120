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
    /// Entity framework based curveInformation repository.
    /// </summary>
    public class CurveInformationRepository : GenericRepository<CurveInformation>, ICurveInformationRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurveInformationRepository"/> class.
        /// </summary>
        /// <param name="context">Queryable context based on entity framework.</param>
        public CurveInformationRepository(IEquipmentContext context)
            : base(context)
        {
        }
    
        /// <summary>
        /// Finds a set of curveInformations by filter parameter
        /// </summary>
        /// <param name="specification">CurveInformations's Id to search.</param>
        /// <returns>CurveInformations found for this specification.</returns>
        public IEnumerable<CurveInformation> FindCurveInformationById(CurveInformationByIdSpecification specification)
        {
            // Rejected early so the null is reported as the argument rather than failing inside
            // the query.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }
    
            // Deferred query: it runs on enumeration, which needs the context still open.
            return (from curveInformationSelected in (this.StoreContext as IEquipmentContext).CurveInformations
                    .Where(specification.SatisfiedBy())
                    select curveInformationSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of curveInformations by filter parameter
        /// </summary>
        /// <param name="specification">definitionSetVersion's Id to search.</param>
        /// <returns>CurveInformations found for this specification.</returns>
        public IEnumerable<CurveInformation> FindCurveInformationInDefinitionSetVersion(CurveInformationByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // No related data is included, unlike the counter and demand channel versions of this
            // lookup.
            return (from CurveInformationSelected in (this.StoreContext as IEquipmentContext).CurveInformations
                    .Where(specification.SatisfiedBy())
                    select CurveInformationSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds a set of curveInformations by filter parameter
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersion's Id to search.</param>
        /// <returns>curveInformations found for this specification.</returns>
        public IEnumerable<CurveInformation> FindCurveInformationsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Filters on the related version's id; an unknown id gives an empty sequence, not
            // null.
            return (from curveInformationSelected in (this.StoreContext as IEquipmentContext).CurveInformations
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select curveInformationSelected).AsEnumerable();
        }
    }
}
