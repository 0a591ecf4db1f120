using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implementation of the <see cref="IFeatureValueInStructureRepository"/>.
    /// </summary>
    public class FeatureValueInStructureRepository : GenericRepository<FeatureValueInStructure>, IFeatureValueInStructureRepository
    {
        /// <summary>
        /// Creates an instance of <see cref="FeatureValueInStructureRepository"/> 
        /// with the given parameter context.
        /// </summary>
        /// <param name="context">The context from which create this instance.</param>
        public FeatureValueInStructureRepository(Context.IEquipmentContext context)
            : base(context)
        {

        }

        /// <summary>
        /// FindFeatureValueInStructureById method returns a feature value in structure.
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <returns>The feature value in struture found.</returns>
        public FeatureValueInStructure FindFeatureValueInStructureById(FeatureValueInStructureByIdSpecification specification)
        {
            // FirstOrDefault runs the query at once and returns null when nothing matches. If
            // several rows satisfy the specification, only the first one the database returns
            // comes back.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FeatureValueInStructures.Where(specification.SatisfiedBy())
                    select selected).FirstOrDefault();
        }

        /// <summary>
        /// FindFeatureValueInStruturesByStuctureId method returns a list of feature value in structure.
        /// </summary>
        /// <param name="structureId">The Id of the structure.</param>
        /// <returns>The list of feature value in struture found.</returns>
        public IEnumerable<FeatureValueInStructure> FindFeatureValueInStruturesByStuctureId(int structureId)
        {
            // The result is deferred and filtered on the related structure's Id in SQL. An unknown
            // id gives an empty sequence.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FeatureValueInStructures.Where(x => x.Structure.Id == structureId)
                    select selected).AsEnumerable();
        }
    }
}
