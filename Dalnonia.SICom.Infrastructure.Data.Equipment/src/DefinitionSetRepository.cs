using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
using System.Linq;
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implements the methods specific for Definition sets.
    /// </summary>
    public class DefinitionSetRepository : GenericRepository<DefinitionSet>, IDefinitionSetRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionSetRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public DefinitionSetRepository(IEquipmentContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Returns the single set with this id, or null when none exists; related records are not
        /// loaded.
        /// </summary>
        public DefinitionSet FindDefinitionSetById(int id)
        {
            // FirstOrDefault runs the query at once, unlike the deferred sequences returned by the
            // other repositories.
            return (from definitionSetSelected in (StoreContext as IEquipmentContext).DefinitionSets.Where(x => x.Id == id) select definitionSetSelected).FirstOrDefault();
        }

    }

}
