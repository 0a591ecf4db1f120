using System.Collections.Generic;

using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.App.Engine.Services
{
    using Domain = Dalnonia.SICom.Domain.Equipment.Entities;

    /// <summary>
    /// Lookup of production equipment, its versions, and the definition, feature and modbus map
    /// sets tied to them.
    /// </summary>
    public interface IEquipmentService
    {
        /// <summary>
        /// Busca la información general del equipo por el nombre.
        /// </summary>
        /// <param name="equipmentName">Nombre del equipo.</param>
        /// <returns>Retorna la clase 'ProductionEquipment' con la información del equipo.</returns>
        Domain.ProductionEquipment FindProductionEquipment(string equipmentName);

        /// <summary>
        /// Busca la información de la versión de producción del equipo.
        /// </summary>
        /// <param name="equipmentName">Nombre de la familia del equipo.</param>
        /// <param name="model">Número de catálogo del equipo.</param>
        /// <param name="firstVersion">Primer nivel de versión del equipo.</param>
        /// <param name="secondVersion">Segundo nivel de versión del equipo.</param>
        /// <param name="thirdVersion">Tercer nivel de versión del equipo.</param>
        /// <returns>Retorna la clase 'ProductionEquipmentVersion' con la información de la versión.</returns>
        Domain.ProductionEquipmentVersion FindProductionEquipmentVersion(string equipmentName, string model,
            string firstVersion, string secondVersion, string thirdVersion, out bool hasEquipment);

        /// <summary>
        /// Busca los conjuntos de definiciones correspondiente a las versiones del equipo y el número de catálogo.
        /// </summary>
        /// <param name="equipmentVersionId">Identificador de la versión de producción del equipo.</param>
        /// <param name="model">Número de catálogo del equipo.</param>
        /// <param name="equipmentName">Nombre de la familia del equipo.</param>
        /// <returns>Retorna una lista de conjuntos de definiciones de equipo asociados a las versiones del equipo.</returns>
        List<Domain.DefinitionSetVersion> FindDefinitionSetVersions(int equipmentVersionId, string model, string equipmentName);

        /// <summary>
        /// Busca el conjunto de definiciones correspondiente a la versión del equipo.
        /// </summary>
        /// <param name="equipmentVersionId">Identificador de la versión de producción del equipo.</param>
        /// <param name="equipmentName">Nombre de la familia del equipo.</param>
        /// <returns>Retorna el conjuntos de características de equipo asociados a la versión de equipo.</returns>
        Domain.FeatureSetVersion FindFeatureSetVersion(int equipmentVersionId, string equipmentName);

        /// <summary>
        /// Busca el mapa de modbus correspondiente a la versión del equipo.
        /// </summary>
        /// <param name="equipmentVersionId">Identificador de la versión de producción del equipo.</param>
        /// <param name="model">Número de catálogo del equipo.</param>
        /// <param name="equipmentName">Nombre de la familia del equipo.</param>
        /// <returns>Retorna el mapa de modbus asociado a la versión del equipo.</returns>
        Domain.ModbusMapVersion FindModbusMapVersion(int equipmentVersionId, string model, string equipmentName);

        /// <summary>
        /// Firmware combinations known for the named equipment family.
        /// </summary>
        List<FirmwareVector> FindFirmwareVectors(string equipmentName);
    }
}
