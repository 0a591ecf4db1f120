/*
 * Queries Input entities, and the DefinitionSetVersion they belong to, through an
 * IEquipmentContext passed to the generic base repository. The specification-based finders reject
 * null before building a query. The Id-based finder filters directly on each input's
 * DefinitionSetVersion Id. Sequence results stay deferred until they are enumerated, while the
 * version lookup runs at once and returns a single entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class InputRepository : GenericRepository<Input>, IInputRepository
    {
        public InputRepository(IEquipmentContext context)
            : base(context)
        {
        }

        public IEnumerable<Domain.Equipment.Entities.Input> FindInputsInDefinitionSetVersion(InputByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // The cast relies on StoreContext holding the IEquipmentContext given to the
            // constructor. If it held another type, as would yield null and the member access
            // would throw NullReferenceException.
            return (this.StoreContext as IEquipmentContext)
                                    .Inputs
                                    .Include(x => x.Translations)
                                    .Where(specification.SatisfiedBy())
                                    .Select(inputSelected => inputSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.Input> FindInputById(InputByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            return (this.StoreContext as IEquipmentContext)
                                    .Inputs
                                    .Where(specification.SatisfiedBy())
                                    .Select(inputSelected => inputSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.Input> FindInputsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return (this.StoreContext as IEquipmentContext)
                                    .Inputs
                                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                                    .Select(inputSelected => inputSelected)
                                    .AsEnumerable();
        }

        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // FirstOrDefault runs the query immediately and returns null when no
            // DefinitionSetVersion has that Id, so callers must check the result before using it.
            return (this.StoreContext as IEquipmentContext)
                                    .DefinitionSetVersions
                                    .Where(x => x.Id == definitionSetVersionId)
                                    .Select(definitionSetVersionSelected => definitionSetVersionSelected)
                                    .FirstOrDefault();
        }
    }
}
