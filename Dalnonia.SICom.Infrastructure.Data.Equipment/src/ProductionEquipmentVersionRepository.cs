/*
 * Reads production equipment versions and related rows from the equipment context held by
 * GenericRepository. Lookups filter ProductionEquipmentVersions by an id specification or by
 * owning equipment id, or reach a version through one of its structures, and Include only the
 * navigation paths each lookup needs. Sequences stay deferred until enumerated; single lookups
 * return null when nothing matches.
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
    public class ProductionEquipmentVersionRepository : GenericRepository<ProductionEquipmentVersion>,
                                                        IProductionEquipmentVersionRepository
    {
        public ProductionEquipmentVersionRepository(IEquipmentContext context) : base(context)
        {
        }

        /// <summary>
        /// A null specification throws ArgumentNullException. Loads the owning equipment; the
        /// structures with their feature values in structures, definition set version and Modbus
        /// map versions; and the feature set version with its features and their values.
        /// </summary>
        public IEnumerable<ProductionEquipmentVersion> FindProductionEquipmentVersionById(
            ProductionEquipmentVersionByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            var productVersionById = (StoreContext as IEquipmentContext).ProductionEquipmentVersions.
                Include("ProductionEquipment").Include("Structures.FeatureValueInStructures")
                .Include("FeatureSetVersion.Features.FeatureValues")
                .Include("Structures.DefinitionSetVersion")
                .Include("Structures.ModbusMapVersions")
                .Where(specification.SatisfiedBy()).Select(
                    productionEquipmentVersionSelected => productionEquipmentVersionSelected).AsEnumerable();

            return productVersionById;
        }

        /// <summary>
        /// Queries Structures rather than ProductionEquipmentVersions: it finds the structure by
        /// id, loads that structure's version together with the version's feature set version, and
        /// returns the version; if no structure has that id the result is null.
        /// </summary>
        public ProductionEquipmentVersion FindProductionEquipmentVersionByStructureId(int structureId)
        {
            var structure = (StoreContext as IEquipmentContext).Structures
                .Where(x => x.Id == structureId)
                .Include("ProductionEquipmentVersion.FeatureSetVersion")
                .Select(structureSelected => structureSelected).FirstOrDefault();

            if (structure != null)
                return structure.ProductionEquipmentVersion;

            return null;
        }

        /// <summary>
        /// Filters on the Id of the ProductionEquipment navigation and includes that equipment, so
        /// each returned version carries its owner.
        /// </summary>
        public IEnumerable<ProductionEquipmentVersion> FindProductionEquipmentVersionByEquipmentId(int equipmentId)
        {
            var productionEquipmentVersionById = (StoreContext as IEquipmentContext)
                .ProductionEquipmentVersions.Include("ProductionEquipment")
                .Where(productionEquipmentVersionSelected =>
                        productionEquipmentVersionSelected.ProductionEquipment.Id == equipmentId).
                AsEnumerable();

            return productionEquipmentVersionById;
        }

        /// <summary>
        /// Returns every version, each with its owning equipment loaded.
        /// </summary>
        public IEnumerable<ProductionEquipmentVersion> FindProductionEquipmentVersion()
        {
            var productionEquipmentVersion = (StoreContext as IEquipmentContext).
                ProductionEquipmentVersions.Include("ProductionEquipment")
                .Select(productionEquipmentVersionSelected => productionEquipmentVersionSelected).AsEnumerable();

            return productionEquipmentVersion;
        }

        /// <summary>
        /// Only reads the feature set version with the given id and returns it, or null if no
        /// feature set version has that id.
        /// </summary>
        public FeatureSetVersion AddFeatureSetVersionToRepository(int featureSetVersionId)
        {
            var featureSetVersion = (StoreContext as IEquipmentContext)
                .FeatureSetVersions.Where(x => x.Id == featureSetVersionId).
                Select(featureSetVersionSelected => featureSetVersionSelected).FirstOrDefault();

            return featureSetVersion;
        }
    }
}
