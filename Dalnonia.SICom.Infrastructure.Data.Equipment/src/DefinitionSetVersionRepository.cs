using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Repository para la clase DefinitionSetVersion
    /// </summary>
    public class DefinitionSetVersionRepository : GenericRepository<DefinitionSetVersion>, IDefinitionSetVersionRepository
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DefinitionSetVersionRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// Busca una entidad DefinitionSetVersion a partir de su clave primaria
        /// </summary>
        public DefinitionSetVersion FindDefinitionSetVersionById(int id)
        {
            // Returns null when no DefinitionSetVersion has this id.
            return (StoreContext as IEquipmentContext).DefinitionSetVersions
                .Where(x => x.Id == id)
                .Select(definitionSetVersionSelected => definitionSetVersionSelected)
                .FirstOrDefault();
        }
        /// <summary>
        /// Busca una entidad DefinitionSetVersion a partir de una clave foranea
        /// </summary>
        public System.Collections.Generic.List<DefinitionSetVersion> FindDefinitionSetVersionByStructureId(int structureId)
        {
            // The inner Single runs inside the query, so it throws when no structure or more than
            // one structure has this id, instead of giving an empty list. A structure with no
            // definition set version cannot yield a match. The list holds at most one item, since
            // ids are compared for equality.
            return (StoreContext as IEquipmentContext).DefinitionSetVersions.Where(x => x.Id == (from y in (StoreContext as IEquipmentContext).Structures where y.Id == structureId select y).Single().DefinitionSetVersion.Id)
                   .Select(definitionsetVersionSelected => definitionsetVersionSelected)
                   .ToList();
        }
    }
}
