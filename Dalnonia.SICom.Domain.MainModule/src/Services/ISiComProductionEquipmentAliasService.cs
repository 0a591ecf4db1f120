using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// Alias service; the exception-by-name lookup returns a list, since several aliases may share
    /// a name, while the id lookup returns one alias.
    /// </summary>
    public interface ISiComProductionEquipmentAliasService
    {
        /// <summary>
        /// Find list SICode Production Equpment Alias
        /// </summary>
        /// <returns>List of Production Equipment Alias</returns>
        List<SiComProductionEquipmentAlias> FindProductionEquipmentAliases();

        /// <summary>
        /// Find a Production Equipment Alias exception by name
        /// </summary>
        /// <returns> List of Production Equipment Alias</returns>
        List<SiComProductionEquipmentAlias> FindProductionEquipmentAliasExceptionByName(string name);

        /// <summary>
        /// Find a Production Equipment Alias by Id
        /// </summary>
        /// <param name="id">ProductionEquipment Alias Id</param>
        /// <returns>SiComProductionEquipmentAlias </returns>
        SiComProductionEquipmentAlias FindProductionEquipmentAliasById(int id);

        /// <summary>
        /// Update Sicom Production Equipment Alias
        /// </summary>
        /// <param name="siComProductionEquipmentAlias"></param>
        /// <returns>String with exit operations</returns>
        string UpdateProductionEquipmentAlias(SiComProductionEquipmentAlias siComProductionEquipmentAlias);

        /// <summary>
        /// Delete Sicom Production Equipment Alias
        /// </summary>
        /// <param name="siComProductionEquipmentAlias"></param>
        /// <returns>String with exit operations</returns>
        string DeleteProductionEquipmentAlias(SiComProductionEquipmentAlias siComProductionEquipmentAlias);
    }
}
