using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Alias queries; the by-name lookup is paired with the name specification that compares Name
    /// exactly.
    /// </summary>
    public interface ISiComProductionEquipmentAliasRepository: IRepository<SiComProductionEquipmentAlias>
    {
        /// <summary>
        /// Queries all production equipment alias
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComProductionEquipmentAlias> FindProductionEquipmentAliases();

        /// <summary>
        /// Queries production equipment alias exception by name
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComProductionEquipmentAlias> FindProductionEquipmentAliasExceptionByName(SiComProductionEquipmentAliasByNameSpecification specification);

        /// <summary>
        /// Queries production equipment alias by id
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComProductionEquipmentAlias> FindProductionEquipmentAliasById(SiComProductionEquipmentAliasByIdSpecification specification);
    }
}
