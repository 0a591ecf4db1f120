using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Equipment queries; name and id lookups each return sequences rather than single entities.
    /// </summary>
    public interface ISiComProductionEquipmentRepository : IRepository<SiComProductionEquipment>
    {
        /// <summary>
        /// Queries all production equipments
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComProductionEquipment> FindProductionEquipments();

        /// <summary>
        /// Querie production equipments by name
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComProductionEquipment> FindProductionEquipmentByName(SiComProductionEquipmentByNameSpecification specification);

        /// <summary>
        /// Querie production equipments by id
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComProductionEquipment> FindProductionEquipmentById(SiComProductionEquipmentByIdSpecification specification);

        /// <summary>
        /// Returns names only, as a materialised list rather than a lazy sequence.
        /// </summary>
        List<string> FindProductionEquipmentsName();
    }
}
