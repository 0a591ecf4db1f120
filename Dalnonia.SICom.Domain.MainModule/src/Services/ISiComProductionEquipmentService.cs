using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// Equipment service; the name-and-flavour lookup adds a Guid filter that no single
    /// specification shown here provides, while the other lookups map onto repository
    /// specifications.
    /// </summary>
    public interface ISiComProductionEquipmentService
    {
        /// <summary>
        /// Find list SICode Production Equipment
        /// </summary>
        /// <returns>List of Production Equipment</returns>
        List<SiComProductionEquipment> FindProductionEquipments();

        /// <summary>
        /// Find list SICode Production Equipment name
        /// </summary>
        /// <returns>List of Production Equipment name</returns>
        List<string> FindProductionEquipmentsName();

        /// <summary>
        /// Find a Production Equipment by name
        /// </summary>
        /// <param name="name">Production Equipment name</param>
        /// <returns>SiComProductionEquipment </returns>
        SiComProductionEquipment FindProductionEquipmentByName(string name);

        /// <summary>
        /// Find a Production Equipment by name and flavour
        /// </summary>
        /// <param name="name">Production Equipment name</param>
        /// <returns>SiComProductionEquipment </returns>
        SiComProductionEquipment FindProductionEquipmentByNameAndFlavour(string name, Guid flavour);

        /// <summary>
        /// Find a Production Equipment by id
        /// </summary>
        /// <param name="id">Production Equipment Id</param>
        /// <returns>SiComProductionEquipment </returns>
        SiComProductionEquipment FindProductionEquipmentById(int id);

        /// <summary>
        /// Update Sicom Production Equipment
        /// </summary>
        /// <param name="siComProductionEquipment"></param>
        /// <returns>String with exit operations</returns>
        string UpdateProductionEquipment(SiComProductionEquipment siComProductionEquipment);

        /// <summary>
        /// Delete Sicom Production Equipment
        /// </summary>
        /// <param name="siComProductionEquipment"></param>
        /// <returns>String with exit operations</returns>
        string DeleteProductionEquipment(SiComProductionEquipment siComProductionEquipment);
    }
}
