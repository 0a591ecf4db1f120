/*
 * Reads production equipment from the equipment context held by GenericRepository: by name
 * specification with a deep graph of versions eagerly loaded, by id specification, or every row.
 * Each method returns a deferred sequence that queries the store only when it is enumerated, so
 * the context must still be open at that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class ProductionEquipmentRepository : GenericRepository<ProductionEquipment>, IProductionEquipmentRepository
    {
        public ProductionEquipmentRepository(IEquipmentContext context):
            base(context)
        {
        }

        /// <summary>
        /// The Include paths load, for every version, its structures with their firmware set
        /// version, firmwares, FirmareCombinations and feature values in structures, plus the
        /// version's feature set version with its features and their values; each intermediate
        /// level on these paths is loaded too.
        /// </summary>
        public IEnumerable<ProductionEquipment> FindProductionEquipmentByName(ProductionEquipmentByNameSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            var productionEquipmentByName = (StoreContext as IEquipmentContext).ProductionEquipments.
                Include("ProductionEquipmentVersions.Structures.FirmwareSetVersion.Firmwares").Include("ProductionEquipmentVersions.Structures.FeatureValueInStructures")
                .Include("ProductionEquipmentVersions.FeatureSetVersion.Features.FeatureValues").Include("ProductionEquipmentVersions.Structures.FirmwareSetVersion.FirmareCombinations")
                .Where(specification.SatisfiedBy()).
                Select(productionEquipmentSelected => productionEquipmentSelected).AsEnumerable();

            return productionEquipmentByName;
        }

        /// <summary>
        /// Returns a sequence rather than a single entity, and loads no navigation paths, so
        /// versions are not filled in by this query.
        /// </summary>
        public IEnumerable<ProductionEquipment> FindProductionEquipmentById(ProductionEquipmentByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            var productionEquipmentById = (StoreContext as IEquipmentContext).ProductionEquipments.
                Where(specification.SatisfiedBy()).
                Select(productionEquipmentSelected => productionEquipmentSelected).AsEnumerable();

            return productionEquipmentById;
        }

        /// <summary>
        /// Returns all production equipment without eager loading.
        /// </summary>
        public IEnumerable<ProductionEquipment> FindProductionEquipments()
        {
            var productionEquipment = (StoreContext as IEquipmentContext).ProductionEquipments.
                Select(productionEquipmentSelected => productionEquipmentSelected).AsEnumerable();

            return productionEquipment;
        }
    }
}
