/*
 * Resolves equipment, versions, firmware vectors and structures from the service container that is
 * registered under the equipment family name, so every lookup stays inside that family's
 * definitions. FindProductionEquipmentVersion links the two paths: it lists the equipment's
 * versions, builds the firmware combination name, then scans the vectors from FindFirmwareVectors
 * for the first one that points at one of those versions. The definition set and modbus map
 * lookups go through FindStructures, which starts from a version id.
 */
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine.Services
{
    /// <summary>
    /// Lookup of production equipment and its versions in the definitions database of one
    /// equipment family, through the services of that family's container. A version is found by
    /// its firmware combination, named as FirmwareVector names it ("1.00 - 1.00" or
    /// "1.00 - 1.00 - 1.00"); its structures (the base one and the one named after the catalogue
    /// number) give its definition sets and modbus map.
    /// </summary>
    public class EquipmentService : IEquipmentService
    {
        public ProductionEquipment FindProductionEquipment(string equipmentName)
        {
            // The equipment name is used twice: once as the container key and once as the name to
            // search for.
            return IoCFactory.Resolve<IProductionEquipmentService>(equipmentName).FindProductionEquipmentByName(equipmentName);
        }

        public ProductionEquipmentVersion FindProductionEquipmentVersion(string equipmentName, string model,
            string firstVersion, string secondVersion, string thirdVersion, out bool hasEquipment)
        {
            ProductionEquipment productionEquipment = FindProductionEquipment(equipmentName);
            List<ProductionEquipmentVersion> versions = new List<ProductionEquipmentVersion>();
            if (productionEquipment != null)
            {
                versions = IoCFactory.Resolve<IProductionEquipmentVersionService>(equipmentName).FindProductionEquipmentVersionByEquipmentId(productionEquipment.Id);
            }
            // True only when the equipment exists and has at least one version, whether or not a
            // firmware match is found below.
            hasEquipment = versions.Count > 0;

            // A third version equal to IdentifierNoVersion is not part of the combination name.
            string vector = new FirmwareVector(firstVersion, secondVersion, thirdVersion == General.IdentifierNoVersion ? null : thirdVersion, null).Name;
            // The full vector list is rebuilt on every call, and several vectors can share a name.
            // A vector is skipped when its version belongs to other equipment.
            foreach (FirmwareVector item in FindFirmwareVectors(equipmentName).Where(x => x.Name == vector))
            {
                // The first matching vector in the order FindFirmwareVectors returns wins.
                ProductionEquipmentVersion version = versions.Where(x => x.Id == item.ProductEquipmentVersionId).FirstOrDefault();
                if (version != null)
                    return version;
            }
            return null;
        }

        public List<DefinitionSetVersion> FindDefinitionSetVersions(int equipmentVersionId, string model, string equipmentName)
        {
            // Distinct uses the default equality of DefinitionSetVersion, so a set referenced by
            // both the base and the model structure is listed once.
            return FindStructures(equipmentVersionId, model, equipmentName).Where(x => x.DefinitionSetVersion != null)
                .Select(x => x.DefinitionSetVersion).Distinct().ToList();
        }

        public FeatureSetVersion FindFeatureSetVersion(int equipmentVersionId, string equipmentName)
        {
            // Read straight off the version, not through its structures, so the model plays no
            // part here.
            return IoCFactory.Resolve<IProductionEquipmentVersionService>(equipmentName).FindProductionEquipmentVersionById(equipmentVersionId).FeatureSetVersion;
        }

        public ModbusMapVersion FindModbusMapVersion(int equipmentVersionId, string model, string equipmentName)
        {
            // Takes the first map of the first structure that has one, in the order the version
            // lists its structures. Base and model structures are not ranked against each other.
            return FindStructures(equipmentVersionId, model, equipmentName).SelectMany(x => x.ModbusMapVersions).FirstOrDefault();
        }

        public List<FirmwareVector> FindFirmwareVectors(string equipmentName)
        {
            // All three services come from the same family container, so the ids passed between
            // them refer to one database.
            IFirmwareSetVersionService firmwareSetVersionService = IoCFactory.Resolve<IFirmwareSetVersionService>(equipmentName);
            IStructureService structureService = IoCFactory.Resolve<IStructureService>(equipmentName);
            IProductionEquipmentVersionService versionService = IoCFactory.Resolve<IProductionEquipmentVersionService>(equipmentName);
            List<FirmwareVector> vectors = new List<FirmwareVector>();
            foreach (FirmwareSetVersion firmwareSetVersion in firmwareSetVersionService.FindFirmwareSetVersions())
            {
                // A firmware set version with no structure, or a structure with no version,
                // contributes no vectors.
                Structure structure = structureService.FindStructureByFirmwareSetVersionId(firmwareSetVersion.Id);
                if (structure == null)
                    continue;
                ProductionEquipmentVersion version = versionService.FindProductionEquipmentVersionByStructureId(structure.Id);
                if (version == null)
                    continue;
                // The combinations are read from the firmware set version fetched by id, not from
                // the one being iterated.
                foreach (FirmwareCombination combination in firmwareSetVersionService.FindFirmwareSetVersionById(firmwareSetVersion.Id).FirmareCombinations)
                {
                    // Each combination gives one vector, so a version with three combinations
                    // appears three times.
                    vectors.Add(new FirmwareVector(combination.Name, combination.Id, version.Name, version.Id));
                }
            }
            return vectors;
        }

        /// <summary>
        /// The base structures of the version and the one named after the catalogue number.
        /// </summary>
        private List<Structure> FindStructures(int equipmentVersionId, string model, string equipmentName)
        {
            ProductionEquipmentVersion version = IoCFactory.Resolve<IProductionEquipmentVersionService>(equipmentName).FindProductionEquipmentVersionById(equipmentVersionId);
            // For example, model "X" with structures Base, X and Y keeps Base and X.
            return version.Structures.Where(x => x.IsBase || x.Name == model).ToList();
        }
    }
}
