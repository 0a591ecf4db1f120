/*
 * Declares TableInformation queries on the generic IRepository: by DefinitionSetVersion id,
 * through a specification or as a plain int, and by id specification. Each returns a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ITableInformationRepository:IRepository<TableInformation>
    {
        IEnumerable<TableInformation> FindTableInformationInDefinitionSetVersion(TableInformationByDefinitionSetVersionIdSpecification specification);
        IEnumerable<TableInformation> FindTableInformationsByDefinitionSetVersionId(int definitionSetVersionId);
        IEnumerable<TableInformation> FindTableInformationById(TableInformationByIdSpecification specification);
    }
}
