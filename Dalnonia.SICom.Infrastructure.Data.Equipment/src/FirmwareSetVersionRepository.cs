/*
 * Reads firmware set versions from the equipment context in four ways: by a specification with
 * their combinations and firmwares loaded, through a firmware combination's id, all of them, or by
 * owning firmware set id. Each method casts StoreContext to IEquipmentContext and filters. It then
 * either returns the query unrun through AsEnumerable or runs it at once with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class FirmwareSetVersionRepository : GenericRepository<FirmwareSetVersion>, IFirmwareSetVersionRepository
    {
        public FirmwareSetVersionRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region Declaracion de metodos de busqueda
        public IEnumerable<FirmwareSetVersion> FindFirmwareSetVersion(FirmwareSetVersionByIdSpecification specification)
        {
            // A null specification is rejected before any query is built, so SatisfiedBy is never
            // called on null.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Both Include calls make FirmareCombinations and Firmwares load with each matched
            // version; the identity Select leaves elements unchanged.
            var firmwareSetVersions = (StoreContext as IEquipmentContext).FirmwareSetVersions
                .Include(x=>x.FirmareCombinations)
                .Include(x=>x.Firmwares)
                .Where(specification.SatisfiedBy()).Select(
                firmwareSetVersionSelected => firmwareSetVersionSelected);
            // AsEnumerable does not run the query; it runs when the caller enumerates, so the
            // context must still be usable then.
            return firmwareSetVersions.AsEnumerable<FirmwareSetVersion>();
        }
        public FirmwareSetVersion FindFirmwareSetVersionByFirmwareCombinationId(int firmwareCombinationId)
        {
            // Looks up the combination, not the version, and loads its FirmwareSetVersion with it;
            // FirstOrDefault yields null when no combination has this id.
            var firmwareCombination = (StoreContext as IEquipmentContext).FirmwareCombinations.Include("FirmwareSetVersion").Where(x => x.Id == firmwareCombinationId).Select(
                firmwareCombinationSelected => firmwareCombinationSelected).FirstOrDefault();
            if (firmwareCombination != null)
            {
                // The navigation property is loaded by the Include above (no lazy loading here).
                return firmwareCombination.FirmwareSetVersion;
            }
            else
            {
                return null;
            }
        }
        public List<FirmwareSetVersion> FindFirmwareSetVersions()
        {
            var firmwareSetVersions = (StoreContext as IEquipmentContext).FirmwareSetVersions.Select(firmwareSetVersionSelected => firmwareSetVersionSelected);
            // ToList runs the query at once, unlike the specification search, so the list is
            // filled before returning.
            return firmwareSetVersions.ToList<FirmwareSetVersion>();
        }
        public List<FirmwareSetVersion> FindFirmwareSetVersionsByFirmwareSetId(int firmwareSetId)
        {
            var firmwareSetVersions = (StoreContext as IEquipmentContext).FirmwareSetVersions.Where(x => x.FirmwareSet.Id == firmwareSetId).Select(firmwareSetVersionSelected => firmwareSetVersionSelected);
            return firmwareSetVersions.ToList<FirmwareSetVersion>();

        }

        #endregion
    }
}
