using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Repository para la clase Structure
    /// </summary>
    public class StructureRepository : GenericRepository<Structure>, IStructureRepository
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StructureRepository(IEquipmentContext context) : base(context)
        {

        }
        /// <summary>
        /// Busca una entidad Estructura a partir de su clave foranea
        /// </summary>
        public Structure FindStructureByFirmwareSetVersionId(int firmwareSetVersionId)
        {
            // Matches through the FirmwareSetVersion navigation, so a structure with no firmware
            // set version never matches. Only the first match is returned and no order is applied,
            // so with several matches which one comes back is not fixed. Returns null when none
            // match. Modbus map versions are not included here, unlike the other structure
            // lookups.
            return (StoreContext as IEquipmentContext).Structures.Where(x => x.FirmwareSetVersion.Id == firmwareSetVersionId)
                 .Select(structureSelected => structureSelected)
                 .FirstOrDefault();
        }

        /// <summary>
        /// Busca una entidad Structure a partir de su clave primaria
        /// </summary>
        public Structure FindStructureById(int id)
        {
            // Loads ModbusMapVersions eagerly in the same query, so callers can read them without
            // a further round trip. Returns null for an unknown id.
            return (StoreContext as IEquipmentContext).Structures.Include(x=>x.ModbusMapVersions)
                .Where(x => x.Id == id)
                .Select(structureSelected => structureSelected)
                .FirstOrDefault();
        }
        /// <summary>
        /// Busca una coleccion de entidades Structure a partir de una claves foranea
        /// </summary>
        public List<Structure> FindStructuresByProductionEquipmentVersionId(int productionEquipmentVersionId)
        {
            // Returns every structure of the production equipment version, each with its
            // ModbusMapVersions loaded; an empty list, never null, when none match.
            return (StoreContext as IEquipmentContext).Structures.Include(x => x.ModbusMapVersions)
                .Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersionId)
                .Select(structureSelected => structureSelected)
                .ToList();
        }
        /// <summary>
        /// Busca una coleccion de entidades Structure a partir de una claves foranea
        /// </summary>
        public List<Structure> FindStructuresWithFeatureValuesByProductionEquipmentVersionId(int productionEquipmentVersionId)
        {
            // The string path loads DefinitionSetVersion and its DefinitionSet in one step, which
            // the lambda overload cannot express through a nested reference as written. Feature
            // values and Modbus map versions are loaded too, so the query can return wide joined
            // rows.
            return (StoreContext as IEquipmentContext).Structures.Include("DefinitionSetVersion.DefinitionSet")
                .Include(x => x.FeatureValueInStructures).Include(x => x.ModbusMapVersions)
                .Where(x => x.ProductionEquipmentVersion.Id == productionEquipmentVersionId)
                .Select(structureSelected => structureSelected)
                .ToList();
        }
        /// <summary>
        /// Agrega una entidad DefinitionSetVersion a partir de su clave primaria al repositorio
        /// </summary>
        public DefinitionSetVersion AddDefinitionSetVersionToRespository(int definitionSetVersionToRepositoryId)
        {
            // Despite the name, this only reads the DefinitionSetVersion by id from the context;
            // nothing is added. Returns null if absent.
            return (StoreContext as IEquipmentContext).DefinitionSetVersions
                .Where(x => x.Id == definitionSetVersionToRepositoryId)
                .Select(selected => selected)
                .FirstOrDefault();
        }
        /// <summary>
        /// Agrega una entidad ProductionEquipmentVersion a partir de su clave primaria al repositorio
        /// </summary>
        public ProductionEquipmentVersion AddProductionEquipmentVersionToRepository(int productionEquipmentVersionId)
        {
            // Read only, like the other Add methods: returns the tracked entity by id or null.
            return (StoreContext as IEquipmentContext).ProductionEquipmentVersions
                .Where(x => x.Id == productionEquipmentVersionId)
                .Select(selected => selected)
                .FirstOrDefault();
        }
        /// <summary>
        /// Agrega una entidad FirmwareSetVersion a partir de su clave primaria al repositorio
        /// </summary>
        public FirmwareSetVersion AddFirmwareSetVersionToRepository(int firmwareSetVersionId)
        {
            // Returns the FirmwareSetVersion with this id, or null.
            return (StoreContext as IEquipmentContext).FirmwareSetVersions.Where(x => x.Id == firmwareSetVersionId)
                .Select(firmwareSetVersion => firmwareSetVersion)
                .FirstOrDefault();
        }
        /// <summary>
        /// Agrega una entidad ModbusMapVersion a partir de su clave primaria al repositorio
        /// </summary>
        public ModbusMapVersion AddModbusMapVersionToRepository(int modbusMapVersionId)
        {
            // Returns the ModbusMapVersion with this id, or null.
            return (StoreContext as IEquipmentContext).ModbusMapVersions.Where(x => x.Id == modbusMapVersionId)
                .Select(modbusMapVersion => modbusMapVersion)
                .FirstOrDefault();
        }
    }
}
